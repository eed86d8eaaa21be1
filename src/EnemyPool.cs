/*
 * Keeps a reusable set of enemies so that spawning does not instantiate each time. Start creates
 * _poolSize copies of the prefab and parks them far off-screen, inactive and parented to the pool.
 * GetPooledObject hands out the first inactive one and grows the list through OutofPool when none
 * is free. SpawnEnemy only moves the instance, so the caller must activate it; ReturnPool parks
 * and deactivates it again.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyPool : MonoBehaviour
{
    public List<StickManEnemy> pools = new List<StickManEnemy>();
    [SerializeField]
    private int _poolSize = 15;
    public StickManEnemy EnemyPrefab;

    private Vector2 _poolVector = new Vector2(10000, 10000);
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < _poolSize; i++)
        {
            StickManEnemy enemy = GameObject.Instantiate(EnemyPrefab);
            enemy.transform.position = _poolVector;
            enemy.transform.rotation = Quaternion.identity;
            enemy.transform.parent = transform;
            enemy.gameObject.SetActive(false);
            pools.Add(enemy);
        }
    }

    /// <summary>
    /// SpawnEnemy leaves the enemy inactive, so two calls made before it is activated return the
    /// same instance.
    /// </summary>
    public StickManEnemy GetPooledObject()
    {
        for (int i = 0; i < pools.Count; i++)
        {
            if (!pools[i].gameObject.activeInHierarchy)
            {
                return pools[i];
            }
        }

        return OutofPool();
    }

    /// <summary>
    /// Growth is permanent: added enemies stay in the list and are reused later.
    /// </summary>
    public StickManEnemy OutofPool()
    {
        StickManEnemy enemy = GameObject.Instantiate(EnemyPrefab);
        enemy.transform.position = _poolVector;
        enemy.transform.rotation = Quaternion.identity;
        enemy.transform.parent = transform;
        enemy.gameObject.SetActive(false);
        pools.Add(enemy);
        return enemy;
    }

    public StickManEnemy SpawnEnemy(Vector3 position)
    {
        StickManEnemy enemy = GetPooledObject();
        enemy.transform.position = position;
        enemy.transform.rotation = Quaternion.identity;
        enemy.transform.parent = transform;
        return enemy;
    }

    public void ReturnPool(StickManEnemy enemy)
    {
        enemy.transform.position = _poolVector;
        enemy.transform.rotation = Quaternion.identity;
        enemy.transform.parent = transform;
        enemy.gameObject.SetActive(false);
    }

    /// <summary>
    /// This also re-parks enemies that are already inactive, which just repeats their parking.
    /// </summary>
    public void ReturnAllToPool()
    {
        for (int i = 0; i < pools.Count; i++)
        {
            ReturnPool(pools[i]);
        }
    }


    #region SINGLE TONE
    public static EnemyPool instance { get; set; }
    void Awake()
    {
        instance = this;
    }
    #endregion
}
