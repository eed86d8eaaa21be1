/*
 * Draws one daily-reward tile and holds the data for it: the day number, the reward type, the
 * amount, the item id and the star count. A caller sets the tile up in one of two ways. iniBonus
 * draws it as plain, chosen or already claimed. initBonusSelected marks it as chosen and starts a
 * looping scale pulse, kept in mySequence so a later call can stop it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins;

public class BonusEmpty : MonoBehaviour
{
    //Data show
    public GameObject checkReceivedis;
    public Text txt_title;
    public Text txt_valueBonus;
    public Image rootBonus;
    //data bonus
    public TYPER_BONUS typer_bonus;
    public bool isSelected = false;
    public bool isUserReceived= false;
    public int id = 0;
    public int diamod =0;
    public string idItem = "";
    public StarManager starManagar;
    public int starItem = 1;
    /// <summary>
    /// Frame sprites by index: 0 for an unclaimed tile, 1 for the chosen tile and 2 for a claimed
    /// one, so at least three are needed.
    /// </summary>
    public Sprite[] sprites;
    private Sequence mySequence;
    
    public enum TYPER_BONUS
    {
        TYPE_DIAMOD,
        TYPE_WEAPON,
        TYPE_HAT,
        TYPE_SOUL,
    }
    public void iniBonus(bool isSelected_bonus, bool isUser_Received){
         isSelected = isSelected_bonus;
         isUserReceived = isUser_Received;
        // Being chosen takes priority over being claimed for the frame. A tile passed true for
        // both shows sprites[1], but its check mark still appears, because the check mark follows
        // isUserReceived alone.
        if(isSelected){
            rootBonus.sprite = sprites[1];
        }else if( isUserReceived ){
            rootBonus.sprite = sprites[2];
        }else{
            rootBonus.sprite = sprites[0];
        }
        
        checkReceivedis.SetActive(isUserReceived);
        txt_title.text ="DAY " +id;
        txt_valueBonus.text = diamod +"" ;
        // The star row is optional, and tiles without one skip it.
        if(starManagar!=null){
            starManagar.ShowStar(starItem);
        }
    }

    public void initBonusSelected(){
        isSelected = true;
        checkReceivedis.SetActive(false);
        rootBonus.sprite = sprites[1];
        txt_title.text ="DAY " +id;
        txt_valueBonus.text = diamod +"" ;
        if(starManagar!=null){
            starManagar.ShowStar(starItem);
        }
        // Pulses between 90% and full scale, each half taking 0.5s, and loops forever (-1), so the
        // sequence keeps running until killed; the pulse of an earlier open is killed first.
        if(mySequence!=null){
            mySequence.Kill();
        }
        mySequence = DOTween.Sequence();
        mySequence.Append(transform.DOScale(.9f,0.5f));
        mySequence.Append(transform.DOScale(1f,0.5f));
        mySequence.SetLoops(-1);
        mySequence.Play();
    }
}
