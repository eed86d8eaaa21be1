/*
 * Drives one pooled stick-man enemy from activation to its return to the pool. OnActivated copies
 * an NpcAttributes set into speed, side, health and gear, then Update walks the enemy toward the
 * player, flags jump and kill ranges, and keeps the player's enemiesInRange list current.
 * ChangeState sets speed and animation for each State; reaching hold distance starts the Attacking
 * coroutine, whose Hitting animation fires the Spine "Fatality" event that ends the game.
 * TakeDamage either knocks the enemy back or kills it, which ragdolls it, drops rewards and, when
 * its jump tween completes, returns it to the pool through GoToTheHell.
 */
using System.Collections;
using DG.Tweening;
using Spine;
using Spine.Unity;
using Spine.Unity.Modules;
using UnityEngine;
using Event = Spine.Event;
using Random = UnityEngine.Random;

/// <summary>
/// Enemy component; state, Speed, Side and distance are shared by Update, ChangeState, the
/// coroutines and the tween callbacks.
/// </summary>
public class StickManEnemy : MonoBehaviour
{
    /// <summary>
    /// Update acts only on Running and Standing, so Pause, Dodge, Hitting and Die leave the enemy
    /// where it is unless a tween moves it.
    /// </summary>
    public enum State
    {
        Deactivate,
        Pause,
        Running,
        Standing,
        Hitting,
        Dodge,
        Die
    }

    /// <summary>
    /// Units per second along -Side on x; ChangeState restores it to _pausedSpeed on Running and
    /// zeroes it on Standing and Die.
    /// </summary>
    public float Speed = 1f;
    /// <summary>
    /// Either 1 or -1; movement is Vector2.left * Side, so 1 walks toward -x, and the skeleton is
    /// always mirrored with ScaleX = -Side.
    /// </summary>
    public int Side = 1;
    public State state, prevState;
    public int Type;
    [HideInInspector] public bool IsBloodOn = true;
    
    
    public SkeletonAnimation spine;
    public SkeletonRagdoll2D ragdoll;
    
    public EnemyItem EnemyItem;

    public ParticleSystem blood;

    public MeshRenderer meshRenderer;
    public SpriteRenderer arrow;
    public SliderEnemy EnemyHealthBar;
    
    public bool MarkedForKill;
    public bool MarkedForJump;
    
    /// <summary>
    /// Distance at which a running enemy stops to attack, also rechecked when the attack lands.
    /// </summary>
    private float _holdPosition = 1f;
    /// <summary>
    /// Seconds Attacking waits after the enemy stands before it checks whether it can strike.
    /// </summary>
    private float _attackTimer = 0.125f;
    /// <summary>
    /// Distance to the player's RealPosition, refreshed each Update and again in Attacking.
    /// </summary>
    private float distance = -10000f;

    private GameSystem gs;

    private ItemDataGame _currentWeapon;
    private ItemDataGame _currentHat;

    private NpcAttributes attr;

    private Material baseMaterial;

    /// <summary>
    /// Speed from the attributes, kept so Running and UnPause can restore it after Speed is zeroed
    /// or raised.
    /// </summary>
    private float _pausedSpeed;
    /// <summary>
    /// Read once in OnActivated, so a later change to the player's range is not seen until
    /// reactivation.
    /// </summary>
    private float _playerAttackRange;

    /// <summary>
    /// Set on the first lethal hit so the death rewards and ragdoll run only once per activation.
    /// </summary>
    private bool _isKilled;
    private Vector2 deadPosition { get; set; }
    private bool ragdollApplied;
    /// <summary>
    /// Holds only the delayed return to Running started by Attacking.
    /// </summary>
    private Coroutine _delayChangeState;

    private bool preventShakeFirstTime;

    private void Start() { }

