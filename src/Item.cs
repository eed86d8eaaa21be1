/*
 * A pooled pickup dropped during gameplay. Initialize sets its look by Type, adds it to the end of
 * SpawnSystem.lstItems, returns the oldest item when that list reaches the number of spawn
 * positions, and schedules DeactivateItem after 3 seconds. OnItemActivated applies the pickup's
 * effect, and DeactivateItem removes it from the list and hands it back to ItemPoolManager. Souls
 * and diamonds first hop one unit away from the player with their collider off, so they cannot be
 * picked up mid-jump.
 */
using DG.Tweening;
using UnityEngine;
using Spine;
using Spine.Unity;

public class Item : MonoBehaviour
{
    /// <summary>
    /// Each type except None has its own branch in both Initialize and OnItemActivated; None has
    /// neither, so it only joins the timed list.
    /// </summary>
    public enum ItemType
    {
        None,

        Equipment,

        BuffCrit,

        BuffDamage,

        BuffRange,

        BuffEnergy,

        BuffShield,

        Soul,

        Diamond
    }

    //CustomType
    public ItemType Type;
    // === Data ===

    //-- Reward Item
    public string rewardId = string.Empty;
    //------- 

    [SerializeField]
    private SpriteRenderer sprite;
    public SkeletonAnimation spine;


    public float BuffValue { get; set; }

    public bool IsActivated { get; set; }

    public float speed = 10f;

    // === Logic Methods ===

