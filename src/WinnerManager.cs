using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Fields are public so the Inspector can assign them.
/// </summary>
public class WinnerManager : MonoBehaviour
{
    // Start is called before the first frame update

    [Header("Thong so Root")]
    public Image root_Level_button;
    public Image root_level_text;
    public Image root_endless_button;
    public Image root_endless_text;

    /// <summary>
    /// Level mode shows a level number, endless mode a timer.
    /// </summary>
    [Header("Text_mode_level")]
    public Text txt_level_number;
    public Text txt_level_soul;
    public Text txt_level_diamond;


    [Header("Text_mode_endless")]
    public Text txt_endless_timer;
    public Text txt_endless_soul;
    public Text txt_endless_diamond;


    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
