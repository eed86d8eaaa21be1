/*
 * Holds the player's profile, settings and combat stats as static fields shared across the game.
 * Helpers read base damage from the game database and energy from PlayerPrefs, and spend diamonds.
 * UpdateUserInfo combines the base stats with the parameters of the weapon and hat currently held
 * by ItemManager.
 */
using com.ootii.Messages;
using GamePlay;
using GameDataEditor;
using UnityEngine;

public class UserObject
{
    public static string avatarUser;
    public static string idUser = "";

    public static string nameUser = "";
    public static int diamondUser = 1000;
    public static int souls = 0; 
    public static int starUser = 0;
    public static int levelCurrent = 1;
    
    

    public static float Damage = 1;
    public static float Energy = 1000;
    public static float HitRange = 3f;
    public static float EnergySteal = 5f;
    public static float CritChance = 5f;


    public static bool isMusic = false;
    public static bool isSound = false;
    public static bool isBlood = false;
    public static int maxEnemyLevel = 0;

    public static int notification_spin = 0;
    public static int notification_shop = 0;
    public static int notification_rank = 0;
    public static int notification_achievement = 0;


    public static bool isOpenApp = true;


    /// <summary>
    /// PlayerPrefs key names; GetEnergy falls back to the static Energy value when no value is
    /// stored under its key.
    /// </summary>
    private const string P_Damage = "Player_Damage";
    private const string P_Energy = "Player_Energy";
    public static float EnergyGet()
    {
        return 0;
    }

    /// <summary>
    /// Base damage is the Damage parameter of the "fist0" weapon entry in the connected game
    /// database, not the static Damage field.
    /// </summary>
    public static float GetDamage()
    {
         return ConnectedDatabase.InsConnect.databaseGame
            .FindDataWeapons("fist0").parameter.Damage;
    }

    public static float GetEnergy()
    {
        return PlayerPrefs.GetFloat(P_Energy  , Energy);
    }

    /// <summary>
    /// An equal balance counts as enough.
    /// </summary>
    public static bool IsUserEnoughDiamond(float price) {
        return diamondUser >= price;
    }

    /// <summary>
    /// The balance is not checked here. After subtracting, the new value is stored through
    /// UtilsGame and the menu's diamond text is refreshed.
    /// </summary>
    public static void BuyItem(int price) {
        diamondUser -= price;
        UtilsGame.SetDiamondUser ();
        MenuUIController.instance.UpdateDiamodText ();
    }

    /// <summary>
    /// Needs ItemManager.instance with a current weapon and hat. Each total adds item bonuses to a
    /// base value, e.g. fist0 damage 1 plus weapon damage 4 gives 5. Energy steal and crit chance
    /// add the weapon and hat percents to the base 5.
    /// </summary>
    public static void UpdateUserInfo()
    {
      var CurrentWeapon = 
            ItemManager.instance.currentWeapon;
      var currentHat =
            ItemManager.instance.currentHat;
      var currentDamage = 
            UserObject.GetDamage();
      var CurrentWeaponDamage = 
            CurrentWeapon.parameter.Damage;
      var TotalDamage = 
            currentDamage + CurrentWeaponDamage;
      var currentEnergy = 
            GetEnergy();
      var currentHatEnergy = 
            currentHat.parameter.Energy;
      var TotalEnergy = 
            currentEnergy+currentHatEnergy;
      var CurrentHitRange = 
            UserObject.HitRange;
      var CurrentWeaponAttackRange =
            CurrentWeapon.parameter.AttackRange;
      var TotleHitRange = 
            CurrentHitRange + CurrentWeaponAttackRange;
      var CurrentEnergySteal =
            UserObject.EnergySteal;
      var CurrentWeaponEnergySteal =
            CurrentWeapon.parameter.EnergySteal_WeaponsPercent;
      var CurrentHatEnergySteal =
            currentHat.parameter.EnergySteal_HatPercent;
      var TotalEnergySteal = 
            CurrentEnergySteal + CurrentWeaponEnergySteal + CurrentHatEnergySteal;
      var CurrentCritChance =
            UserObject.CritChance;
      var CurrentWeaponCritChance =
            CurrentWeapon.parameter.CritChance_WeaponsPercent;
      var CurrentHatCritChance =
            currentHat.parameter.CritChance_HatPercent;
      var TotalCreatChance =
            CurrentCritChance + CurrentWeaponCritChance + CurrentHatCritChance;     
    }
}
