/*
 * Drives one weapon or hat shop entry. SetData fills the UI from an ItemDataGame, choosing either
 * an ad-unlock layout with a watch-progress bar or a diamond price layout. The ad watch count
 * lives in a WatchAds object rebuilt from PlayerPrefs on each SetData and raised in WatchVideoAds
 * after each rewarded video; ItemOwned turns it into ownership once it reaches the item's maximum.
 * Diamond items go to the shop's buy dialog instead, while Preview and showInformation hand the
 * item to the item manager or the info panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopViewRow : MonoBehaviour
{
    public ItemDataGame _rowData;
    public UINewComponent componetUI;

    /// <summary>
    /// Watch count toward an ad unlock. It counts as full only when the count equals the maximum,
    /// e.g. 3 of 3; WatchVideoAds stops offering videos at that point.
    /// </summary>
    public class WatchAds
    {
        public int WatchTimes { get; set; }
        public int MaxTimes { get; set; }

        public bool IsWatchFull()
        {
            return WatchTimes == MaxTimes;
        }
    }

    /// <summary>
    /// Null for diamond rows, which ItemOwned takes as nothing to wait for.
    /// </summary>
    private WatchAds ads { get; set; }

    /// <summary>
    /// A null item hides the row. Otherwise the buy button is reset to green and interactable
    /// before a layout is chosen, so a reused row drops the previous item's owned look.
    /// </summary>
    public void SetData(ItemDataGame data)
    {
        if(data != null)
        {
            this.gameObject.SetActive(true);
            _rowData = data;
            this.ads = null;
            if (_rowData != null)
            {
                componetUI.Icon.sprite = _rowData.sprite_shop;
                componetUI.WeaponNameText.text = _rowData.NameEnglish;
                this.gameObject.name = _rowData.NameEnglish;
                componetUI.ButtonBuy.sprite = ShopManager.Instance.GreenButtton;
                componetUI.ButtonBuy.GetComponent<Button>().interactable = true;                
                if (_rowData.parameter.isFreeUnlockWithVideoAds)
                {
                    // The watch counter is read from PlayerPrefs for each item shown, since a
                    // recycled row has dropped the previous item's counter above.
                    if(this.ads == null)
                    {
                        this.ads = new WatchAds();
                        // The count is stored per item under its ID followed by _ADS_TIMES, so
                        // progress is kept across sessions.
                        this.ads.WatchTimes = PlayerPrefs.GetInt(_rowData.ID + "_ADS_TIMES", 0);
                        this.ads.MaxTimes = _rowData.parameter.numberMaxVideo;
                    }
                    componetUI.root_buy.SetActive(false);
                    componetUI.root_free.SetActive(true);
                    componetUI.ButtonBuyText.text = "WATCH";
                    componetUI.ProgressText.text = this.ads.WatchTimes + "/" + this.ads.MaxTimes;
                    componetUI.ProgressSlider.maxValue = this.ads.MaxTimes;
                    componetUI.ProgressSlider.value = this.ads.WatchTimes;
                    // Goes through ItemOwned, so an owned ad item shows as owned only when its
                    // watch count is full.
                    if (_rowData.isOwned)
                        ItemOwned();
                }
                else
                {
                    componetUI.root_buy.SetActive(true);
                    componetUI.root_free.SetActive(false);
                    componetUI.PriceText.text = " " + _rowData.Price;
                    componetUI.ButtonBuy.sprite = ShopManager.Instance.GreenButtton;
                    componetUI.ButtonBuy.GetComponent<Button>().interactable = true;
                    componetUI.ButtonBuyText.text = "BUY";
                    if (_rowData.isOwned)
                    {
                        _rowData.Own();
                        componetUI.ButtonBuy.sprite = ShopManager.Instance.RedButton;
                        componetUI.ButtonBuyText.text = "Owned";
                        componetUI.ButtonBuy.GetComponent<Button>().interactable = false;
                    }
                }
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A diamond row has no ads and is owned at once; an ad-unlock row only once its watch count
    /// is full.
    /// </summary>
    public void ItemOwned(bool isAddInventory = false)
    {
        if (ads == null || ads.IsWatchFull())
        {
            _rowData.Own();
            if (isAddInventory)
            {
                ShopManager.Instance.Inventory.AddItem(_rowData);
            }
            componetUI.ButtonBuy.sprite = ShopManager.Instance.RedButton;
            componetUI.ButtonBuyText.text = "Owned";
            componetUI.ButtonBuy.GetComponent<Button>().interactable = false;
        }        
    }

    /// <summary>
    /// For an ad item, shows a rewarded video while the count is below the maximum. The callback
    /// adds one, redraws the progress and saves the count, then calls ItemOwned(true), which owns
    /// the item and adds it to the inventory once the count is full. Other items are selected in
    /// the shop, and a buy dialog opens with status 0.
    /// </summary>
    public void WatchVideoAds()
    {
        if (_rowData.parameter.isFreeUnlockWithVideoAds)
        {
            if (!this.ads.IsWatchFull() && AdsManager.InstanceAds != null)
            {
                AdsManager.InstanceAds.showVideoReward(() =>
                {
                    this.ads.WatchTimes++;
                    componetUI.ProgressText.text = this.ads.WatchTimes + "/" + this.ads.MaxTimes;
                    componetUI.ProgressSlider.maxValue = this.ads.MaxTimes;
                    componetUI.ProgressSlider.value = this.ads.WatchTimes;
                    PlayerPrefs.SetInt(_rowData.ID + "_ADS_TIMES", this.ads.WatchTimes);
                    PlayerPrefs.Save();
                    this.ItemOwned(true);
                });
            }
        }
        else
        {
            
            ShopManager.Instance.SelectItem(this);
            MenuUIController.instance.dialog.status = 0;
            MenuUIController.instance.ShowBuyDialog(string.Format("Are you want to buy {0}?", _rowData.NameEnglish));
        }
    }

    public void Selected()
    {
    }
    /// <summary>
    /// Equips the row's item as a weapon or hat through the item manager, passing false;
    /// TabManager.CancelPreview restores the saved pair with true.
    /// </summary>
    public void Preview()
    {
        if (_rowData.isWeapons)
        {
            ItemManager.instance.currentWeapon = _rowData;
            ItemManager.instance.EquipCurrentWeapon(false);
        }
        else
        {
            ItemManager.instance.currentHat = _rowData;
            ItemManager.instance.EquipCurrentHat(false);
        }
    }

    /// <summary>
    /// Opens the info panel set up as a hat or a weapon according to isWeapons; without a menu
    /// controller it does nothing.
    /// </summary>
    public void showInformation()
    {
        if(MenuUIController.instance != null)
        {
            if (!_rowData.isWeapons)
            {
                MenuUIController.instance.inforManager.InitItemHat(_rowData);
                MenuUIController.instance.inforManager.gameObject.SetActive(true);
            }
            else
            {
                MenuUIController.instance.inforManager.InitItemWeapon(_rowData);
                MenuUIController.instance.inforManager.gameObject.SetActive(true);
            }
        }
        
    }

    /// <summary>
    /// Serializable so the row's UI references can be assigned in the inspector; root_buy and
    /// root_free are the two layouts SetData switches between.
    /// </summary>
    [Serializable]
    public class UINewComponent
    {
        public GameObject root_buy;
        public GameObject root_free;

        public Image Icon;
        public Image ButtonBuy;

        public Slider ProgressSlider;

        public Text ProgressText;
        public Text ButtonBuyText;
        public Text WeaponNameText;
        public Text PriceText;
    }
}
