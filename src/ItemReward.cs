/*
 * Runs a pickup that plays an animation chosen by its reward type, grants that reward once when
 * activated and then returns itself to the pool. Initialize sets the pickup's look and schedules
 * its return to the pool after ten seconds. ActivateBuff, called by the detector when the player
 * is near, adds souls or diamonds to the game stats, applies a player buff or shield, or marks a
 * boss-dropped item as owned. The soul and diamond amounts come from an NPC's attributes through
 * the two setters, which must run before activation.
 */
using UnityEngine;

public class ItemReward : MonoBehaviour
{
    public enum RewardType { None,Soul,Diamond,Shield,Range,BuffHealth,BuffDamage,BuffCritical,BossReward }
    public RewardType _rewardType = RewardType.Soul;
    MenuUIController ui = MenuUIController.instance;
    private const string DeactivatedMessage = "Buff Deactivated";
    private const string ActivatedMessage = "Buff Activated";
    bool _isReceivedReward = false;
    //Diamond,Soul,Shield,Energy(Range),Damage,Crit,Energy steal  
    string[] _animationNames = new string[] { "Diamond", "Soul", "Shield", "Energy","Damage","Crit", "Energysteal","Range"};
    int soulsReward;
    int diamondsReward;
    public string ItemRewardID { get; set; }
    public Spine.Unity.SkeletonAnimation ItemRewardAnimation;
    public bool IsActivated { get; set; }
    float buffTime;

    public void SetSoulsReward(NpcAttributes npc)
    {
        soulsReward = npc.SoulsSpawn;
    }

    public void SetDiamondReward(NpcAttributes npc)
    {
        diamondsReward = npc.DiamondSpawn;
    }


    ItemDataGame item;
    float playerPosition;
    float newPos;


    public void Initialize()
    {


        switch (_rewardType)
        {
            case RewardType.Diamond:
                ItemRewardAnimation.state.SetAnimation(0, _animationNames[0], true);
                break;
            case RewardType.Soul:

                ItemRewardAnimation.state.SetAnimation(0, _animationNames[1], true);
                break;
            case RewardType.Shield:
                ItemRewardAnimation.state.SetAnimation(0, _animationNames[2], true);
                break;
            case RewardType.BossReward:
                // The boss reward looks up its item by ItemRewardID, which must be set before
                // Initialize. The item is kept so that ActivateBuff can mark it as owned, and its
                // shop sprite is put on the SpriteRenderer.
                item=ConnectedDatabase.InsConnect.databaseGame.FindDataWithID(ItemRewardID);
                this.GetComponent<SpriteRenderer>().sprite = item.sprite_shop;
                break;
            case RewardType.BuffHealth:
                ItemRewardAnimation.state.SetAnimation(0, _animationNames[3], true);
                break;
            case RewardType.BuffDamage:
                ItemRewardAnimation.state.SetAnimation(0, _animationNames[4], true);
                break;
            case RewardType.BuffCritical:
                ItemRewardAnimation.state.SetAnimation(0, _animationNames[5], true);
                break;
                
        }
        // Whether or not it is picked up, the pickup goes back to the pool after ten seconds;
        // Range and None set no animation but still get this timer.
        buffTime = 10f;
        Invoke("Deactivate", buffTime);
    }

    private void Deactivate()
    {
        ItemPoolManager.instance.ReturnPoolItem(this.gameObject);
    }
    bool isItemTakeOver=false;
    bool isMove = false;
    public void ResetMove()
    {
        isMove = false;
    }
    int dir=1;
    private void Update()
    {
        
    }
    public float Speed=1f;








    public   void ActivateBuff()
     {
        // Gives the reward once, however many frames the pickup stays in range.
        if (_isReceivedReward)
        {
            return;
        }
        _isReceivedReward = true;
        switch (_rewardType)
        {
            case RewardType.Soul:
                GameStats.Soul_Collected += soulsReward;
                break;
            case RewardType.Diamond:
                GameStats.DiamondCollected += diamondsReward;
                break;
            case RewardType.Shield:
                GameSystem.gs.player.ActivateShield();
                break;
            case RewardType.Range:
                GameSystem.gs.player.Buff(Item.ItemType.BuffRange);
                break;
            case RewardType.BuffHealth:
                GameSystem.gs.player.Buff(Item.ItemType.BuffEnergy);
                break;
            case RewardType.BuffDamage:
                GameSystem.gs.player.Buff(Item.ItemType.BuffDamage);
                break;
            case RewardType.BuffCritical:
                GameSystem.gs.player.Buff(Item.ItemType.BuffCrit);
                break;
            case RewardType.BossReward:
                // Own sets isOwned and records the ID through UtilsGame.setOwner.
                item.Own();
                break;
        }
        IsActivated = true;
        Deactive();
     }

    void Deactive()
    {
        ItemPoolManager.instance.ReturnPoolItem(this.gameObject);
    }

    public void BuffEnd()
    {
        switch (_rewardType)
        {
            case RewardType.None:
                
                break;
            case RewardType.Soul:

                break;
            case RewardType.Diamond:
                break;
            case RewardType.Range:
                break;
            case RewardType.BuffHealth:
                break;
            case RewardType.BuffDamage:

                break;
            case RewardType.BuffCritical:
                 
                break;
        }
    }

}
