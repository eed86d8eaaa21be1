/*
 * Drives one shop or inventory slot for an item: it loads the item's saved level, shows its base
 * stats with the level bonus beside each, and handles equipping and upgrading. LoadItem must run
 * first, because it sets dataItem, the PlayerPrefs level key and currentLevel, which the other
 * methods read. UpgradeItem spends souls and raises the level. It then recomputes the stats from
 * the pre-upgrade copy through the GetXByLevel helpers, saves the level and calls LoadItem again
 * to refresh the slot. ChangeItem equips through ItemManager and rechecks every inventory slot so
 * that only the equipped one reads Equiped.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using DG.Tweening;
public class ItemEmpty : MonoBehaviour
{
    [Header("INVENTORY")]
    public InventoryItemUI inventoryItemUI = new InventoryItemUI();
    public bool IsInventoryItem;
    int _maxWatchAdsTimes = 999;
    int _watchAdsTimes;
    CharacterManager character = CharacterManager.instance;

    private readonly int[] criticalArrayWeapon = new int[5] { 0, 2, 5, 10, 18 };
    private readonly int[] criticalArrayHat = new int[5] { 0, 1, 3, 6, 12 };
    string levelKey = string.Empty;
    //Equip text ids
    const string Equip = "EQUIP";
    const string Equiped = "EQUIPED";
    MenuUIController ui = MenuUIController.instance;
    public ItemDataGame dataItem;
    public ButtonSprites sprites;
    private MenuUIController menuUI;
    public InventoryItemUI iUI()
    {
        return inventoryItemUI;
    }
   
    
    public void SetEquipButton(bool on)
    {
        inventoryItemUI.EquipButton.interactable = on;
    }
    public float GetDamageByLevel(float baseDamage,int level)
    {
        // Each level above 1 adds a fifth of the base, and the sum is cut to a whole number. For
        // example, base 10 at level 3 gives 10+2*10/5 = 14, and base 7 at level 2 gives 8.4,
        // returned as 8.
        return ((int)(baseDamage +(level-1)*baseDamage/5f));
    }
    public float GetRangeByLevel(float baseRange,int level)
    {


        // The level must be 1 to 5 to index this table. The bonus is that level's entry alone, so
        // base 2 at level 3 gives 2+3 = 5.
        float[] extraPlusRange = { 0f,1f, 3f,4f,5f }; // Editable,

        return baseRange+extraPlusRange[level-1];
    }
    public float GetCooldownByLevel(float baseCooldown, int level)
    {

        float[] extraPlusCooldown = { 0f, 2f, 5f, 7f, 10f }; // Editable
        // The table holds percents of the base that are added on: base 20 at level 5 gives
        // 20+10*20/100 = 22, rounded to two decimals.
        return (float)Math.Round(((baseCooldown) + (extraPlusCooldown[level - 1] * baseCooldown) / 100f), 2);
    }
    public float GetCritChanceByLevel(float chance, int level,ItemDataGame dataItem)
    {
        float[] extraCritWeapon = { 0f, 2f, 5f, 10f, 18f }; // Editable
        float[] extraCritHat = { 0f, 1f, 3f, 6f, 12f }; // Editable
        float extraCrit=0f;
        // Unlike range and energy, the bonuses add up over every level up to this one. A weapon at
        // level 3 gets 0+2+5 = 7 more, so base 5 becomes 12, and a hat at level 3 gets 0+1+3 = 4.
        // A level above 5 runs past the table.
        if (dataItem.isWeapons)
        {
            for (int i = 0; i < level; i++)
            {
                extraCrit += extraCritWeapon[i];
            }

        }
        else
        {
            for (int i = 0; i < level; i++)
            {
                extraCrit += extraCritHat[i];
            }
        }
        
        return chance+ extraCrit;
    }
    public float GetEnergyByLevel(float energy,int level)
    {


        float[] extraPlusEnergy = { 0f,50f, 150f, 300f, 500f }; // Editable,

        // The bonus is for this level alone: base 100 at level 4 gives 400.
        return energy + extraPlusEnergy[level-1];
    }
    public float GetStealPercentByLevel(float percent,int level,ItemDataGame dataItem)
    {
        float[] extraPercentWeapon = { 0f, 2f, 5f, 10f, 18f }; // Editable
        float[] extraPercentHat = { 0f, 1f, 3f, 6f, 12f }; // Editable
        float extraPercent = 0f;
        // Summed over the levels in the same way as crit chance and with the same tables, so at
        // level 5 a weapon gains 35 points and a hat gains 22.
        if (dataItem.isWeapons)
        {
            for (int i = 0; i < level; i++)
            {
                extraPercent += extraPercentWeapon[i];
            }

        }
        else
        {
            for (int i = 0; i < level; i++)
            {
                extraPercent += extraPercentHat[i];
            }
        }
        return percent+ extraPercent;
    }

    //Init item



    public void LoadItem(ItemDataGame item)
    {
        //Level
        dataItem = item;
        // The level is stored for each item under its ID plus "_level"; UpgradeItem writes the
        // same key.
        levelKey = dataItem.ID + "_level";
        string name = string.Empty;
        // A priced item defaults to level 1 when nothing is saved. A free item starts at its
        // catalogue Level, which is written to PlayerPrefs on first load so that later loads read
        // it back.
        if (dataItem.Price>0)
        {
            currentLevel = PlayerPrefs.GetInt(levelKey, 1);
            
        }
        else
        {
            currentLevel =dataItem.Level;
            if (!PlayerPrefs.HasKey(levelKey))
            {
                PlayerPrefs.SetInt(levelKey, currentLevel);
                PlayerPrefs.Save();
            }
            else
            {
                currentLevel = PlayerPrefs.GetInt(levelKey, 1);
            }    
            
        }
        Sprite icon = null;
        // The stats before any upgrade, each shown with its level's bonus beside it.
        ParameterItem attributes = dataItem.baseParameter ?? dataItem.parameter;

        this.name = name = dataItem.NameEnglish;

        icon = dataItem.sprite_shop;
        // Only inventory slots fill the labels; other slots just set dataItem, the level and the
        // object name.
        if (IsInventoryItem)
        {
            //Display item properties
            inventoryItemUI.ItemName.supportRichText = true;
            inventoryItemUI.ItemName.text = name;
            inventoryItemUI.txt_SoulsUpgrade.text = " <color=#5FFFFF>"+dataItem.Price_SouldUpgrade+"</color>";
            inventoryItemUI.ItemName.GetComponent<RectTransform>().sizeDelta =new Vector2(inventoryItemUI.ItemName.GetComponent<RectTransform>().sizeDelta.x, 30f);
           
            inventoryItemUI.ItemIcon.sprite = icon;
            inventoryItemUI.starManager.ShowStar(currentLevel);
            if (dataItem.isWeapons)
            {
                // Each label shows the base value and, beside it, what the current level adds: a
                // base range of 2 at level 3 reads 2 with +3 beside it.
                float extraRange = GetRangeByLevel(attributes.AttackRange, currentLevel)- attributes.AttackRange;
                inventoryItemUI.txt_HitRange.supportRichText = true;
                inventoryItemUI.txt_HitRange.text = attributes.AttackRange +"(<color=#ff00ffff>+"+ Math.Round(extraRange, 2) + "</color>)";

                float extraDmg = GetDamageByLevel(attributes.Damage, currentLevel) - attributes.Damage;
                inventoryItemUI.txt_Damage.supportRichText = true;
                inventoryItemUI.txt_Damage.text = attributes.Damage + "(<color=#ff00ffff>+" + extraDmg + "</color>)";
            }
            else
            {
                float extraEnergy = GetEnergyByLevel(attributes.Energy, currentLevel) - attributes.Energy;
                if (inventoryItemUI.txt_Energy!=null)
                {
                    inventoryItemUI.txt_Energy.text = "+" + attributes.Energy + "(<color=#ff00ffff>+" + extraEnergy + "</color>)";
                }    
                               
            }
            float extraEnergySteal = GetStealPercentByLevel(attributes.EnergySteal_HatPercent, currentLevel,dataItem) - attributes.EnergySteal_HatPercent;
            if (inventoryItemUI.txt_EnergySteal != null)
            {
                inventoryItemUI.txt_EnergySteal.supportRichText = true;
                inventoryItemUI.txt_EnergySteal.text = attributes.EnergySteal_HatPercent + "(<color=#ff00ffff>+" + extraEnergySteal + "%</color>)";
            }           

            
            float extraCritChance = GetCritChanceByLevel(attributes.CritChance_HatPercent, currentLevel, dataItem) - attributes.CritChance_HatPercent;
            if (inventoryItemUI.txt_CritChance != null)
            {
                inventoryItemUI.txt_CritChance.supportRichText = true;
                inventoryItemUI.txt_CritChance.text = attributes.CritChance_HatPercent + "(<color=#ff00ffff>+" + extraCritChance + "%</color>)";
            }
            
            float extraEnergyCooldown = GetCooldownByLevel(attributes.CooldownReducePercent, currentLevel) - attributes.CooldownReducePercent;
            inventoryItemUI.txt_Cooldown.supportRichText = true;
            inventoryItemUI.txt_Cooldown.text = attributes.CooldownReducePercent + "(<color=#ff00ffff>+" + Math.Round(extraEnergyCooldown, 2) + "%</color>)";


            int souls = UtilsGame.GetSouls();
            // The button is enabled only when the player's souls cover the upgrade price; the
            // check below overrides this at the top level.
            inventoryItemUI.UpgradeButton.interactable = souls >= dataItem.Price_SouldUpgrade;
            // At level 5, or for the item with this exact ID, the cost shows 0 and upgrading is
            // blocked.
            if (currentLevel == 5||dataItem.ID== "sword1h1")
            {
                inventoryItemUI.txt_SoulsUpgrade.text = " <color=#5FFFFF>"+0+"</color>";
                inventoryItemUI.UpgradeButton.interactable = false ;
            }
           
            // With true, an equipped slot becomes InventoryManager.prevItem, and a slot that is
            // not equipped keeps its button state instead of being enabled.
            CheckItemIsEquiped(true);
            inventoryItemUI.ItemIcon.color = ItemColor();
        }

    }
    public void CheckItemIsEquiped(bool firstCheck = false)
    {
        // An item counts as equipped when its ID matches either saved PlayerPrefs entry, so a
        // weapon and a hat can both read Equiped at the same time.
        if (dataItem.ID == PlayerPrefs.GetString("currentWeapon") || dataItem.ID == PlayerPrefs.GetString("currentHat"))
        {
            if (IsInventoryItem)
            {
                inventoryItemUI.EquipButton.interactable = false;
                inventoryItemUI.EquipText.text = Equiped;
                inventoryItemUI.EquipButton.onClick.RemoveListener(()=>{ChangeItem();});
                
            }
            if (firstCheck)
            {
                InventoryManager.prevItem = this;
            }
        }
        else if(IsInventoryItem)
        {
            if (!firstCheck)
            {
                inventoryItemUI.EquipButton.interactable = true;

            }

            inventoryItemUI.EquipText.text = Equip;
        }
    }
     /// <summary>
     /// Puts the item on the character through ItemManager with false, while ChangeItem passes true
     /// to the same call; the slot's equip state is left alone.
     /// </summary>
     public void showPreview()
    {
        if (dataItem.isWeapons)
        {
            ItemManager.instance.currentWeapon = dataItem;
            ItemManager.instance.EquipCurrentWeapon(false);
        }else
        {
            ItemManager.instance.currentHat = dataItem;
            ItemManager.instance.EquipCurrentHat(false);
        }    
    }

    /// <summary>
    /// Set by LoadItem and never raised above 5 by UpgradeItem; ItemColor and the level helpers
    /// index their tables with this value minus one.
    /// </summary>
    int currentLevel;
    /// <summary>
    /// Counts presses of the upgrade button; UpgradeItem acts only while this is 0, and ResetCount
    /// clears it half a second later.
    /// </summary>
    int pressCount;

    public void ResetCount()
    {
        pressCount = 0;
    }

    public Color ItemColor()
    {
        // Level 1 maps to the first of the five database colours; a level outside 1 to 5 would
        // index past the array.
        return ConnectedDatabase.InsConnect.databaseGame.ItemsColor[currentLevel - 1];
    }
    public void UpgradeItem()
    {
        
        int upgradePrice = dataItem.Price_SouldUpgrade;
        
        // Only one upgrade is accepted per half second, so a double tap cannot spend souls twice.
        if (pressCount < 1)
        {
            if (UserObject.souls >= upgradePrice)
            {
                // The new souls total is saved further down by UtilsGame.SetUserSouls.
                UserObject.souls -= upgradePrice;


                if (currentLevel < 5)
                {
                    currentLevel += 1;
                    
                    // The stats before the first upgrade are kept, and each upgrade raises them by
                    // the new level's bonus, so it does not build on values already raised.
                    ParameterItem p = dataItem.parameter;
                    if (dataItem.baseParameter == null)
                        dataItem.baseParameter = new ParameterItem { Damage = p.Damage, AttackRange = p.AttackRange, EnergySteal_WeaponsPercent = p.EnergySteal_WeaponsPercent, CritChance_WeaponsPercent = p.CritChance_WeaponsPercent,
                            Energy = p.Energy, EnergySteal_HatPercent = p.EnergySteal_HatPercent, CritChance_HatPercent = p.CritChance_HatPercent, CooldownReducePercent = p.CooldownReducePercent };
                    ParameterItem baseParam = dataItem.baseParameter;
                    if (dataItem.isWeapons)
                    {
                        // For a weapon at level 3 with base damage 10, Damage becomes 14 whatever
                        // its value was before.
                        dataItem.parameter.Damage = GetDamageByLevel(baseParam.Damage, currentLevel);
                        dataItem.parameter.AttackRange = GetRangeByLevel(baseParam.AttackRange,currentLevel);
                        dataItem.parameter.EnergySteal_WeaponsPercent = GetStealPercentByLevel(baseParam.EnergySteal_WeaponsPercent,currentLevel, dataItem);
                        dataItem.parameter.CritChance_WeaponsPercent = GetCritChanceByLevel(baseParam.CritChance_WeaponsPercent, currentLevel, dataItem);
                       
                    }
                    else
                    {
                        dataItem.parameter.Energy = GetEnergyByLevel(baseParam.Energy,currentLevel);
                        dataItem.parameter.EnergySteal_HatPercent =GetStealPercentByLevel(baseParam.EnergySteal_HatPercent, currentLevel, dataItem);
                        dataItem.parameter.CritChance_HatPercent = GetCritChanceByLevel(baseParam.CritChance_HatPercent, currentLevel, dataItem);

                        
                    }    
                    
                    string itemName = dataItem.NameEnglish;
                    
                    if (ui != null)
                    {
                        ui.ShowConfirmDialog(string.Format("Item {0} is successfully level up!", itemName));
                    }
                    else
                    {
                        InventoryManager.ShowConfirmDialog(string.Format("Item {0} is successfully level up!", itemName));
                    }
                    if (currentLevel==5)
                    {
                        inventoryItemUI.UpgradeButton.interactable = false;
                    }    

                    // The level is saved before the refresh steps and LoadItem below, because
                    // LoadItem reads it back from PlayerPrefs for priced items.
                    PlayerPrefs.SetInt(levelKey, currentLevel);
                    PlayerPrefs.Save();
                    // Player info is rebuilt only when the upgraded item is the one saved as
                    // equipped, so the info matches the new level.
                    if (dataItem.ID == PlayerPrefs.GetString("currentHat") || dataItem.ID == PlayerPrefs.GetString("currentWeapon"))
                    {
                        UserObject.UpdateUserInfo();
                    }
                    // Recolours the item shown on the character when it is the current weapon or
                    // hat.
                    if (dataItem.ID== ItemManager.instance.currentWeapon.ID)
                    {
                        ItemManager.instance.ChangeColorWeapon();
                        InventoryManager.UpdateInforUser();
                    }    
                    if(dataItem.ID == ItemManager.instance.currentHat.ID)
                    {
                        ItemManager.instance.ChangeColorHat();
                        InventoryManager.UpdateInforUser();
                    }
                    UtilsGame.SetUserSouls();
                    InventoryManager.UpdateSouls();

                    // Reloading redraws the stars, labels, colour and button states from the new
                    // level.
                    LoadItem(dataItem);
                }
                else
                {
                    dataItem.Level = 5;
                    ui.ShowConfirmDialog("This item is max level!");
                }

            }
          

           
            InventoryManager.UpdateInforUser();
            pressCount++;
            // Invoke calls ResetCount by name after 0.5 seconds, which opens the upgrade button to
            // presses again.
            Invoke("ResetCount", 0.5f);
        }
        
       
    }

    public void ChangeItem(bool isShowDialog = true)
    {




        DatabaseGame database = ConnectedDatabase.InsConnect.databaseGame;



        

       


       

        if (dataItem.isWeapons)
        {

            ItemManager.instance.currentWeapon = dataItem;
            ItemManager.instance.EquipCurrentWeapon(true);
        }else
        {
            ItemManager.instance.currentHat = dataItem;
            ItemManager.instance.EquipCurrentHat(true);
        }    

       
        if (isShowDialog)
        {
            if (InventoryManager.prevItem!=null)
            {
                // Every slot is rechecked first so that the old weapon's or hat's button becomes
                // Equip again before this slot becomes Equipped.
                ItemManager.instance.inventory.lstSItem.ForEach(i => i.CheckItemIsEquiped(false));
            }    
            CheckItemIsEquiped(false);
            // This slot becomes prevItem, so the next equip finds a slot that was equipped before.
            InventoryManager.prevItem = this;
            if (ui != null)
            {
                ui.ShowConfirmDialog(string.Format("Item {0} is equiped!", dataItem.NameEnglish));
            }
            else
            {
                InventoryManager.ShowConfirmDialog(string.Format("Item {0} is equiped!", dataItem.NameEnglish));
            }

        }

       
        // Player info is refreshed whether or not the dialog was shown.
        InventoryManager.UpdateInforUser();
        if (ui != null)
        {
            ui.dialog.Yes.onClick.RemoveListener(() => { ChangeItem(); });
        }
        else
        {
            InventoryManager.dialogRef.Yes.onClick.RemoveListener(() => { ChangeItem(); });

        }
    }

    /// <summary>
    /// Diamonds are taken only after the item has been added to the inventory, unlocked and
    /// equipped; the new total is shown on the menu label and saved through UtilsGame.
    /// </summary>
    void BuyItem()
    {
        if (UserObject.IsUserEnoughDiamond(dataItem.Price))
        {
            ItemManager.instance.inventory.AddItem(dataItem);
            UnlockItem();
            ChangeItem();
            UserObject.diamondUser -= dataItem.Price;
            MenuUIController.instance.txt_dimond.text = "" + UserObject.diamondUser;
            UtilsGame.SetDiamondUser();
        }
        else
        {
            ui.ShowBoughtFailedDialog("You have not enough money");
        }

        ui.dialog.Yes.onClick.RemoveListener(() => { BuyItem(); });
    }

    /// <summary>
    /// Own sets isOwned and records the ID through UtilsGame.setOwner.
    /// </summary>
    public void UnlockItem()
    {
        dataItem.Own();
    }
}


/// <summary>
/// Holds the labels, icon and buttons of one inventory slot, which LoadItem fills. The energy,
/// energy steal and crit labels may be left empty, because LoadItem checks those three for null.
/// </summary>
[System.Serializable]
public class InventoryItemUI
{
    public Text ItemName;

    public StarManager starManager;
    [Header("THong so cua item ")]
    public Text txt_Energy;
    public Text txt_Damage;
    public Text txt_HitRange;
    public Text txt_EnergySteal;
    public Text txt_CritChance;
    public Text txt_Cooldown;
    public Text txt_SoulsUpgrade;
    public Image ItemIcon;
    public Text EquipText;
    public Button UpgradeButton;
    public Button EquipButton;
}
