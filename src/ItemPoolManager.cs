/*
 * Pools two kinds of objects: world Item components and UI objects that carry a Spine
 * SkeletonGraphic. Initialize fills poolSize items under this transform and poolSizeUI UI objects
 * under itemPoolParent, all parked at (9999, 9999) and inactive. Each Get call returns the first
 * inactive entry, or creates one more when all are in use, so the pools only grow. Spawn methods
 * place and activate an entry. Return methods reset its Spine pose, park it and deactivate it, and
 * that inactive state is what marks it free again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemPoolManager : MonoBehaviour
{
    public List<Item> pools = new List<Item>();
    public List<GameObject> itemUIPools = new List<GameObject>();

    public static ItemPoolManager instance;
    public Item itemPrefab;
    public Transform itemPoolParent;
    public GameObject itemUIPrefab;
    public int poolSize = 10;
    public int poolSizeUI = 20;
    /// <summary>
    /// Parking point out of view. Assigning this Vector2 to a position gives z 0.
    /// </summary>
    Vector2 poolVector = new Vector2(9999, 9999);

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Initialize();
    }

    public void Initialize()
    {
        for (int i = 0; i < poolSize; i++)
        {
            Item item = Instantiate(itemPrefab);
            item.IsActivated = false;
            item.name = "Item_" + i;
            item.transform.position = poolVector;
            item.transform.rotation = Quaternion.identity;
            item.transform.parent = transform;
            item.gameObject.SetActive(false);
            pools.Add(item);
        }

        for (int i = 0; i < poolSizeUI; i++)
        {
            GameObject itemUI = Instantiate(itemUIPrefab);
            itemUI.name = "Item_UI_" + i;
            itemUI.transform.position = poolVector;
            itemUI.transform.rotation = Quaternion.identity;
            itemUI.transform.parent = itemPoolParent;
            itemUI.SetActive(false);
            // Assigning transform.parent keeps world scale, so the local scale is set back to one
            // afterwards.
            itemUI.GetComponent<RectTransform>().localScale = Vector3.one;
            itemUIPools.Add(itemUI);
        }

    }

    Item PoolIsOutOfRange()
    {
        Item item = Instantiate(itemPrefab);
        item.IsActivated = false;
        item.transform.position = poolVector;
        item.transform.rotation = Quaternion.identity;
        item.transform.parent = transform;
        item.gameObject.SetActive(false);
        pools.Add(item);
        return item;
    }

    GameObject PoolItemUIIsOutOfRange()
    {
        GameObject itemUI = Instantiate(itemUIPrefab);
        itemUI.transform.position = poolVector;
        itemUI.transform.rotation = Quaternion.identity;
        itemUI.transform.parent = itemPoolParent;
        itemUI.SetActive(false);
        itemUIPools.Add(itemUI);
        // The name uses the count after Add, so the first extra object beyond 20 prebuilt ones is
        // named ItemUI_21.
        itemUI.name = "ItemUI_" + itemUIPools.Count;
        return itemUI;
    }

    public Item GetPooledObject()
    {
        for (int i = 0; i < pools.Count; i++)
        {
            // An entry counts as free when it is inactive in the hierarchy, which also holds when
            // only its parent is inactive.
            if (!pools[i].gameObject.activeInHierarchy)
            {
                return pools[i];
            }
        }
        return PoolIsOutOfRange();
    }

    public GameObject GetPooledObjectUI()
    {
        for (int i = 0; i < itemUIPools.Count; i++)
        {
            if (!itemUIPools[i].activeInHierarchy)
            {
                return itemUIPools[i];
            }
        }
        return PoolItemUIIsOutOfRange();
    }

    public void ReturnAllPool()
    {
        // Only entries still in play are returned. Items already back in the pool are left as they are.
        for (int i = 0; i < pools.Count; i++)
        {
            if (pools[i].gameObject.activeInHierarchy)
            {
                ReturnPoolItem(pools[i].gameObject);
            }
        }
    }

    public void ReturnAllUIPool()
    {
        for (int i = 0; i < itemUIPools.Count; i++)
        {
            if (itemUIPools[i].activeInHierarchy)
            {
                ReturnPoolItemUI(itemUIPools[i]);
            }
        }
    }

    /// <summary>
    /// Clears the type and Spine pose, parks the item off-screen and deactivates it, so
    /// GetPooledObject can hand it out again.
    /// </summary>
    public void ReturnPoolItem(GameObject item)
    {
        Item poolItem = item.GetComponent<Item>();
        poolItem.Type = Item.ItemType.None;
        poolItem.spine.skeleton.SetToSetupPose();
        // SetToSetupPose resets bones and slots. SetEmptyAnimation on track 0 with a 1 second mix
        // fades out whatever animation was playing.
        poolItem.spine.state.SetEmptyAnimation(0, 1);
        item.transform.position = poolVector;
        item.SetActive(false);
    }

    public void ReturnPoolItemUI(GameObject go)
    {
        go.transform.position = poolVector;
        go.GetComponent<Spine.Unity.SkeletonGraphic>().Skeleton.SetToSetupPose();
        go.GetComponent<Spine.Unity.SkeletonGraphic>().AnimationState.SetEmptyAnimation(0, 1);
        go.SetActive(false);
    }

    public Item SpawnItem(Vector3 position, Item.ItemType type)
    {
        Item item = GetPooledObject();
        // Position and rotation are set before SetActive(true), so the entry is already in place
        // when it is activated. Type is assigned last.
        item.transform.position = position;
        item.transform.rotation = Quaternion.identity;
        item.gameObject.SetActive(true);
        item.Type = type;
        return item;
    }

    public GameObject SpawnItemUI(Vector3 position, int type = 0)
    {
        GameObject item = GetPooledObjectUI();

        // Type 0 loops the Soul animation and type 1 loops the Diamond animation on track 0. Any
        // other value keeps the entry's current animation.
        switch (type)
        {
            case 0:
                item.GetComponent<Spine.Unity.SkeletonGraphic>().AnimationState.SetAnimation(0, "Soul", true);
                break;
            case 1:
                item.GetComponent<Spine.Unity.SkeletonGraphic>().AnimationState.SetAnimation(0, "Diamond", true);
                break;
        }
        
        // Position is local to itemPoolParent, rotation is set in world space, and scale is halved
        // to 0.5.
        item.transform.localPosition = position;
        item.transform.rotation = Quaternion.identity;
        item.transform.localScale = Vector3.one * 0.5f;

        if (!item.activeInHierarchy)
        {
            item.SetActive(true);
        }

        return item;
    }

}
