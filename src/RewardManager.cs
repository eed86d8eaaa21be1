/*
 * Shows a reward popup and, for some reward kinds, applies the reward. Each setDataReward method
 * plays a sound, restarts pratical by switching it off and on, chooses between the item panel and
 * the message panel, and fills in the text. The coin and soul variants also add to the UserObject
 * totals, save them through UtilsGame and refresh the menu counters and notification badges. The
 * popup scales in over 0.15 seconds when enabled. Close scales it out, then deactivates it and
 * clears the children under avatar.
 */
using System;
using DG.Tweening;
using PSV_Prototype;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RewardManager : MonoBehaviour
{
    /// <summary>
    /// Optional animated panel; when it is null, both tweens act on this object's own transform.
    /// </summary>
    public Transform _child;
    public TYPE_REWARD type_reward;
    public Text txt_Content;
    public Text txt_name;
    public Text txt_content_item;
    public Image avatar;
    public GameObject rootItem;
    public GameObject rootMessenger;
    public GameObject pratical;

    public enum TYPE_REWARD
    {
        REWARD,
        MESSENGER
    }

    /// <summary>
    /// Opening animation: scales from zero to full size over 0.15 seconds each time the object is
    /// enabled.
    /// </summary>
    private void OnEnable()
    {
        if (_child != null)
        {
            _child.localScale = Vector2.zero;
            _child.DOScale(1f, 0.15f);
        }
        else
        {
            transform.localScale = Vector2.zero;
            transform.DOScale(1f, 0.15f);
        }
    }

    /// <summary>
    /// Deactivation and cleanup run in the tween callback, so avatar's children stay until the
    /// shrink finishes.
    /// </summary>
    public void Close()
    {
        AudioManager.instance.TapSound();
        if (_child != null)
        {
            _child.DOScale(0f, 0.15f).OnComplete(delegate ()
            {
                gameObject.SetActive(false);
                // Unity's Destroy takes effect at the end of the frame, so destroying children
                // while iterating over them does not skip any.
                if (avatar != null)
                    foreach (Transform item in avatar.GetComponent<RectTransform>())
                    {
                        Destroy(item.gameObject);
                    }
            });

        }
        else
        {
            transform.DOScale(0f, 0.15f).OnComplete(delegate ()
            {
                gameObject.SetActive(false);
                if (avatar != null)
                    foreach (Transform item in avatar.GetComponent<RectTransform>())
                    {
                        Destroy(item.gameObject);
                    }
            });
        }
    }

    /// <summary>
    /// Adds the amount to diamondUser and saves it. For example, coin 50 shows "received 50
    /// Diamond" and raises the stored balance by 50.
    /// </summary>
    public void setDataRewardCoin(int coin)
    { 
        AudioManager.instance.PurchaseSound();
        // Switching pratical off and then on restarts it even when it is already active.
        pratical.SetActive(false);
        pratical.SetActive(true);
        rootItem.SetActive(false);
        rootMessenger.SetActive(true);
        txt_Content.text = "Congratulation! You have received " + coin + " Diamond.";
        // The total is changed before it is saved and before the menu text is refreshed, so the
        // label shows the new value.
        UserObject.diamondUser += coin;
        UtilsGame.SetDiamondUser();
        MenuUIController.instance.UpdateDiamodText();
        MenuUIController.instance.UpgradeNotificationInventory();
        MenuUIController.instance.UpgradeNotificationAchievement();
    }

    /// <summary>
    /// Same flow as the coin reward, but applied to souls and the soul label.
    /// </summary>
    public void setDataRewardSoul(int soul)
    {
        AudioManager.instance.GotItemBeltSound();
        pratical.SetActive(false);
        pratical.SetActive(true);
        rootItem.SetActive(false);
        rootMessenger.SetActive(true);
        txt_Content.text = "Congratulation! You have received <color=#0077ff>" + soul + "</color> Soul.";
        UserObject.souls += soul;
        UtilsGame.SetUserSouls();
        MenuUIController.instance.UpdateSoulText();
        MenuUIController.instance.UpgradeNotificationInventory();
        MenuUIController.instance.UpgradeNotificationAchievement();
    }

    /// <summary>
    /// Only increases notification_spin; unlike the coin and soul rewards, it saves nothing and
    /// refreshes no menu label.
    /// </summary>
    public void setDataRewardSpin(int spin)
    {
        AudioManager.instance.GotItemCoinSound();
        pratical.SetActive(false);
        pratical.SetActive(true);
        rootItem.SetActive(false);
        rootMessenger.SetActive(true);
        txt_Content.text = "Congratulation! You have received <color=#5dff00>" + spin + "</color> Spin Free.";
        UserObject.notification_spin += spin;
    }

    /// <summary>
    /// Shows any text in the message panel without changing any currency.
    /// </summary>
    public void setDataRewardMess(string mess)
    {
        AudioManager.instance.GotItemCoinSound();
        pratical.SetActive(false);
        pratical.SetActive(true);
        rootItem.SetActive(false);
        rootMessenger.SetActive(true);
        txt_Content.text = mess;
    }

        /// <summary>
        /// Item rewards are display only: this method changes no inventory or currency. data.Level
        /// must be between 1 and the length of ItemsColor, because level 1 uses color entry 0.
        /// </summary>
        public void setDataRewardItem(ItemDataGame data,string mess=null)
        {
            AudioManager.instance.GotItemItemSound();
            pratical.SetActive(false);
            pratical.SetActive(true);
            rootItem.SetActive(true);
            rootMessenger.SetActive(false);
            // The two branches differ only in spacing: for weapons a space separates the name from
            // mess, while other items have mess appended directly.
            if (data.isWeapons)
            {
                avatar.sprite = data.sprite_shop;
                avatar.color = ConnectedDatabase.InsConnect.databaseGame.ItemsColor[data.Level - 1];
                txt_name.text = data.NameEnglish.ToUpper();
                avatar.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
                if (mess !=null)
                {
                    txt_content_item.text = "Congratulation! You have received item <color=#f44242>[" + data.NameEnglish.ToUpper() + "]</color> " + mess;
                }
                else
                {
                    txt_content_item.text = "Congratulation! You have received item <color=#f44242>[" + data.NameEnglish.ToUpper() + "]</color>";
                }
                
            }
            else
            {
                avatar.color = ConnectedDatabase.InsConnect.databaseGame.ItemsColor[data.Level - 1];
                avatar.sprite = data.sprite_shop;
                txt_name.text = data.NameEnglish.ToUpper();
                avatar.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
                if (mess != null)
                {
                    txt_content_item.text = "Congratulation! You have received item <color=#f44242>[" + data.NameEnglish.ToUpper() + "]</color>" + mess;
                }
                else
                {
                    txt_content_item.text = "Congratulation! You have received item <color=#f44242>[" + data.NameEnglish.ToUpper() + "]</color>";
                }
            }
            
        }
}
