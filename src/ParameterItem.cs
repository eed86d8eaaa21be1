/*
 * Holds an item's stat values and display flags as a serializable plain class, so Unity can store
 * and edit it inside whatever component owns it. The Header attributes only group the weapon, hat
 * and display fields in the Inspector. The class has no methods, so all of its data lives in its
 * public fields.
 */
using Spine.Unity;
using UnityEngine;

[System.Serializable]
public class ParameterItem
{
    /// <summary>
    /// Stacked Header attributes are drawn one above another, so this group title and the next
    /// label both appear above Damage.
    /// </summary>
    [Header("=========VŨ KHÍ ==========")]

    [Header("VŨ KHÍ : Sát thương ")]
    public float Damage;

    [Header("VŨ KHÍ : Tầm đánh ")]
    public float AttackRange;

    [Header("VŨ KHÍ : % hút năng lượng của chính mình (Hồi năng lượng ) ")]
    public float EnergySteal_WeaponsPercent;


    [Header("VŨ KHÍ : % Phần trăm trí mạng (Crit Chance)")]
    public float CritChance_WeaponsPercent;

    [Header("=========MŨ==========")]

    [Header("MŨ : Tăng năng lượng ")]
    public float Energy;

    [Header("MŨ : % hút năng lượng của chính mình (Hồi năng lượng ) ")]
    public float EnergySteal_HatPercent;

    [Header("VŨ KHÍ : % Phần trăm trí mạng (Crit Chance)")]
    public float CritChance_HatPercent;

    [Header("=======HIỆN THỊ=========")]

    [Header("Hiện thị ở video ADS trong shop")]
    public bool isFreeUnlockWithVideoAds;

    [Header("Hiện thị ở Spin")]
    public bool isSpin;

    [Header("Hiện thị ở Bonus Daily")]
    public bool isDaily;

    [Header("Hiện thị ở tặng đồ khi ở qua các level")]
    public bool isPackagerSet;

    [Header("Hiện thị ở mua gói Vip")]
    public bool isVip;

    /// <summary>
    /// These initializers set the values for new instances only; once Unity has serialized a value,
    /// the saved value replaces the default.
    /// </summary>
    public float CooldownReducePercent = 10;

    public int numberMaxVideo = 1;
    public double dateExpires = 3;
}
