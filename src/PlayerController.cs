/*
 * Turns clicks on either half of the screen into slashes toward that side. Each slash gathers the
 * marked enemies on that side, damages them, tweens the player toward the farthest target (or by
 * attack range on a miss) and plays a Spine attack. Spine's Pause event, or the completion of a
 * fist attack, freezes the swing and reopens input. Update then counts down the per-side cooldowns
 * and a return timer that lets the frozen attack resume. Stats are summed from the base fist and
 * hat plus the equipped items, and buffs add temporary bonuses. Initialize must run after the
 * singletons and Spine callbacks are wired in Start.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using AnimationState = Spine.AnimationState;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class PlayerController : MonoBehaviour
{
   /// <summary>
   /// Update ignores clicks while Dead, and ChangeStatus plays the fatality animation only on the
   /// first move into Dead.
   /// </summary>
   public enum Status
   {
    Idle,
    Running,
    Recovering,
    Dead
   }

   /// <summary>
   /// Set in Awake, so other scripts can read it from their Start; if several instances exist, the
   /// last one to wake wins.
   /// </summary>
   public static PlayerController instance { get; set; }

    public Status status;

    public bool IsInGame;
    //Animation Component:
    public SkeletonAnimation spine;
    public SkeletonAnimation playerPower;
    public SkeletonAnimation playerItemActive;
    public SkeletonAnimation playerLighting;
    public SkeletonAnimation soulEater;
    public List<StickManEnemy> enemiesInRange = new List<StickManEnemy>();

    public PowerManager powerManager;

    public FloatTextManager fManager;
    public Color damageColor = Color.white;
    public int damageSize = 3;

    public float MoveDuration = 1f;

    /// <summary>
    /// Written by GetMovePress: 1 when the pointer's world x is right of RealPosition, otherwise
    /// -1.
    /// </summary>
    public int Side = 1;
    /// <summary>
    /// Gap left between the player and the farthest target: a right-side target at x = 5 makes the
    /// player stop at 4.8.
    /// </summary>
    public float FaceToFaceRange = 0.2f;

    /// <summary>
    /// Both flags are cleared by every slash and reopened by a Pause event, by a fist attack's
    /// completion or by MoveChange.
    /// </summary>
    private bool _canmoveLeft = true;
    private bool _canmoveRight = true;

    public float WaitingTime = 0.5f;

    /// <summary>
    /// Targets of the current slash, ordered so the last element is the farthest along the slash
    /// direction.
    /// </summary>
    private List<StickManEnemy> gotEnemies = new List<StickManEnemy>();

    public Vector2 ForceEnemy;
    //Player Stat
    public PlayerStats stats;
    public GameStats gameStats;

    [HideInInspector] public PlayerStats baseStat; // doi trang bi ko anh huong den stat hien tai

    public string[] _lighting = { "white", "Green", "Blue", "Gold", "Red", "Purple" };
    /// <summary>
    /// All side and distance checks use this transform's x, not the controller's own position.
    /// </summary>
    public Transform RealPosition;

    public LayerMask PreventUI;

    public float slashStartPos;
    private bool _isCritical;
    private ItemDataGame _currentWeapon;
    private ItemDataGame _currentHat;

    public bool ShieldActivated;

    private ItemManager _itemManager;
    private GameSystem gs;
    private UIController uiController;
    private LocationWeapon weaponLocation;
    private bool _canGetHit = true;
    /// <summary>
    /// Per-side cooldowns in seconds, counted down in Update; a side can slash only when its value
    /// is 0 or less.
    /// </summary>
    private float _waitingTimeMoveLeft;
    private float _waitingTimeMoveRight;
    private Vector3 mouse;
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        _itemManager = ItemManager.instance;
        gs = GameSystem.gs;
        uiController = UIController.instance;
        // Non-fist attacks rely on this event to freeze mid-swing; fist attacks are handled in the
        // completion callback below.
        spine.state.Event += OnSpineEvent;
        // When an attack animation finishes, the track returns to the weapon's idle loop. Fist
        // attacks then freeze for 0.25s, reopen both sides and allow hits again, then go
        // idle.
        spine.AnimationState.Complete += entry =>
        {
            // Any finished attack, a slash's or the special skill's random one, returns to idle.
            if (spine.AnimationName.Contains("Attack"))
            {
                spine.state.SetAnimation(0, GetIdleString(), true);
                _itemManager.ToggleTrails(false);
            }
            // OnSpineEvent ignores animations containing "Fist", so fist attacks do their freeze
            // and unlock here, on completion instead.
            if (entry.Animation.Name.Contains("FistAttack"))
            {
                spine.timeScale = 0;
                // pauseSpine starts the return countdown in Update, which later sets
                // _returnTimeScale.
                pauseSpine = true;
                _canmoveLeft = true;
                _canmoveRight = true;
                _canGetHit = true;
                StartCoroutine(ChangeToIdle());
            }
        };
        // Runs after the subscriptions and singleton lookups because OnIdle drives spine and
        // UpdatePlayerStat reads the items.
        Initialize();
        if (MenuUIController.instance != null)
        {
            MenuUIController.instance.LoadLevelData();
        }
    }

    /// <summary>
    /// Unfreezes a completed fist attack after 0.25s and loops the weapon's idle animation.
    /// </summary>
    IEnumerator ChangeToIdle()
    {
        yield return new WaitForSeconds(0.25f);
        spine.timeScale = 1;
        spine.state.SetAnimation(0, GetIdleString(), true);
    }
    /// <summary>
    /// Arms a side only if its argument is positive and its timer has already run out, so a running
    /// cooldown is never extended, and a 0 argument leaves that side as it is. The weapon's percent
    /// shortens the wait: 0.5s with 20% gives 0.5 - 0.1 = 0.4s.
    /// </summary>
    public void SetWaitingTime(float timeLeft = 0, float timeRight = 0)
    {
        float cooldownReducePercent = ItemManager.instance.currentWeapon.parameter.CooldownReducePercent;
        if (timeLeft > 0 && _waitingTimeMoveLeft <= 0f)
            _waitingTimeMoveLeft = timeLeft - cooldownReducePercent * timeLeft / 100;
        if (timeRight > 0 && _waitingTimeMoveRight <= 0f)
            _waitingTimeMoveRight = timeRight - cooldownReducePercent * timeRight / 100;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mouse = Input.mousePosition;
            // Clicks over UI elements are ignored.
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                switch (status)
                {
                 case Status.Dead: return;
                 default: break;
                }
                if (IsInGame)
                {
                    // Right half of the screen slashes right; Screen.width / 2 is integer
                    // division, so with width 1081 any x above 540 counts as right.
                    if (mouse.x > Screen.width / 2)
                    {
                        if (_canmoveRight && _waitingTimeMoveRight <= 0)
                            PlayerSlash(1);
                    }
                    else
                    {
                        if (_canmoveLeft && _waitingTimeMoveLeft <= 0)
                            PlayerSlash(-1);
                    }
                }
            }
            
        }
        // Clamping to exactly 0 keeps the "<= 0" checks above true as soon as the time is used up.
        if (_waitingTimeMoveLeft > 0)
        {
            _waitingTimeMoveLeft -= Time.deltaTime;
            if (_waitingTimeMoveLeft < 0)
                _waitingTimeMoveLeft = 0;
        }
        if (_waitingTimeMoveRight > 0)
        {
            _waitingTimeMoveRight -= Time.deltaTime;
            if (_waitingTimeMoveRight < 0)
                _waitingTimeMoveRight = 0;
        }
        // Return timer for a frozen attack: it drops by 3 per second, so the default 0.5 lasts
        // about 0.17s. It is then refilled from _storeReturnSpeed, and _returnTimeScale lets the
        // check below resume the attack at normal speed.
        if (pauseSpine)
        {
            _returnSpeed = _returnSpeed - 3f*Time.deltaTime;
            if (_returnSpeed <= 0)
            {
                _returnSpeed = _storeReturnSpeed;
                _itemManager.ToggleTrails(true);
                _returnTimeScale = true;
                pauseSpine = false;
            }
            
        }
        if (gs != null && gs.GameStarted && _returnTimeScale && spine.AnimationName.Contains("Attack"))
            spine.timeScale = 1;
    }

    int comboIndex = 0;

    /// <summary>
    /// Random.Range with int bounds excludes the maximum, so this plays Attack0 to Attack2.
    /// Resetting comboIndex makes the next slash, which increments first, play Attack1.
    /// </summary>
    public void AttackAnimationPlay()
    {
        comboIndex = Random.Range(0, 3);
        spine.state.SetAnimation(0, GetAttackString(comboIndex), false);
        comboIndex = 0;
        return;
    }

    float nextPos;

    private float _rangeBonus;

    private float _critBonus;

    private float _bonusDamage;

    private float _currentDamage;
    /// <summary>
    /// Locks input on both sides and blocks hits until the swing's freeze point reopens them. It
    /// also cancels any pending resume and refills the return timer, so each slash freezes for the
    /// full time.
    /// </summary>
    public void PlayerSlash(int side)
    {
        _canGetHit = false;
        _canmoveLeft = false;
        _canmoveRight = false;
        _returnTimeScale = false;
        spine.timeScale = 1;
        _returnSpeed = _storeReturnSpeed;
        // Only enemies whose own Side matches the slash side are returned; the sorting below
        // depends on that.
        var enemies = GetNearestEnemies(side);
        gotEnemies.Clear();

        switch (side)
        {
            case 1:
                // Ascending x for a right slash and descending x for a left slash, so the last
                // element is always the farthest target in that direction.
                gotEnemies = enemies.OrderBy(e => e.transform.position.x).ToList();
                break;
            default:
                gotEnemies = enemies.OrderByDescending(e => e.transform.position.x).ToList();
                break;
        }

        // The second argument is true when the slash hits no one.
        AudioManager.instance.HitSound(false, gotEnemies.Count == 0, false, _currentWeapon.ID);

        slashStartPos = RealPosition.position.x;

        if (gotEnemies.Count > 0)
        {
            // On a hit, the player stops just short of the farthest target, so one slash passes
            // through every nearer target.
            nextPos = gotEnemies[gotEnemies.Count - 1].transform.position.x - FaceToFaceRange * side;
            SetWaitingTime(0, 0);
        }
        else
        {
            // On a miss, the player moves by the attack range and both sides get the full
            // cooldown. For example, attackRange 20 gives 2.5, so a left slash from x = 3 ends at
            // 0.5.
            nextPos = RealPosition.position.x + side * GetAttackRange();
            SetWaitingTime(WaitingTime, WaitingTime);
        }
        // Keeps the tween target between -13 and 13 whatever the range or target position.
        nextPos = Mathf.Clamp(nextPos, -13, 13);
        // Cycles 1, 2, 3, 0, 1 … across slashes, choosing the attack variant.
        comboIndex++;
        if (comboIndex >= 4)
            comboIndex = 0;


        var time = spine.state.GetCurrent(0).Animation.Duration;

        // Clearing the tracks starts the attack from its first frame instead of mixing it with the
        // frozen or previous animation.
        spine.ClearState();
        spine.state.ClearTracks();
        spine.state.SetAnimation(0, GetAttackString(comboIndex), false);

        _itemManager.ToggleTrails(true);


        // Flips the skeleton to face the slash side, which is 1 or -1.
        spine.skeleton.ScaleX = side;

        // Enemies already dying are skipped. Damage is rolled once per slash, so every target in
        // this slash takes the same value.
        if (gotEnemies.Count > 0)
        {
            _currentDamage = GetDamage();
            gs.ShakeCamera();
            foreach (var e in gotEnemies)
            {
                if (e.state != StickManEnemy.State.Die)
                {
                    AudioManager.instance.GotHit();
                    e.TakeDamage(_currentDamage, ForceEnemy);
                }
            }
        }

        // Smooth Movement
        transform.DOMoveX(nextPos, MoveDuration, false)
            .OnComplete(() =>
            {
                // When the tween ends, non-dying enemies within 0.8 of the player are pushed aside
                // in the slash direction.
                var pushedBack = GetEnemiesJumpBack(side);
                if (pushedBack.Count > 0)
                    SetWaitingTime(0, 0);
                _itemManager.ToggleTrails(false);
            });

        ChangeStatus(Status.Running);
    }
    /// <summary>
    /// Also run on reset. It caches the default _returnSpeed, builds the base stats from the
    /// default fist and hat, and loads the saved weapon and hat. Range and damage are read at each
    /// slash.
    /// </summary>
    private void Initialize()
    {
        // Restores normal game speed, since a reset can follow a paused or ended game.
        Time.timeScale = 1;
        // Captures the serialized return time as the refill value that Update and PlayerSlash
        // restore.
        _storeReturnSpeed = _returnSpeed;

        GameStats.Initialize();

        var baseWeapon = ConnectedDatabase.InsConnect.databaseGame.FindDataWithID("fist0");
        var baseHat = ConnectedDatabase.InsConnect.databaseGame.FindDataWithID("hat0");
        
        baseStat = new PlayerStats();
        baseStat.attackRange = baseWeapon.parameter.AttackRange + baseHat.parameter.AttackRange;
        baseStat.damage = baseWeapon.parameter.Damage + baseHat.parameter.Damage;
        baseStat.critical = baseWeapon.parameter.CritChance_WeaponsPercent + baseHat.parameter.CritChance_HatPercent;
        baseStat.energy = baseWeapon.parameter.Energy + baseHat.parameter.Energy;
        baseStat.energySteal = baseWeapon.parameter.EnergySteal_WeaponsPercent +
                               baseHat.parameter.EnergySteal_HatPercent;


        // Falls back to this weapon and hat0 when nothing is saved.
        var weaponID = PlayerPrefs.GetString("currentWeapon", "sword1h1");

        _currentWeapon = ConnectedDatabase.InsConnect.databaseGame.FindDataWithID(weaponID);

        var hatID = PlayerPrefs.GetString("currentHat", "hat0");

        _currentHat = ConnectedDatabase.InsConnect.databaseGame.FindDataWithID(hatID);

        // Needs _currentWeapon and _currentHat, so it must follow the two lookups above.
        UpdatePlayerStat();

        weaponLocation = _currentWeapon.locationWeapons;

        OnIdle();
        if (uiController != null)
        {
            uiController.SliderComponent.OnInit();
        }
    }

    /// <summary>
    /// Only swaps the items; stats change when UpdatePlayerStat runs. Null or empty IDs keep the
    /// current item.
    /// </summary>
    public void SetPlayerEquipment(string weaponId, string hatId = null)
    {
        if (!string.IsNullOrEmpty(weaponId))
            _currentWeapon = ConnectedDatabase.InsConnect.databaseGame.FindDataWithID(weaponId);
        if (!string.IsNullOrEmpty(hatId))
            _currentHat = ConnectedDatabase.InsConnect.databaseGame.FindDataWithID(hatId);
    }

    public void EatSoul()
    {
        soulEater.state.SetAnimation(0, "Buffenergy",false);
    }

    public void DisableEatSoul()
    {
        soulEater.state.SetEmptyAnimation(0, 1f);
    }

    /// <summary>
    /// Sums base, weapon and hat values per stat and pushes them to stats by string key. For
    /// example, base damage 5, weapon 10 and hat 2 give 17.
    /// </summary>
    public void UpdatePlayerStat()
    {
        var range = baseStat.attackRange + _currentWeapon.parameter.AttackRange + _currentHat.parameter.AttackRange;
        var damage = baseStat.damage + _currentWeapon.parameter.Damage + _currentHat.parameter.Damage;
        var crit = baseStat.critical + _currentWeapon.parameter.CritChance_WeaponsPercent +
                   _currentHat.parameter.CritChance_HatPercent;
        var energy = _currentWeapon.parameter.Energy + _currentHat.parameter.Energy;
        var energySteal = baseStat.energySteal + _currentWeapon.parameter.EnergySteal_WeaponsPercent +
                          _currentHat.parameter.EnergySteal_HatPercent;

        var dict = new Dictionary<string, float>
        {
            {"damage", damage},
            {"critical", crit},
            {"attackRange", range},
            {"energy", energy},
            {"energySteal", energySteal}
        };

        stats.UpdateStats(dict);
    }

    public void PlayerReset()
    {
        Initialize();
    }

    public void ActivateShield()
    {
        ShieldActivated = true;
        GameSystem.gs.buffShield.SetActive(true);
        playerItemActive.state.SetAnimation(0, "Buffshield", true);
    }
    public void DeactiveShield()
    {
        ShieldActivated = false;
        GameSystem.gs.buffShield.SetActive(false);
        playerItemActive.state.SetAnimation(0, "Buffshieldbivo", false);
    }

    /// <summary>
    /// Bonuses are taken from current values. A crit bonus is 30% of the item crit, truncated (25
    /// gives 7), and a damage bonus is 30% of stats.damage, truncated (17 gives 5). The range bonus
    /// adds 0.15 before the /10 in GetAttackRange. The aura is not started while the shield shows
    /// because both share playerItemActive's track 0.
    /// </summary>
    public void Buff(Item.ItemType type)
    {
        switch (type)
        {
            case Item.ItemType.BuffCrit:
                gs.buffCrit.rwType = type;
                _critBonus = (int)(GetCrit() * (0.3f));
                if (!ShieldActivated) playerItemActive.state.SetAnimation(0, "Buffdamage", true);
                break;
            case Item.ItemType.BuffDamage:
                gs.buffDamage.rwType = type;
                _bonusDamage = (int)(stats.damage * 0.3f);
                if (!ShieldActivated) playerItemActive.state.SetAnimation(0, "Buffdamage", true);
                break;
            case Item.ItemType.BuffEnergy:
                gs.buffHealth.rwType = type;
                gs.BonusEnergy = stats.energy * 0.3f;
                if (!ShieldActivated) playerItemActive.state.SetAnimation(0, "Buffenergy", true);
                break;
            case Item.ItemType.BuffRange:
                gs.buffRange.rwType = type;
                _rangeBonus = 0.15f;
                if (!ShieldActivated) playerItemActive.state.SetAnimation(0, "Buffrange", true);
                break;
            case Item.ItemType.BuffShield:
                ActivateShield();
                break;
        }
    }

    /// <summary>
    /// Converts stat units to world units: attackRange 20 gives 20/10 + 0.5 = 2.5.
    /// </summary>
    public float GetAttackRange()
    {
        return (stats.attackRange + _rangeBonus) / 10f + 0.5f;
    }

    /// <summary>
    /// For attackRange 20 this gives (20 + 5)/10 = 2.5.
    /// </summary>
    public float GetJumpRange()
    {
        return (stats.attackRange + _rangeBonus + 5) / 10;
    }

    /// <summary>
    /// Reads only the equipped items, not baseStat or stats.critical.
    /// </summary>
    public float GetCrit()
    {
        return _currentWeapon.parameter.CritChance_WeaponsPercent + _currentHat.parameter.CritChance_HatPercent;
    }

    public float GetEnergy()
    {
        return _currentWeapon.parameter.Energy + _currentHat.parameter.Energy;
    }

    /// <summary>
    /// Critical hits double the damage, and the damage text is sized and coloured to match. A roll
    /// from 0 to 99 that is below the chance counts as a crit, so a chance of 0 never crits.
    /// </summary>
    public float GetDamage()
    {
        var critChance = GetCrit() + _critBonus;
        _isCritical = UnityEngine.Random.Range(0, 100) < critChance;

        var weaponDamage = stats.damage;

        weaponDamage += _bonusDamage;

        if (!_isCritical)
        {
            damageSize = 6;
            damageColor = Color.white;
            return weaponDamage;
        }

        damageSize = 3;
        damageColor = Color.red;

        return weaponDamage * 2;
    }

    /// <summary>
    /// With no argument, it locks both sides.
    /// </summary>
    public void MoveChange(bool canMove = false)
    {
        _canmoveLeft = _canmoveRight = canMove;
    }

    int GetMovePress()
    {
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > RealPosition.position.x)
        {
            Side = 1;
        }
        else
            Side = -1;
        return Side;
    }

    /// <summary>
    /// Clears only the bonus matching the type, but fades the aura track for every type.
    /// </summary>
    public void EndBuff(Item.ItemType type)
    {
        switch (type)
        {
            case Item.ItemType.BuffRange:
                _rangeBonus = 0;
                break;
            case Item.ItemType.BuffDamage:
                _bonusDamage = 0;
                break;
            case Item.ItemType.BuffCrit:
                _critBonus = 0;
                break;
            case Item.ItemType.BuffEnergy:
                break;
            case Item.ItemType.BuffShield:
                break;
        }
        playerItemActive.state.SetEmptyAnimation(0, 1f);
    }

    public bool CanGetHit()
    {
        return _canGetHit;
    }
    /// <summary>
    /// Keeps only active, MarkedForKill, non-dying enemies on the slash side of RealPosition. An
    /// enemy at exactly the player's x counts as right-side. The Contains check stops duplicates
    /// when the pool lists an enemy twice.
    /// </summary>
    List<StickManEnemy> GetNearestEnemies(int side)
    {
        var nearest = new List<StickManEnemy>();

        for (var i = 0; i < gs.EnemyPoolSystem.pools.Count; i++)
        {
            var enemy = gs.EnemyPoolSystem.pools[i];

            if (!enemy.gameObject.activeInHierarchy) continue;

            if (!enemy.MarkedForKill) continue;

            if (RealPosition.position.x > enemy.transform.position.x)
            {
                if (enemy.Side == -1 && side == -1 && enemy.state != StickManEnemy.State.Die)
                {
                    if (!nearest.Contains(enemy))
                        nearest.Add(enemy);
                    continue;
                }
            }
            else
            {
                if (enemy.Side == 1 && side == 1 && enemy.state != StickManEnemy.State.Die)
                {
                    if (!nearest.Contains(enemy))
                        nearest.Add(enemy);
                    continue;
                }
            }
            continue;
        }
        return nearest;
    }

    /// <summary>
    /// Unlike target selection, this ignores MarkedForKill and side: any live enemy within 0.8 is
    /// moved.
    /// </summary>
    List<StickManEnemy> GetEnemiesJumpBack(int side)
    {
        var pushedBack = new List<StickManEnemy>();

        for (var i = 0; i < gs.EnemyPoolSystem.pools.Count; i++)
        {
            var enemy = gs.EnemyPoolSystem.pools[i];

            if (!enemy.gameObject.activeInHierarchy || enemy.state == StickManEnemy.State.Die) continue;

            if (Mathf.Abs(RealPosition.position.x - enemy.transform.position.x) < 0.8f)
            {
                enemy.EnemyDodge(side, 2, 0.125f, true);
                pushedBack.Add(enemy);
            }
        }
        return pushedBack;
    }

    public void ActivateSpecialSkill()
    {
        AudioManager.instance.SpecialSkillSoundPlay();
        StartCoroutine(ActivateSkill());
    }

    /// <summary>
    /// Targets spawned enemies within 9 units of transform.position. With none, only the power
    /// button is disabled. Otherwise there are three damage waves 0.15s apart, each rolling damage
    /// separately per enemy, and four attack animations. Then every spawned enemy dodges along its
    /// own Side before the game continues.
    /// </summary>
    IEnumerator ActivateSkill()
    {
        var enemies = gs.SpawnSystem.Enemies.Where(e =>
            Mathf.Abs(e.transform.position.x - transform.position.x) < 9).ToList();

        if (enemies.Count == 0)
            powerManager.PowerImage.GetComponent<Button>().interactable = false;

        if (enemies.Count > 0)
        {
            powerManager.ResetPower();
            playerPower.state.SetAnimation(0, "chem", true);
            gs.SystemPause();
            enemies.ForEach(e => { e.TakeDamage(GetDamage(), ForceEnemy, true); });
            AttackAnimationPlay();

            yield return new WaitForSeconds(0.15f);

            AttackAnimationPlay();
            enemies.ForEach(e => { e.TakeDamage(GetDamage(), ForceEnemy, true); });
            yield return new WaitForSeconds(0.15f);

            AttackAnimationPlay();
            enemies.ForEach(e => { e.TakeDamage(GetDamage(), ForceEnemy, true); });

            yield return new WaitForSeconds(0.15f);

            AttackAnimationPlay();

            playerPower.state.SetEmptyAnimation(0, 1f);

            gs.SpawnSystem.Enemies.ForEach(e => { e.EnemyDodge(e.Side, 3, 0.15f, false); });
            gs.SystemContinue();
        }
      
    }

    IEnumerator WaitToChangeIdle()
    {
        yield return new WaitForSeconds(0.75f);
        spine.timeScale = 1;
        OnIdle();
        spine.state.SetAnimation(0, GetIdleString(), true);
    }

    void ResetSpineTimeScale()
    {
        spine.timeScale = 1;
    }

    /// <summary>
    /// In endless mode, the run's diamonds, kills and time are saved before the fail screen shows.
    /// </summary>
    public void PlayerDead()
    {
        if (gs.IsEndless)
        {
            GameStats.SetEndlessDiamond();
            GameStats.SetKilled();
            GameStats.endless_timer += gs.SpawnSystem.GameTime();
            GameStats.SetTimer();
            uiController.SaveUserValue();
        }
        uiController.ShowFail();
    }

    /// <summary>
    /// Adds energySteal percent of energy: energy 100 with steal 15 passes 15 to the slider.
    /// </summary>
    public void Recovering()
    {
        uiController.SliderComponent.OnValueChange(stats.energy * (stats.energySteal / 100));
    }

    public void OnRecovering()
    {
        spine.state.SetAnimation(0, "meditation", false);
    }

    /// <summary>
    /// Only the first move into Dead plays the fatality; repeated Dead calls just assign again.
    /// </summary>
    public void ChangeStatus(Status newStatus)
    {
        if (newStatus == Status.Dead && status != Status.Dead)
        {
            AudioManager.instance.EndFatalitySound();
            StopCoroutine(WaitToChangeIdle());
            ChangeAnimation("FatalityGotHit");
        }
        status = newStatus;
    }

    /// <summary>
    /// Loops the aura for one length of "chem", then fades it through OnResetPower.
    /// </summary>
    public void OnFullPowerActivate()
    {
        playerPower.state.SetAnimation(0, "chem", true);
        powerManager.ResetPower();

        var time = playerPower.skeleton.Data.FindAnimation("chem").Duration;
        Invoke(nameof(OnResetPower), time);
    }

    public void OnResetPower()
    {
        playerPower.state.SetEmptyAnimation(0, 1f);
    }

    public void ChangeAnimation(string animationName, bool isLoop = false)
    {
        spine.state.SetAnimation(0, animationName, isLoop);
    }

    void PlayerAuto() { }

    /// <summary>
    /// Builds the weapon category, then "Attack", then the index; it must match an animation in the
    /// skeleton.
    /// </summary>
    private string GetAttackString(int comboIndex = 0)
    {
        if (_currentWeapon!=null) 
            return _currentWeapon.idCategoty + "Attack" + comboIndex;
        return "FistAttack0";
    }

    private string GetIdleString()
    {
        if (_currentWeapon!=null) 
            return _currentWeapon.idCategoty + "Idle";
        return "FistIdle";
    }

    bool pauseSpine = false;
    private float _storeReturnSpeed;

    /// <summary>
    /// Serialized return time, cached in Initialize as the refill value.
    /// </summary>
    [SerializeField]
    private float _returnSpeed = 0.5f;

    private bool _returnTimeScale;

    void OnIdle()
    {
        ChangeStatus(Status.Idle);
        spine.state.SetAnimation(0, GetIdleString(), true);
    }

    /// <summary>
    /// Only objects tagged "Item" count. Diamonds add their BuffValue, truncated, to the endless or
    /// level total, souls play the soul animation, and every item is deactivated afterwards.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        
        if (other.gameObject.tag == "Item")
        {
            var item = other.GetComponent<Item>();

            item.OnItemActivated();

            if (item.Type == Item.ItemType.Diamond)
            {
                if (gs.IsEndless)
                    GameStats.endless_diamondGot += (int)item.BuffValue;
                else GameStats.level_diamondGot += (int)item.BuffValue;
            }
            if (item.Type == Item.ItemType.Soul)
            {
                EatSoul();
            }
            item.DeactivateItem();
        }
    }

    /// <summary>
    /// A Pause event in a non-fist animation freezes the swing and reopens input and hits, the same
    /// unlock that fist attacks get on completion.
    /// </summary>
    private void OnSpineEvent(TrackEntry entry, Spine.Event e)
    {
        if (e.Data.Name == "Pause" && !entry.Animation.Name.Contains("Fist"))
        {
            spine.timeScale = 0;
            pauseSpine = true;
            _canmoveLeft = true;
            _canmoveRight = true;
            _canGetHit = true;
        }
    }
}