    /// <summary>
    /// Called each time the enemy is taken from the pool; the attribute values, gear lookups and
    /// equip calls must run before ChangeState(Running), which picks the run animation from the
    /// weapon.
    /// </summary>
    public void OnActivated(NpcAttributes attr)
    {
        gs = GameSystem.gs;
        _isKilled = false;
        this.arrow.enabled = false;
        EnemyHealthBar.Init();
        this.attr = attr;
        // Removing before adding keeps exactly one HandleEvent subscription when a pooled enemy is
        // reactivated.
        this.spine.state.Event -= HandleEvent;
        this.spine.state.Event += HandleEvent;
        // Reading meshRenderer.material gives this renderer its own material instance, so the
        // white tint affects only this enemy.
        this.baseMaterial = this.meshRenderer.material;
        this.baseMaterial.SetColor("_Color", Color.white);

        this.EnemyItem.hatSprite.color = attr.hatColor;
        this.EnemyItem.weapon2hSprite.color = attr.weapon2hColor;
        this.EnemyItem.weapon1Sprite.color = attr.weapon1Color;
        this.EnemyItem.weapon2Sprite.color = attr.weapon2Color;
        this.EnemyItem.fistweapon1Sprite.color = attr.weapon1Color;
        this.EnemyItem.fistweapon2Sprite.color = attr.weapon2Color;
        // Health starts full: both the current and the maximum value equal killHits.
        EnemyHealthBar.value = EnemyHealthBar.maxValue = attr.killHits;
        Side = attr.side;
        Speed = attr.speed;
        _pausedSpeed = attr.speed;
        Type = attr.type;
        spine.skeleton.ScaleX = -attr.side;
        _playerAttackRange = gs.player.GetAttackRange();
        // EquipWeapon and EquipHat dereference the looked-up items, so weaponType and hatType must
        // resolve in the database.
        SetWeapon(attr.weaponType.ToString());
        SetHat(attr.hatType.ToString());
        EquipWeapon();
        EquipHat();
        ChangeState(State.Running);
    }

    /// <summary>
    /// IsBloodOn is the negation of UtilsGame.isEffectBlood(), so the particles play only when that
    /// call returns false.
    /// </summary>
    public void BloodEffectOn()
    {
        IsBloodOn = !UtilsGame.isEffectBlood();
        if (IsBloodOn)
            blood.Play();
    }


    /// <summary>
    /// Movement and range flags update only while Running during OnStarted; the enemiesInRange
    /// bookkeeping below runs in every state except Die.
    /// </summary>
    private void Update()
    {
        distance = Vector2.Distance(transform.position, gs.player.RealPosition.position);
        switch (state)
        {
            case State.Running:
                if (gs.State == GameSystem.GameState.OnStarted)
                {
                    // Example: Side 1, Speed 2 and a 0.02 s frame move the enemy 0.04 units toward
                    // -x.
                    transform.Translate(Vector2.left * Side * Speed * Time.deltaTime);
                    // MarkedForJump holds only in the band between the two ranges; with attack
                    // range 2 and jump range 5, a distance of 3 sets it and 1.5 clears it.
                    if (distance <= gs.player.GetJumpRange() && distance > _playerAttackRange)
                    {
                        MarkedForJump = true;
                    }
                    else
                    {
                        MarkedForJump = false;
                    }

                    if (distance <= _playerAttackRange)
                    {
                        if (!arrow.enabled)
                            arrow.enabled = true;
                        MarkedForKill = true;
                    }
                    else
                    {
                        if (arrow.enabled)
                            arrow.enabled = false;
                        MarkedForKill = false;
                    }

                    // Once inside a positive EnemyAttackRange the enemy speeds to 6, and it keeps
                    // that speed until ChangeState resets Speed to _pausedSpeed.
                    if (distance <= attr.EnemyAttackRange && attr.EnemyAttackRange > 0)
                    {
                        Speed = 6f;
                    }

                    CheckFlip();

                    // Stops only when close and still on the side it approached from: Side 1 walks
                    // toward -x, so it must be right of the player (positive x difference).
                    if (distance <= _holdPosition && state != State.Standing &&
                        Side * (transform.position.x - gs.player.RealPosition.position.x) > 0)
                    {
                        ChangeState(State.Standing);
                    }
                }
                break;
            case State.Standing:
                // ChangeState(Standing) zeroes Speed, so this fires only when Speed was set
                // positive again, as the nested Running call in ChangeState can do.
                if (Speed > 0)
                {
                    ChangeState(State.Running);
                }

                break;
        }

        // The Contains checks keep the enemy in the player's list at most once; MarkedForKill is
        // set here in any live state but is cleared only by the Running branch.
        if (state != State.Die && gameObject.activeInHierarchy)
        {
            if (distance <= _playerAttackRange)
            {
                if (!gs.player.enemiesInRange.Contains(this))
                {
                    gs.player.enemiesInRange.Add(this);
                }

                MarkedForKill = true;
            }
            else
            {
                if (gs.player.enemiesInRange.Contains(this))
                {
                    gs.player.enemiesInRange.Remove(this);
                }
            }
        }
    }

