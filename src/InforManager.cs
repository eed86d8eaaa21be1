/*
 * Fills an item detail panel in one of three forms: a message when there is no item, weapon stats,
 * or hat stats. Each form switches the matching root objects on and the others off. UpgradeItem
 * raises an item's stats by one level, up to level 5, then redraws the inventory row that has the
 * same ID.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class InforManager : MonoBehaviour
{
    [Header("Phan cho Infor khong co Item")]
    public GameObject rootNoItem;
    public Text txt_content_NoItem;
    [Header("Phan cho Infor Item ")]
    public GameObject rootItem;
    public Image avatar;
    public Text txt_content_Item;
    public Text txt_name;
    public GameObject rootHat;
    public GameObject rootWeapons;
    [Header("Phan cua Item Hat")]
    public Text txt_Energy;
    public Text txt_EnergySteal_Hat;
    public Text txt_CritChance_Hat;
    public Text txt_Cooldown_Hat;
    [Header("Phan cua Item Weapons")]
    public Text txt_Damage;
    public Text txt_HitRange;
    public Text txt_EnergySteal_Weapons;
    public Text txt_CritChance_Weapons;
    public Text txt_Cooldown_Weapon;

    public StarManager starManager;
    /// <summary>
    /// Crit chance added by an upgrade, indexed by the level before the upgrade. For example, a
    /// weapon at level 2 gains 5 and becomes level 3. The five entries cover levels 0 to 4, the
    /// only levels that reach the lookup.
    /// </summary>
    private int[] criticalArrayWeapon = { 0, 2, 5, 10, 18 };
    private int[] criticalArrayHat = { 0, 1,3,6,12, };
    public void InitNoItem(string content){
          rootItem.SetActive(false);
        rootNoItem.SetActive(true);
        txt_content_NoItem.text = content;
    }

    public void InitItemWeapon(ItemDataGame item){
        if(item!=null){
            rootNoItem.SetActive(false);
            rootItem.SetActive(true);
            // setActive Root
            rootWeapons.SetActive(true);
            rootHat.SetActive(false);
            // Init Data
            avatar.sprite = item.sprite_shop;
            // Weapons show their English name in the name field, while hats show their level there
            // instead.
            txt_name.text =item.NameEnglish; 
            starManager.ShowStar(item.Level);
            txt_content_Item.text ="Used to increase the player's power, The weapon the user holds in his hand";
            txt_Damage.text ="+" +item.parameter.Damage;
            txt_HitRange.text ="+" +item.parameter.AttackRange;
            txt_EnergySteal_Weapons.text ="+" +item.parameter.EnergySteal_WeaponsPercent+"%";
            txt_CritChance_Weapons.text = "+"+item.parameter.CritChance_WeaponsPercent+"%";
            // Cooldown is shown as a reduction, so it is prefixed with "-" rather than "+".
            txt_Cooldown_Weapon.text =  "-"+item.parameter.CooldownReducePercent+"%";
        }
    }
    public void InitItemHat(ItemDataGame item){
        if(item!=null){
            rootNoItem.SetActive(false);
            rootItem.SetActive(true);
            // setActive Root
            rootWeapons.SetActive(false);
            rootHat.SetActive(true);
            // Init Data
            txt_name.text ="Lv: "+item.Level;
            avatar.sprite = item.sprite_shop;
            starManager.ShowStar(item.Level);
            txt_content_Item.text ="Used to increase the power of the player, Get teamed up on the player's head";
            txt_Energy.text ="+" +item.parameter.Energy;
            txt_EnergySteal_Hat.text ="+" +item.parameter.EnergySteal_HatPercent+"%";
            txt_CritChance_Hat.text ="+" +item.parameter.CritChance_HatPercent+"%";
            txt_Cooldown_Hat.text =  "-"+item.parameter.CooldownReducePercent+"%";
        }
        
    }

    public void UpgradeItem(ItemDataGame item){
        // Finds the inventory row holding an item with the same ID, so that row can be redrawn
        // after the stats change.
        ItemEmpty itemEmpty = InventorySystem.Instance.Inventory.lstSItem.FirstOrDefault(x=> x.dataItem.ID == item.ID);
        // Items below level 5 gain one level. Items at level 5 or above are set to exactly 5 and
        // keep their stats.
        if( item.Level < 5){
            if(item.isWeapons){
                item.parameter.Damage +=3;
                item.parameter.AttackRange +=0.3f;
                item.parameter.EnergySteal_WeaponsPercent +=4;
                // The crit table is read before the level goes up, so its index is the old level.
                item.parameter.CritChance_WeaponsPercent += criticalArrayWeapon[item.Level];
            item.Level+=1;
            itemEmpty.LoadItem(item);
            }else{
                item.parameter.Energy +=30;
                item.parameter.EnergySteal_HatPercent +=8;
                // Example: a hat at level 1 gains 30 energy, 8% energy steal and 1% crit, and
                // becomes level 2.
                item.parameter.CritChance_HatPercent +=  criticalArrayHat[item.Level];
                item.Level+=1;
                itemEmpty.LoadItem(item);
            }
        }else{
            // The item changes here, but the inventory row is not reloaded.
            item.Level = 5;
            
        }
    }
}