    /// translates a worldspace to screenspace position
    public Vector3 WorldToUISpace(Canvas parentCanvas, Vector3 worldPos)
    {
        var screenPos = Camera.main.WorldToScreenPoint(worldPos);
        Vector2 movePos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, screenPos, parentCanvas.worldCamera, out movePos);
        return parentCanvas.transform.TransformPoint(movePos);
    }

    public void SetSprite(Sprite s, Color color)
    {
        sprite.sprite = s;
        sprite.color = color;
    }


    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Set only for Equipment items, in Initialize.
    /// </summary>
    ItemDataGame rewardItem { get; set; }
    /// <summary>
    /// Some Item UI will going to reward panel UI
    /// </summary>
    public void OnItemActivated()
    {
        Vector3 spawnposition = WorldToUISpace(UIController.instance.ParentCanvas, transform.position);
        switch (Type)
        {
            case ItemType.Equipment:
                AudioManager.instance.SoulCollectSound();
                // rewardItem is looked up in Initialize, so an Equipment item must be initialized
                // before it is activated.
                rewardItem.Own();

                // Weapons and hats take separate slots; the new item replaces the current one in
                // its slot and is equipped.
                if (rewardItem.isWeapons)
                {
                    ItemManager.instance.currentWeapon = rewardItem;
                    ItemManager.instance.EquipCurrentWeapon(true);
                }
                else
                {
                    ItemManager.instance.currentHat = rewardItem;
                    ItemManager.instance.EquipCurrentHat(true);
                }
                break;

            case ItemType.BuffCrit:
                AudioManager.instance.SoulCollectSound();

                GameSystem.gs.buffCrit.gameObject.SetActive(true);
                GameSystem.gs.player.Buff(ItemType.BuffCrit);
                break;
            case ItemType.BuffDamage:
                AudioManager.instance.SoulCollectSound();

                GameSystem.gs.buffDamage.gameObject.SetActive(true);
                GameSystem.gs.player.Buff(ItemType.BuffDamage);
                break;
            case ItemType.BuffRange:
                AudioManager.instance.SoulCollectSound();

                GameSystem.gs.buffRange.gameObject.SetActive(true);
                GameSystem.gs.player.Buff(ItemType.BuffRange);
                break;

            case ItemType.BuffEnergy:
            AudioManager.instance.SoulCollectSound();

                GameSystem.gs.buffHealth.gameObject.SetActive(true);
                GameSystem.gs.player.Buff(ItemType.BuffEnergy);
                break;

            case ItemType.BuffShield:
                AudioManager.instance.SoulCollectSound();

                // Unlike the other buffs, the shield has no buff effect object to enable here.
                GameSystem.gs.player.Buff(ItemType.BuffShield);
                break;
            case ItemType.Soul:
                // Souls count 1 each and diamonds 10 each; both collectors are given 1 and the
                // item's screen position.
                GameStats.Soul_Collected++;
                GameSystem.gs.SoulCollector.CollectItemAtPosition(1, Camera.main.WorldToScreenPoint(transform.position));

                break;
            case ItemType.Diamond:
                GameStats.DiamondCollected += 10;
                GameSystem.gs.DiamondCollector.CollectItemAtPosition(1, Camera.main.WorldToScreenPoint(transform.position));

                break;
        }
    }

    /// <summary>
    /// Set true when a soul or diamond finishes its jump.
    /// </summary>
    private bool isMove;

    GameObject itemSoul, itemDiamond;

    /// <summary>
    /// Returns at most one UI object: the soul one when it is set, otherwise the diamond one.
    /// </summary>
    private void DeactiveItemUI()
    {
        if (itemSoul != null)
        {
            ItemPoolManager.instance.ReturnPoolItemUI(itemSoul);
        }
        else if (itemDiamond != null)
        {
            ItemPoolManager.instance.ReturnPoolItemUI(itemDiamond);
        }
    }

    public void DeactivateItem()
    {
        // Skips an item that is already back in the pool, so a late Invoke does not return it
        // twice. A returned item leaves the live items.
        if (gameObject.activeInHierarchy)
        {
            GameSystem.gs.SpawnSystem.lstItems.Remove(this);
            ItemPoolManager.instance.ReturnPoolItem(gameObject);
        }
    }

    public void Initialize()
    {
        // Clear the previous animation so that a reused item does not keep its last loop.
        spine.ClearState();
        spine.state.ClearTracks();
        switch (Type)
        {
            case ItemType.Equipment:
                sprite.enabled = true;
                rewardItem = ConnectedDatabase.InsConnect.databaseGame.FindDataWithID(rewardId);
                sprite.sprite = rewardItem.sprite;
                break;
            case ItemType.BuffCrit:
                spine.state.SetAnimation(0, "Crit", true);
                break;
            case ItemType.BuffDamage:
                spine.state.SetAnimation(0, "Damage", true);
                break;
            case ItemType.BuffRange:
                spine.state.SetAnimation(0, "Range", true);
                break;
            case ItemType.BuffEnergy:
                spine.state.SetAnimation(0, "Energy", true);
                break;
            case ItemType.BuffShield:
                spine.state.SetAnimation(0, "Shield", true);
                break;
            case ItemType.Soul:
                spine.state.SetAnimation(0, "Soul", true);
                // The collider stays off during the jump and is re-enabled, with isMove set, when
                // the jump completes.
                Collider2D soulCollider = GetComponent<BoxCollider2D>();
                soulCollider.enabled = false;

                // Hop away from the player: one unit right if the item is to the player's right,
                // otherwise one unit left, with jump power 2 and one jump lasting 1 second.
                if (transform.position.x > PlayerController.instance.transform.position.x)
                {
                    transform.DOLocalJump(new Vector2(transform.position.x + 1f, transform.position.y), 2, 1, 1).OnComplete(() => { soulCollider.enabled = true; isMove = true; });
                }
                else
                {
                    transform.DOLocalJump(new Vector2(transform.position.x - 1f, transform.position.y), 2, 1, 1).OnComplete(() => { soulCollider.enabled = true; isMove = true; });
                }
                break;
            case ItemType.Diamond:
                spine.state.SetAnimation(0, "Diamond", true);
                Collider2D diamondCollider = GetComponent<BoxCollider2D>();
                diamondCollider.enabled = false;

                if (transform.position.x > PlayerController.instance.transform.position.x)
                {
                    transform.DOLocalJump(new Vector2(transform.position.x + 1f, transform.position.y), 2, 1, 1).OnComplete(() => { diamondCollider.enabled = true; isMove = true; });
                }
                else
                {
                    transform.DOLocalJump(new Vector2(transform.position.x - 1f, transform.position.y), 2, 1, 1).OnComplete(() => { diamondCollider.enabled = true; isMove = true; });
                }
                break;
        }

        //Add to Queue
        GameSystem gameSystem = GameSystem.gs;
        gameSystem.SpawnSystem.lstItems.AddLast(this);

        // For example, with 5 spawn positions, adding the fifth item returns the oldest one,
        // leaving 4 live items.
        if (gameSystem.SpawnSystem.lstItems.Count == gameSystem.SpawnSystem.spawnPositions.Count)
        {
            Item item = gameSystem.SpawnSystem.lstItems.First.Value;
            gameSystem.SpawnSystem.lstItems.RemoveFirst();
            ItemPoolManager.instance.ReturnPoolItem(item.gameObject);
        }

        //Deactivate: a pooled item drops the pending return of its earlier use first.
        CancelInvoke("DeactivateItem");
        // The 3-second timeout restarts at each Initialize.
        Invoke("DeactivateItem", 3);
    }

}