    /// <summary>
    /// Moves the enemy 2.5 units along x over duration; with isdodge false it is a knockback that
    /// turns it toward side and ends in OnDodgeComplete, with isdodge true a shield bounce that
    /// keeps its facing and returns it straight to Running.
    /// </summary>
    public void EnemyDodge(int side, float dodgeDistance, float duration, bool isdodge)
    {
        ChangeState(State.Dodge);
        if (!isdodge)
        {
            spine.state.SetAnimation(0, "Block0", false);
            Side = side;
            transform.DOMoveX(transform.position.x + (2.5f * side), duration).OnComplete(() => { OnDodgeComplete(); });
            spine.skeleton.ScaleX = -side;
        }
        else
        {
            spine.state.SetAnimation(0, "Block1", false);
            // For Side 1 this adds 2.5 to x, moving the enemy away from a player it is approaching
            // from the right.
            transform.DOMoveX(transform.position.x + (2.5f * Side), duration).OnComplete(() =>
            {
                ChangeState(State.Running);
            });
        }
    }

    /// <summary>
    /// Within 7 units the enemy never turns; beyond that, a Side 1 enemy left of the player (or
    /// Side -1 right of it) has walked past and is flipped back.
    /// </summary>
    private void CheckFlip()
    {
        if (distance > 7f)
        {
            if (Side == 1)
            {
                if (transform.position.x - gs.player.RealPosition.position.x < 0)
                {
                    Flip();
                }
            }
            else if (Side == -1)
            {
                if (transform.position.x - gs.player.RealPosition.position.x > 0)
                {
                    Flip();
                }
            }
        }
    }

    /// <summary>
    /// These three build Spine animation names from the weapon category plus a suffix, falling back
    /// to the Fist set when no weapon was found.
    /// </summary>
    string GetAttackString()
    {
        if (_currentWeapon != null)
        {
            return _currentWeapon.idCategoty + "Fatality";
        }
        else
        {
            return "FistFatality";
        }
    }

    string GetIdleString()
    {
        if (_currentWeapon != null)
        {
            return _currentWeapon.idCategoty + "Idle";
        }
        else
        {
            return "FistIdle";
        }
    }

    string GetRunningString()
    {
        if (_currentWeapon != null)
        {
            return _currentWeapon.idCategoty + "Run";
        }
        else
        {
            return "FistRun";
        }
    }

    /// <summary>
    /// Keeps the rule that skeleton ScaleX equals -Side.
    /// </summary>
    private void Flip()
    {
        Side = -Side;
        spine.skeleton.ScaleX = -Side;
    }

    /// <summary>
    /// Side effects run before state is assigned, so a nested ChangeState is overwritten: Standing
    /// with an unhittable player runs Running (restoring Speed), then stores Standing, and the next
    /// Update sees Speed &gt; 0 and switches to Running.
    /// </summary>
    public void ChangeState(State newState, bool condition = false)
    {
        switch (newState)
        {
            // Update stops maintaining enemiesInRange once dead, so the enemy removes itself here.
            case State.Die:
                Speed = 0f;
                BloodEffectOn();
                if (gs.player.enemiesInRange.Contains(this))
                {
                    gs.player.enemiesInRange.Remove(this);
                }

                // Stops the pending attack and any delayed change back to Running.
                StopAllCoroutines();
                break;
            case State.Running:
                Speed = _pausedSpeed;
                spine.state.SetAnimation(0, GetRunningString(), true);
                break;
            case State.Standing:
                Speed = 0f;
                spine.state.SetAnimation(0, GetIdleString(), true);
                // The attack only starts if the player can currently be hit; otherwise the enemy
                // keeps walking.
                if (gs.player.CanGetHit())
                {
                    StartCoroutine(Attacking());
                }
                else
                {
                    ChangeState(State.Running);
                }

                break;
            // Only returns to the pool; unlike GoToTheHell it leaves the ragdoll and the
            // SpawnSystem list alone.
            case State.Deactivate:
                gs.EnemyPoolSystem.ReturnPool(this);
                break;
        }

        this.state = newState;
    }

