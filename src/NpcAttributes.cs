/*
 * Serializable per-enemy settings edited in the Inspector: name, side, kill hits, gap, speed,
 * type, appearance time, attack range, hat and weapon looks, body color, and which items the enemy
 * drops.
 */
using UnityEngine;

[System.Serializable]
public class NpcAttributes
{
    [Header("Enemy Name")]
    public string EnemyName = "Stick Man Unknow";

    /// <summary>
    /// The header lists only 1 and -1 as values.
    /// </summary>
    [Header("1: ben phai, -1: ben trai")]
    public int side;


    [Header("So lan danh de giet dich")]
    public int killHits = 1;

    [Header("diem xuat hien cua dich")]
    public float gap;

    [Header("Toc do")]
    public float speed;

    /// <summary>
    /// The header gives 0 for Normal, 1 for Special and 2 for Boss.
    /// </summary>
    [Header("0: Normal, 1: Special, 2: Boss")]
    public int type;


    [Header("Thoi gian xuat hien")]
    public float timeAppear;


    [Header("Tam danh cua enemy")]
    public float EnemyAttackRange;


    [Header("Loai mu")]
    public HatType hatType;
    [Header("Mau cua mu")]
    public Color hatColor = new Color(0, 0, 0, 255);


    [Header("Loai vu khi")]
    public WeaponType weaponType;
    [Header("Mau cua vu khi")]
    public Color weapon1Color = new Color(0, 0, 0, 255);
    public Color weapon2Color = new Color(0, 0, 0, 255);
    public Color weapon2hColor = new Color(0, 0, 0, 255);


    [Header("Mau cua enemy")]
    public Color bodyColor = new Color(0, 0, 0, 255);
    /// <summary>
    /// DiamondSpawn sits beside IsDropDiamond and defaults to 5.
    /// </summary>
    public bool IsDropDiamond;
    public int DiamondSpawn = 5;
    public bool IsDropSoul;

    [Header("========Item Spawn========")]
    public int BuffDamageSpawn;
    public int BuffCritSpawn;
    public int BuffEnergySpawn;
    public int SoulsSpawn;
    public float BuffLifeTime = 10f;
    public int BuffShieldSpawn;

    public bool IsHugeBoss; //super boss with extra skills
    public string BossRewardID = "";
}
