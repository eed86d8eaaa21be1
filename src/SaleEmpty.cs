/*
 * Fills one sale page from its SaleVipObject when Start runs. It shows the name, the discount, the
 * bonus diamonds and souls, star ratings for the weapon and hat, and an old and a new price.
 * BoughtSale shows or hides the buy button and the old price together.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SaleEmpty : MonoBehaviour
{
    public SaleVipObject saleObject;
    public Text txt_name;
    public Text txt_sale;
    public Text txt_bonus_diamond;
    public Text txt_bonus_sould;
    public Text txt_money_new;
    public StarManager starWeapon;
    public StarManager starHat;
    public Text txt_money_old;
    public Button btn_buy;

    private void Start()
    {
        Debug.Log("OK111 : " + saleObject.keyInapp);
        txt_name.text = saleObject.nameSale;
        txt_sale.text = "SALE\n" +saleObject.saleValue;
        txt_bonus_diamond.text = "+" + saleObject.diamond;
        txt_bonus_sould.text = "+" + saleObject.soul;
        // The old price adds a fixed 30 percent to moneyBuy rather than using saleValue; for
        // example, moneyBuy 10 shows $13 old and $10 new.
        txt_money_old.text = "$" + (saleObject.moneyBuy + ((saleObject.moneyBuy * 30) / 100));
        txt_money_new.text = "$" + saleObject.moneyBuy;

        starHat.ShowStar(saleObject.starHat);
        starWeapon.ShowStar(saleObject.starWeapon);
    }

    /// <summary>
    /// SaleManager passes false for sales already bought, which hides both the buy button and the
    /// old price.
    /// </summary>
    public void BoughtSale(bool isUnBought)
    {
        btn_buy.gameObject.SetActive(isUnBought);
        txt_money_old.gameObject.SetActive(isUnBought);
    }
}