    /// <summary>
    /// Ignored once dead; every accepted hit calls the player's Recovering and the combo system,
    /// and shows the damage as floating text.
    /// </summary>
    public void TakeDamage(float damage, Vector2 hitVector, bool isSpecialSkill = false)
    {
        if (this.state != State.Die)
        {
            gs.player.Recovering();
            gs.SystemCombo();
            EnemyHealthBar.TakeDamage(damage);
            // The first hit that brings health to zero or below runs the kill path; later hits are
            // filtered by _isKilled and by the Die check above.
            if (EnemyHealthBar.value <= 0)
            {
                if (!_isKilled)
                {
                    MarkedForKill = false;
                    AudioManager.instance.GotHit();
                    // Type 2 wins the game instead of counting as one ordinary kill.
                    if (attr.type == 2)
                    {
                        gs.SpawnSystem.WinTheGame();
                    }
                    else
                    {
                        gs.SpawnSystem.OnOneEnemyKilled();
                    }

                    ChangeState(State.Die);
                // The player gains 2 power per kill in endless mode and 10 otherwise.
                if(gs.IsEndless)
                {
                    gs.player.powerManager.AddPower(2);
                }
                else
                {
                   gs.player.powerManager.AddPower(10);
                }
                 

                    // Stored before the jump tween moves the body.
                    deadPosition = transform.position;
                    if (!ragdoll.enabled)
                        ragdoll.enabled = true;
                    ragdoll.Apply();
                    ragdollApplied = true;

                    // The int overload returns 0 to 7; it goes to DOLocalJump's jump power, the
                    // tween lasts 6 seconds, and its completion calls GoToTheHell.
                    float jumpDuration = Random.Range(0, 8);
                    transform.DOLocalJump(
                        new Vector2(transform.position.x + hitVector.x * Side, transform.position.y),
                        jumpDuration, 1, 6f).OnComplete(GoToTheHell);
                    _isKilled = true;
                    // Each buff flag above zero drops one item at spawn position index 0 to 14, so
                    // spawnPositions needs at least 15 entries.
                    if (attr.BuffDamageSpawn > 0)
                    {
                        int randomSpawnPos = Random.Range(0, 15);
                        Item itemDamage =
                            gs.ItemPoolSystem.SpawnItem(gs.SpawnSystem.spawnPositions[randomSpawnPos].position,
                                Item.ItemType.BuffDamage);
                        itemDamage.Initialize();
                        gs.ListItems.Add(itemDamage);
                    }

                    if (attr.BuffCritSpawn > 0)
                    {
                        int randomSpawnPos = Random.Range(0, 15);
                        Item itemCrit =
                            gs.ItemPoolSystem.SpawnItem(gs.SpawnSystem.spawnPositions[randomSpawnPos].position,
                                Item.ItemType.BuffCrit);
                        itemCrit.Initialize();
                        gs.ListItems.Add(itemCrit);
                    }

                    if (attr.BuffEnergySpawn > 0)
                    {
                        int randomSpawnPos = Random.Range(0, 15);
                        Item itemEnergy =
                            gs.ItemPoolSystem.SpawnItem(gs.SpawnSystem.spawnPositions[randomSpawnPos].position,
                                Item.ItemType.BuffEnergy);
                        itemEnergy.Initialize();
                        gs.ListItems.Add(itemEnergy);
                    }

                    // Souls and diamonds drop where the enemy died and carry their amount in
                    // BuffValue.
                    if (attr.SoulsSpawn > 0)
                    {
                        int counter = Random.Range(0, 15);
                        Item itemSoul =
                            gs.ItemPoolSystem.SpawnItem(this.transform.position,
                                Item.ItemType.Soul);
                        itemSoul.Initialize();
                        itemSoul.BuffValue = attr.SoulsSpawn;
                        gs.ListItems.Add(itemSoul);
                    }
                    
                    if (attr.DiamondSpawn > 0)
                    {
                        int counter = Random.Range(0, 15);
                        Item itemDiamond =
                            gs.ItemPoolSystem.SpawnItem(this.transform.position,
                                Item.ItemType.Diamond);
                        itemDiamond.transform.localScale = Vector3.one * 1.25f;
                        itemDiamond.Initialize();
                        itemDiamond.BuffValue = attr.DiamondSpawn;
                        gs.ListItems.Add(itemDiamond);
                    }

                    if (attr.BuffShieldSpawn > 0)
                    {
                        int randomSpawnPos = Random.Range(0, 15);
                        Item itemShield =
                            gs.ItemPoolSystem.SpawnItem(gs.SpawnSystem.spawnPositions[randomSpawnPos].position,
                                Item.ItemType.BuffShield);
                        itemShield.Initialize();
                        gs.ListItems.Add(itemShield);
                    }

                    // Boss drop: the item is created at deadPosition, then moved to a random spawn
                    // point, turned 90 degrees and tinted by level, where ItemsColor[reward.Level
                    // - 1] means Level 1 uses the first color and Level must stay within the
                    // array.
                    if (!string.IsNullOrEmpty(attr.BossRewardID))
                    {
                        int randomSpawnPos = Random.Range(0, 15);
                        ItemDataGame reward =
                            ConnectedDatabase.InsConnect.databaseGame.FindDataWithID(attr.BossRewardID);
                        Item item =
                            gs.ItemPoolSystem.SpawnItem(deadPosition, Item.ItemType.Equipment);
                        item.transform.position = gs.SpawnSystem.spawnPositions[randomSpawnPos].position;
                        item.transform.rotation = Quaternion.Euler(0, 0, 90);
                        item.rewardId = attr.BossRewardID;
                        Color color = ConnectedDatabase.InsConnect.databaseGame.ItemsColor[reward.Level - 1];
                        item.SetSprite(reward.sprite, color);
                        item.Initialize();
                        gs.ListItems.Add(item);
                    }
                }
            }
            else
            {
                if (!isSpecialSkill)
                {
                    float Dodgedistance = Mathf.Abs(this.transform.position.x - gs.player.slashStartPos);
                    // A surviving enemy is knocked back away from the player's facing,
                    // -player.Side, over 0.125 s unless the hit came from a special skill.
                    EnemyDodge(-gs.player.Side, Dodgedistance, 0.125f, false);
                }
            }

            // The text is placed 2 units below the enemy.
            gs.player.fManager.SpawnFloatText(transform.position, gs.player.damageColor, gs.player.damageSize,
                    damage.ToString()).transform.localPosition =
                transform.position - Vector3.up * 2f;
        }
    }

