using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pre-creates inactive enemies parked off-field and reuses them. The list grows by one whenever
/// all of them are active.
/// </summary>
public class EnemyPool : MonoBehaviour
{
    public List<StickManEnemy> pools = new List<StickManEnemy>();
    [SerializeField]
    private int _poolSize = 15;
    public StickManEnemy EnemyPrefab;

    /// <summary>
    /// Parking spot far from play, so parked enemies never overlap the field.
    /// </summary>
    private Vector2 _poolVector = new Vector2(10000, 10000);
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < _poolSize; i++)
        {
            StickManEnemy obj = GameObject.Instantiate(EnemyPrefab) as StickManEnemy;
            obj.transform.position = _poolVector;
            obj.transform.rotation = Quaternion.identity;
            obj.transform.parent = transform;
            obj.gameObject.SetActive(false);
            pools.Add(obj);
        }
    }

    public StickManEnemy GetPooledObject()
    {
        for (int i = 0; i < pools.Count; i++)
        {
            // An enemy is free only while it is inactive, so the caller must activate whatever it
            // gets.
            if (!pools[i].gameObject.activeInHierarchy)
            {
                return pools[i];
            }
        }

        // With every enemy in use, a new one is created and kept in the pool from then on.
        return OutofPool();
    }

    public StickManEnemy OutofPool()
    {
        StickManEnemy obj = GameObject.Instantiate(EnemyPrefab) as StickManEnemy;
        obj.transform.position = _poolVector;
        obj.transform.rotation = Quaternion.identity;
        obj.transform.parent = transform;
        obj.gameObject.SetActive(false);
        pools.Add(obj);
        return obj;
    }

    /// <summary>
    /// The enemy comes back still inactive. The caller places it and then activates it.
    /// </summary>
    public StickManEnemy SpawnEnemy(Vector3 position)
    {
        StickManEnemy go = GetPooledObject();
        go.transform.position = position;
        go.transform.rotation = Quaternion.identity;
        go.transform.parent = transform;
        return go;
    }

    public void ReturnPool(StickManEnemy go)
    {
        go.transform.position = _poolVector;
        go.transform.rotation = Quaternion.identity;
        go.transform.parent = transform;
        go.gameObject.SetActive(false);
    }

    public void ReturnAllToPool()
    {
        for (int i = 0; i < pools.Count; i++)
        {
            ReturnPool(pools[i]);
        }
    }


    #region SINGLE TONE
    /// <summary>
    /// Set in Awake, so read it from Start or later.
    /// </summary>
    public static EnemyPool instance { get; set; }
    void Awake()
    {
        instance = this;
    }
    #endregion
}
