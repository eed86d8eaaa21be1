using UnityEngine;

/// <summary>
/// Serialized data for one item entry. The Header labels are shown in the Inspector and some are
/// reused, so the one above CritChance_HatPercent says weapon although the field belongs to the hat
/// group.
/// </summary>
[System.Serializable]
public class ItemAttributes
{
    public string ID;
    public int Price;
    /// <summary>
    /// Multiplier kept with the price. Nothing in this class applies it.
    /// </summary>
    public float PriceMultiplier = 1.5f;
    /// <summary>
    /// Starting level. The stat tables in ItemEmpty index by Level - 1, so this stays in the range
    /// 1 to 5.
    /// </summary>
    public int Level = 1;
    public Color WeaponColor = Color.white;
    public int PriceUpgrade;
    [Header("=========VŨ KHÍ ==========")]
    [Header("VŨ KHÍ : Sát thương ")]
    public float Damage;//sat thuong
    [Header("VŨ KHÍ : Tầm đánh ")]
    public float AttackRange;//tam danh
    [Header("VŨ KHÍ : % hút năng lượng của chính mình (Hồi năng lượng ) ")]
    public float EnergySteal_WeaponsPercent;//%Hut nang luong cua chinh minh(HOi nang luong ) 
    [Header("VŨ KHÍ : % Phần trăm trí mạng (Crit Chance)")]
    public float CritChance_WeaponsPercent;//phan tram tri mang 
    [Header("=========MŨ==========")]
    [Header("MŨ : Tăng năng lượng ")]
    public float Energy;//tang nang luong 
    [Header("MŨ : % hút năng lượng của chính mình (Hồi năng lượng ) ")]
    public float EnergySteal_HatPercent;//%hut nang luong ( hoi nang luong)
    [Header("VŨ KHÍ : % Phần trăm trí mạng (Crit Chance)")]
    public float CritChance_HatPercent;//phan tram tri mang  
    [Header("=======HIỆN THỊ=========")]
    [Header("Hiện thị ở video ADS trong shop")]
    public bool isFreeUnlockWithVideoAds;//vat pham nhan trong quang cao
    [Header("Hiện thị ở Spin")]
    public bool isSpin;
    [Header("Hiện thị ở Bonus Daily")]
    public bool isDaily;
    [Header("Hiện thị ở tặng đồ khi ở qua các level")]
    public bool isPackagerSet;
    [Header("Hiện thị ở mua gói Vip")]
    public bool isVip;
    public bool isWeapon;
    /// <summary>
    /// Number of times a reward video can be watched for this item.
    /// </summary>
    public int numberMaxVideo = 1; //so lan ma guu dc xe quang cao tren 1 vat ph
    /// <summary>
    /// Stored as a double, so it can hold fractional values.
    /// </summary>
    public double dateExpires= 3; //thoi gian tinh lui
    public  ItemAttributes() { }

}