    /// <summary>
    /// Clears the stored handle after the switch so it never refers to a finished coroutine.
    /// </summary>
    IEnumerator DelayChangeState(State newState, float delayTime = 0.25f)
    {
        yield return new WaitForSeconds(delayTime);
        ChangeState(newState);
        _delayChangeState = null;
    }

    /// <summary>
    /// After a knockback the enemy resumes Running after a random 0 to 0.25 s, or dies if health
    /// reached zero meanwhile.
    /// </summary>
    private void OnDodgeComplete()
    {
        if (this.EnemyHealthBar.value > 0)
        {
            float rTime = Random.Range(0, 0.25f);
            StartCoroutine(DelayChangeState(State.Running, rTime));
        }
        else
        {
            ChangeState(State.Die);
        }
    }

    /// <summary>
    /// Re-checks everything after _attackTimer, since the player may have moved, become unhittable
    /// or died in the meantime; every path ends by resetting Time.timeScale to 1.
    /// </summary>
    private IEnumerator Attacking()
    {
        yield return new WaitForSeconds(_attackTimer);
        if (state != State.Die && state != State.Pause)
        {
            // Recomputed because Update's value may be a frame old.
            distance = Vector2.Distance(transform.position, gs.player.RealPosition.position);
            if (gs.player.CanGetHit() && distance <= _holdPosition)
            {
                if (gs.player.status != PlayerController.Status.Dead)
                {
                    // Same side test as in Update: the enemy must still be on the side it
                    // approached from.
                    if ((transform.position.x - gs.player.RealPosition.position.x) * Side > 0)
                    {
                        // Without a shield the enemy plays its fatality animation and enters
                        // Hitting, which HandleEvent needs; with one, it bounces back and the
                        // shield is spent.
                        if (!gs.player.ShieldActivated)
                        {
                            gs.player.MoveChange(false);
                            spine.state.SetAnimation(0, GetAttackString(), false);
                            ChangeState(State.Hitting);
                        }
                        else
                        {
                            EnemyDodge(Side, _playerAttackRange, 0.125f, true);
                            gs.player.DeactiveShield();
                        }
                    }
                    else
                    {
                        ChangeState(State.Running);
                    }
                }
            }
            else if (state != State.Die)
            {
                // The player is out of reach or cannot be hit, so the enemy goes back to Running
                // after 0.1 s.
                _delayChangeState = StartCoroutine(DelayChangeState(State.Running, .1f));
            }
        }
        else
        {
            StopCoroutine(Attacking());
        }

        Time.timeScale = 1f;
    }

