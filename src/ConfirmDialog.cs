/*
 * Confirms a shop purchase and applies it. When status is 0 it charges the price of the row held
 * in ShopManager.Instance.ItemSelected, marks that row owned, adds the item to the inventory,
 * equips it and reports the result through MenuUIController. A row must be selected through
 * ShopManager.SelectItem before this dialog is confirmed.
 */
using PSV_Prototype;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmDialog : MonoBehaviour
{
    public Text Message;
    public GameObject YesOrNo;

    public Button Yes;

    public GameObject OK;

    public Button Confirm;

    public GameObject BoughtFailed;

    public DialogState state;

    public ItemEmpty previousItem { get; set; }
    public ItemEmpty Item { get; set; }
    public int status { get; set; }

    public void CloseDialog()
    {
        gameObject.SetActive(false);
    }

    public void DialogConfirm()
    {
        // Only status 0 does anything; for any other value, confirming has no effect.
        if (status == 0)
        {
            ItemDataGame itemData = ShopManager.Instance.ItemSelected._rowData;
            // Without enough diamonds, nothing is charged or equipped and only the failure dialog
            // opens.
            if (UserObject.IsUserEnoughDiamond(itemData.Price))
            {
                ShopManager.Instance.ItemSelected.ItemOwned(false);
                UserObject.BuyItem(itemData.Price);
                ShopManager.Instance.Inventory.AddItem(itemData);
                // Weapons replace the current weapon and every other item replaces the current
                // hat; the item is equipped at once.
                if (itemData.isWeapons)
                {
                    ItemManager.instance.currentWeapon = itemData;
                    ItemManager.instance.EquipCurrentWeapon(true);
                }
                else
                {
                    ItemManager.instance.currentHat = itemData;
                    ItemManager.instance.EquipCurrentHat(true);
                }

                MenuUIController.instance.ShowConfirmDialog(
                    string.Format("{0} is bought!", ShopManager.Instance.ItemSelected._rowData.NameEnglish));
            }
            else
            {
                MenuUIController.instance.ShowBoughtFailedDialog("You have not enought diamond!");
            }
        }
    }
}
