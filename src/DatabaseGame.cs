/*
 * Holds the item catalogue as an editor asset and answers lookups over it by item kind, by how an
 * item is obtained and by saved ownership. ItemDataGame carries one item's stats, sprites and
 * ownership flag. Its Instantiate derives two positions from the sprite's borders, and Own records
 * ownership both on the object and through UtilsGame.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
[CreateAssetMenu(fileName = "DataBaseGame", menuName = "DataBaseGame")]
public class DatabaseGame : ScriptableObject
{
    [Header("Mau cua vu khi")]
    public Color[] ItemsColor = { Color.green, Color.blue, new Color(0.5f, 0f, 0.5f), new Color(1f, 0.5f, 0f), Color.red };
    public List<ItemDataGame> Games = new List<ItemDataGame>();

   

    //item data method
    public ItemDataGame FindDataWithID(string id)
    {
        // Returns null when no item has this ID, and the first match when IDs repeat.
        return Games.Where(x => x.ID == id).FirstOrDefault();
    }
    public List<ItemDataGame> GetListFreeWeapons()
    {
        return Games.Where(x =>x.isWeapons&& x.parameter.isFreeUnlockWithVideoAds==true).ToList();
    }
    public List<ItemDataGame> GetListBuyWeapons()
    {
        // Only weapons sold for a price: items from ads, level packages, spin, daily bonus or VIP
        // are left out, and the rest are sorted by Price ascending.
        return Games.Where(x => x.isWeapons && x.parameter.isFreeUnlockWithVideoAds == false&&x.parameter.isPackagerSet == false && x.parameter.isSpin == false && x.parameter.isDaily == false && x.parameter.isVip == false).OrderBy(x=>x.Price).ToList();
    }
    public List<ItemDataGame> GetListFreeHat()
    {
        return Games.Where(x =>x.isWeapons==false && x.parameter.isFreeUnlockWithVideoAds == true).ToList();
    }
    public List<ItemDataGame> GetListBuyHat()
    {
        // Same filter as the weapon buy list but for hats, and kept in catalogue order rather than
        // sorted by price.
        return Games.Where(x =>x.isWeapons==false&&x.parameter.isFreeUnlockWithVideoAds==false && x.parameter.isPackagerSet == false && x.parameter.isSpin == false && x.parameter.isDaily == false && x.parameter.isVip == false).ToList();
    }
    public List<ItemDataGame> GetListItem(bool isWeap)
    {
        // Unlike the buy lists, items unlocked through video ads stay in.
        return Games.Where(x => x.isWeapons == isWeap && x.parameter.isPackagerSet == false && x.parameter.isSpin == false && x.parameter.isDaily == false && x.parameter.isVip == false).ToList();
    }
    //item data method
    public ItemDataGame FindDataHat(string id)
    {
        return Games.Where(x => x.isWeapons == false && x.ID == id).FirstOrDefault();
    }
    public ItemDataGame FindDataWeapons(string id)
    {
        return Games.Where(x => x.isWeapons  && x.ID == id).FirstOrDefault();
    }
    //item data method
    public List<ItemDataGame> FindDataOwner()
    {
        // Asks UtilsGame about each item in turn, so the work grows with the catalogue size.
        return Games.Where(x => UtilsGame.isOwner(x.ID)).ToList();
    }
}
[System.Serializable]
public class ItemDataGame
{
    public string ID = "";
    public string idCategoty = "";
    public string NameEnglish = "";
    public int Level = 1;
    public int Price;
    public int Price_SouldUpgrade;
    public bool isWeapons;//vu khi
    public bool isOwned;//sang ton tai thi true khong thi false
    public Color aColor = Color.white;
    public Sprite sprite;
    public Sprite sprite_shop;
    public ParameterItem parameter;
    [System.NonSerialized] public ParameterItem baseParameter;//stats before the first upgrade
    public LocationWeapon locationWeapons;
    public LocationHats locationHats;
    public Vector2 startPos;//postion
    public Vector2 endPos;
    public void Instantiate(Sprite spx,Sprite spxShop)
    {
        sprite_shop = spxShop;
        this.sprite = spx;
        // Both positions are in sprite pixels divided by 100 and measured from the pivot: startPos
        // uses the right and bottom borders, and endPos uses the left and top borders. For
        // example, a sprite 200 pixels wide with a right border of 40 and a pivot x of 100 gives
        // startPos.x = (200-40)/100 - 1 = 0.6.
        startPos = new Vector2((sprite.rect.width- sprite.border.z)/100f- sprite.pivot.x/100, sprite.border.y/100 - sprite.pivot.y/100);
        endPos = new Vector2(sprite.border.x / 100 - sprite.pivot.x / 100, (sprite.rect.height - sprite.border.w)/100  - sprite.pivot.y / 100);
    }
    public void Own()
    {
        isOwned = true;
        UtilsGame.setOwner(ID);
    }
}