    private void HandleEvent(TrackEntry trackEntry, Event e)
    {
        // The animation's "Fatality" event ends the round only while the enemy is Hitting and the
        // game is not over yet, so the same event is ignored in any other state or from a second enemy.
        if (e.Data.Name == "Fatality" && state == State.Hitting && gs.State != GameSystem.GameState.OnGameOver)
        {
            PlayerController.instance.MoveChange(false);
            gs.player.ChangeStatus(PlayerController.Status.Dead);
            // Mirrors the player's skeleton by the killer's Side.
            gs.player.spine.skeleton.ScaleX = Side;
            gs.player.PlayerDead();
            gs.ChangeState(GameSystem.GameState.OnGameOver);
        }
    }

    /// <summary>
    /// Runs when the death jump finishes; the ragdoll is removed before pooling so a reused enemy
    /// starts with Spine-driven bones.
    /// </summary>
    private void GoToTheHell()
    {
        if (ragdollApplied)
        {
            ragdoll.SmoothMix(0, 0);
            ragdoll.Remove();
            ragdollApplied = false;
        }

        ChangeState(State.Deactivate);
        gs.SpawnSystem.Enemies.Remove(this);
        gs.EnemyPoolSystem.ReturnPool(this);
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Update moves nothing in Pause and Attacking gives up, so the enemy stays frozen until
    /// UnPause restores Speed and Running.
    /// </summary>
    public void Pause()
    {
        Speed = 0;
        ChangeState(State.Pause);
    }

    public void UnPause()
    {
        Speed = _pausedSpeed;
        ChangeState(State.Running);
    }

    /// <summary>
    /// A null result makes the animation names fall back to Fist, but EquipWeapon still needs a
    /// resolved item.
    /// </summary>
    public void SetWeapon(string id)
    {
        this._currentWeapon = ConnectedDatabase.InsConnect.databaseGame.FindDataWeapons(id);
    }

    public void SetHat(string id)
    {
        this._currentHat = ConnectedDatabase.InsConnect.databaseGame.FindDataHat(id);
    }

    /// <summary>
    /// Hides all five weapon holders, then shows only those the weapon needs; the ID comparisons
    /// are case-insensitive, so "Fist0" shows nothing.
    /// </summary>
    public void EquipWeapon()
    {
        EnemyItem.weapon1Sprite.transform.parent.gameObject.SetActive(false);
        EnemyItem.weapon2Sprite.transform.parent.gameObject.SetActive(false);
        EnemyItem.weapon2hSprite.transform.parent.gameObject.SetActive(false);
        EnemyItem.fistweapon1Sprite.transform.parent.gameObject.SetActive(false);
        EnemyItem.fistweapon2Sprite.transform.parent.gameObject.SetActive(false);
        if (_currentWeapon.ID.ToLower() != "fist0")
        {
            // Two-handed takes priority over dual-wield and uses only the right-hand position and
            // rotation.
            if (_currentWeapon.locationWeapons.twoHanded)
            {
                EnemyItem.weapon2hSprite.transform.parent.gameObject.SetActive(true);
                EnemyItem.weapon2hSprite.sprite = _currentWeapon.sprite;
                EnemyItem.weapon2hSprite.transform.localPosition = _currentWeapon.locationWeapons.rightPos;
                EnemyItem.weapon2hSprite.transform.localEulerAngles = new Vector3(0, 0, _currentWeapon.locationWeapons.rightRotZ);
                EnemyItem.weapon2hSprite.transform.localScale = _currentWeapon.locationWeapons.LocalScale;
            }
            else
            {
                if (_currentWeapon.locationWeapons.dualWield)
                {
                    // A dual-wield ID containing "fist", such as "Fist3", goes to the fist
                    // holders; other dual weapons use weapon1 and weapon2, with right and left
                    // transforms.
                    if (_currentWeapon.ID.ToLower().Contains("fist".ToLower()))
                    {
                        EnemyItem.fistweapon1Sprite.transform.parent.gameObject.SetActive(true);
                        EnemyItem.fistweapon2Sprite.transform.parent.gameObject.SetActive(true);
                        EnemyItem.fistweapon1Sprite.sprite = _currentWeapon.sprite;
                        EnemyItem.fistweapon2Sprite.sprite = _currentWeapon.sprite;
                        EnemyItem.fistweapon1Sprite.transform.localPosition = _currentWeapon.locationWeapons.rightPos;
                        EnemyItem.fistweapon1Sprite.transform.localEulerAngles =
                            new Vector3(0, 0, _currentWeapon.locationWeapons.rightRotZ);
                        EnemyItem.fistweapon1Sprite.transform.localScale = _currentWeapon.locationWeapons.LocalScale;

                        EnemyItem.fistweapon2Sprite.transform.localPosition = _currentWeapon.locationWeapons.leftPos;
                        EnemyItem.fistweapon2Sprite.transform.localEulerAngles =
                            new Vector3(0, 0, _currentWeapon.locationWeapons.leftRotZ);
                        EnemyItem.fistweapon2Sprite.transform.localScale = _currentWeapon.locationWeapons.LocalScale;
                    }
                    else
                    {
                        EnemyItem.weapon1Sprite.transform.parent.gameObject.SetActive(true);
                        EnemyItem.weapon2Sprite.transform.parent.gameObject.SetActive(true);
                        EnemyItem.weapon1Sprite.sprite = _currentWeapon.sprite;
                        EnemyItem.weapon2Sprite.sprite = _currentWeapon.sprite;
                        EnemyItem.weapon1Sprite.transform.localPosition = _currentWeapon.locationWeapons.rightPos;
                        EnemyItem.weapon1Sprite.transform.localEulerAngles =
                            new Vector3(0, 0, _currentWeapon.locationWeapons.rightRotZ);
                        EnemyItem.weapon1Sprite.transform.localScale = _currentWeapon.locationWeapons.LocalScale;

                        EnemyItem.weapon2Sprite.transform.localPosition = _currentWeapon.locationWeapons.leftPos;
                        EnemyItem.weapon2Sprite.transform.localEulerAngles =
                            new Vector3(0, 0, _currentWeapon.locationWeapons.leftRotZ);
                        EnemyItem.weapon2Sprite.transform.localScale = _currentWeapon.locationWeapons.LocalScale;
                    }
                }
                else
                {
                    // A one-handed weapon shows only weapon1 at the right-hand transform.
                    EnemyItem.weapon1Sprite.transform.parent.gameObject.SetActive(true);
                    EnemyItem.weapon1Sprite.sprite = _currentWeapon.sprite;
                    EnemyItem.weapon1Sprite.transform.localPosition = _currentWeapon.locationWeapons.rightPos;
                    EnemyItem.weapon1Sprite.transform.localEulerAngles =
                        new Vector3(0, 0, _currentWeapon.locationWeapons.rightRotZ);
                    EnemyItem.weapon1Sprite.transform.localScale = _currentWeapon.locationWeapons.LocalScale;
                }
            }
        }
    }

    /// <summary>
    /// "hat0" in any casing hides the hat; the scale, position and rotation are applied in both
    /// cases.
    /// </summary>
    public void EquipHat()
    {
        if (_currentHat.ID.ToLower() == "hat0")
        {
            EnemyItem.hatSprite.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            EnemyItem.hatSprite.transform.parent.gameObject.SetActive(true);
            EnemyItem.hatSprite.sprite = _currentHat.sprite;
        }

        EnemyItem.hatSprite.transform.localScale = _currentHat.locationHats.LocalScale;
        EnemyItem.hatSprite.transform.localPosition = _currentHat.locationHats.Pos;
        EnemyItem.hatSprite.transform.localEulerAngles = new Vector3(0, 0, _currentHat.locationHats.RotZ);
    }
}
