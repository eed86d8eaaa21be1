/*
 * Runs the daily-reward popup from two values in PlayerPrefs: the day of the year of the last
 * claim and the index of the next streak tile. When the popup is enabled, initBonusManager
 * compares the stored day with today. A gap of one day continues the streak, a longer gap restarts
 * it at tile 0, and the same day only shows the tiles already claimed. The scroll coroutine then
 * uses the chosen index to bring that row into view. ClickedBonus pays out the chosen tile, stores
 * today and advances the index. isShowBonus decides, elsewhere, whether the popup is due.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BonusManager : MonoBehaviour
{
    //bien khi doi content
    public PopupManager popupManager;
    public ScrollRect scrollRect;
    private int selected = 0;
    /// <summary>
    /// Number of streak days, kept as a float so the scroll position can be divided by it. The
    /// streak index wraps to 0 once it reaches this value.
    /// </summary>
    private float maxBonus = 21;
    public BonusEmpty[] bonusEmpties;
    public RewardManager rewardManager;
    public InforManager inforManager;
    private void OnEnable() {
        initBonusManager();
        // This runs after initBonusManager has set selected, so the coroutine reads the index for
        // the current day.
        StartCoroutine(scroll());
    }

    IEnumerator scroll(){
        // The scroll position is set only after 0.2 seconds.
        yield return new WaitForSeconds(0.2f);
        if(selected>=10){
            // Rows of five days. With maxBonus 21, rowFraction is 1/4.2, about 0.238. For selected 10
            // this gives 1 - 2*0.238 + 0.2, about 0.72.
            float rowFraction = 1f/ (maxBonus /5f);
            float position = 1f - (selected /5f * rowFraction) +0.2f;
            scrollRect.verticalNormalizedPosition = Mathf.Clamp(position , 0f,1.0f);
            // An index above 20 jumps to the bottom. Only the same-day path can leave the index
            // unwrapped at 21.
            if(selected>20){
                scrollRect.verticalNormalizedPosition = 0;
            }
        }
        else{
            scrollRect.verticalNormalizedPosition = 1f;
        }
    }


    private void initBonusManager(){
        Debug.Log("Vao day: 0 : " + UtilsGame.isInstall().ToString());
        // The whole setup, including marking the reward as viewed, is skipped unless
        // UtilsGame.isInstall() is true.
        if(UtilsGame.isInstall()){
        // Both values are days of the year, so the gap ignores the year. For example, a stored 365
        // and a current 1 give a gap of 364, which counts as a missed day.
        int day_db = dataDay();
        int day_device = System.DateTime.Today.DayOfYear;
        // Stored index defaults to 1 when no key exists.
        selected = getDaySelected();
        // Consecutive day: tiles before the index show as claimed, the tile at the index pulses as
        // the one to claim, and later tiles are plain.
        if(Mathf.Abs(day_device - day_db) ==1){
            Debug.Log("Vao day: 1");
            if(selected>=maxBonus){
                selected = 0;
            }
            for (int i = 0; i < bonusEmpties.Length; i++)
            {
                if(i<selected){
                    bonusEmpties[i].iniBonus(false ,true);
                }else if(i==selected){
                    bonusEmpties[i].initBonusSelected();
                }else{
                    bonusEmpties[i].iniBonus(false , false);
                }
            }
        }else if(Mathf.Abs(day_device - day_db)>1){
            Debug.Log("Vao day: 2");
            // Missed at least one day: only the view resets to tile 0. The stored index is
            // overwritten only when that tile is claimed, which saves 1.
            selected = 0;
            for (int i = 0; i < bonusEmpties.Length; i++)
            {
                if(i<selected){
                    bonusEmpties[i].iniBonus(false ,true);
                }else if(i==selected){
                    bonusEmpties[i].initBonusSelected();
                }else{
                    bonusEmpties[i].iniBonus(false , false);
                }
            }
        }else if(day_device == day_db){
            Debug.Log("Vao day: 3");
            for (int i = 0; i < bonusEmpties.Length; i++)
            {
                if(i<selected){
                    bonusEmpties[i].iniBonus(false ,true);
                }else{
                    bonusEmpties[i].iniBonus(false , false);
                }
            }
        }else{
            Debug.Log("Vao day: 4");
        }
        // Marks the popup as viewed. isShowBonus then returns false for as long as that flag stays
        // set.
        UtilsGame.setViewDailyReward(1);
        }
    }

    public bool isShowBonus(){
        int lastDay = dataDay();
        // True only when the stored day differs from today and the viewed flag is not set.
        if(Mathf.Abs(System.DateTime.Today.DayOfYear- lastDay) >=1){
            if(!UtilsGame.isViewDailyReward()){
                return true;
            }else{
                return false;
            }
        }
        return false;
    }

    public void ClickedBonus(BonusEmpty bonus){
        if(bonus!=null){
            if(!bonus.isUserReceived){
                if(bonus.isSelected){
                    // Today is stored once a chosen, unclaimed tile is clicked, before the id
                    // check below. A later open on the same day then takes the same-day path.
                    setDay(System.DateTime.Today.DayOfYear); 
                    // Only the tile at the current streak index pays out, and moves the stored
                    // streak index forward.
                    if(bonus.id == bonusEmpties[selected].id){
                        setDaySelected(selected +1);
                        // The dialog is closed before the reward panel opens. Diamond and soul
                        // rewards pay the tile's diamod value, while weapon and hat rewards add
                        // bonus.idItem to the player's equipment.
                        popupManager.CloseDialog();
                        if(bonus.typer_bonus == BonusEmpty.TYPER_BONUS.TYPE_DIAMOD){
                            if(rewardManager !=null){
                                rewardManager.setDataRewardCoin(bonus.diamod);
                                rewardManager.gameObject.SetActive(true);
                            }
                        }else if(bonus.typer_bonus == BonusEmpty.TYPER_BONUS.TYPE_SOUL){
                            if(rewardManager !=null){
                                rewardManager.setDataRewardSoul(bonus.diamod);
                                rewardManager.gameObject.SetActive(true);
                            }
                        }else if(bonus.typer_bonus == BonusEmpty.TYPER_BONUS.TYPE_WEAPON){
                            MenuUIController.instance.AddWeaponToPlayerEquip(bonus.idItem);
                            if(rewardManager !=null){
                                rewardManager.setDataRewardMess("You have received success");
                                rewardManager.gameObject.SetActive(true);
                            }
                        }else if(bonus.typer_bonus == BonusEmpty.TYPER_BONUS.TYPE_HAT){
                            MenuUIController.instance.AddHatToPlayerEquip(bonus.idItem);
                            if(rewardManager !=null){
                                rewardManager.setDataRewardMess("You have received success");
                                rewardManager.gameObject.SetActive(true);
                            }
                        }
                    }
                }
            }
        } 
    }

    //get day save
    int dataDay(){
        // Both keys carry Application.identifier as a suffix, and both read 1 when unset.
        return PlayerPrefs.GetInt("DAY_STICKMAN_BONUS_"+Application.identifier,1);
    }

    // save day
    void setDay(int day){
        PlayerPrefs.SetInt("DAY_STICKMAN_BONUS_"+Application.identifier, day);
        PlayerPrefs.Save();
    }

    

    // get day when click
    int getDaySelected(){
       return PlayerPrefs.GetInt("DAY_BONUS_STICKMAN_SELECTED_"+Application.identifier , 1);
    }
    
    // save day Select
    void setDaySelected(int selected){
       PlayerPrefs.SetInt("DAY_BONUS_STICKMAN_SELECTED_"+Application.identifier , selected);
       PlayerPrefs.Save();
    }
}
