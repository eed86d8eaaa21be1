/*
 * Serializable data for one sale offer. SaleEmpty reads it for display, and SaleManager checks
 * keyInapp to see whether the offer was bought.
 */
using System;

[Serializable]
public class SaleVipObject
{
    public int idItem;
    public int starWeapon;
    public int starHat;
    public float moneyBuy;
    public string nameSale = "GOLDEN DRAGON SLAYER SET";
    public string keyWeapon = "";
    public string keyhat = "";
    public int diamond = 3600;
    public int soul = 360;
    public int saleValue = 30;
    public string keyInapp = "";
}
