/*
 * Runs a match: a per-frame clock, two enemy spawning coroutines, kill counting and the win flow.
 * WaveSpawn plays the current story level's fixed list of NpcAttributes from levels, while
 * EndlessSpawn generates random batches until the game state turns to OnGameOver; both take
 * enemies from gs.EnemyPoolSystem and record them in Enemies. Each kill reported through
 * OnOneEnemyKilled feeds IsEndLevel, which in story mode either schedules the level's boss or,
 * after a delay, WinTheGame. WinTheGame advances and saves the level index before scoring, so the
 * star and diamond lookups read the level just finished through _currentLevel - 2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;


public class SpawnSystem : MonoBehaviour
{
    /// <summary>
    /// Gates both spawn loops: while false they idle one frame at a time without spawning, and they
    /// resume as soon as it is set again.
    /// </summary>
    public bool CanSpawn;
    /// <summary>
    /// One-based index into levels; SpawnWaves reloads it from the CURRENT_LEVEL preference,
    /// clamped to 1..levels.Count, and WinTheGame raises and saves it.
    /// </summary>
    [SerializeField] private int _currentLevel = 1;

    public List<LevelData> levels = new List<LevelData>();
    public List<Transform> spawnPositions = new List<Transform>();
    public LinkedList<Item> lstItems = new LinkedList<Item>();
    public float WaitTime { get; set; }
    public float waveWait = 999999;

    private GameSystem gs;
    private UIController uiController;
    /// <summary>
    /// Kills since the last ResetKilled; story mode compares it with the level's listEnemy count to
    /// decide when the level ends.
    /// </summary>
    [SerializeField] private int _killedCount;
    [SerializeField] private float startWait;
    /// <summary>
    /// Seconds accumulated by Update while the state is OnStarted; WinTheGame compares it with the
    /// level's TimerLevel to decide whether a star is lost.
    /// </summary>
    [SerializeField] private float gameTimeCount;
    public bool GameEnd = false;

    Coroutine waves;
    public List<StickManEnemy> Enemies = new List<StickManEnemy>();
    /// <summary>
    /// Endless mode only: enemies spawned since the run began, driving the modulo rules that flip
    /// the side, set attack range 3 on every fifth enemy and arm every seventh.
    /// </summary>
    [SerializeField] private int Count;
    public int DiamondBonus { get; set; }
    /// <summary>
    /// Set to 3 at the start of each run and lowered by one in WinTheGame when the level took
    /// longer than its TimerLevel.
    /// </summary>
    public int LevelStar { get; set; }
    private bool levelUp = false; //Control level up each 0:10
    public float GameSpeed = 0.2f;
    /// <summary>
    /// Delay in seconds between endless batches; Update shrinks it over time and the loop reads it
    /// after each batch.
    /// </summary>
    public float EndlessSpawnTime = 2f;
    private int endlessType;

    //Stick mans attributes
    private int randSide = 1;

    //Stages attributes
    [SerializeField] private int endlessLevel = 1;

    /// <summary>
    /// Movement speed given to every endless enemy.
    /// </summary>
    private float endlessSpeed = 3;
    /// <summary>
    /// Warning object shown for the three seconds before a boss appears.
    /// </summary>
    [SerializeField] private GameObject alert;

    private void Start()
    {
        // Caches the GameSystem and UIController singletons, so both must exist before this Start
        // runs.
        gs = GameSystem.gs;
        uiController = UIController.instance;
        gs.ChangeState(GameSystem.GameState.OnStarted);
        // The UI call is deferred by one second of scaled time, and gs.IsEndless is read only at
        // that point.
        StartCoroutine(DelayStart());
    }

    IEnumerator DelayStart()
    {
        yield return new WaitForSeconds(1);
        if (!gs.IsEndless)
        {
            uiController.UIOnGameStarted();
        }
        else
        {
            uiController.UIOnEndlessGameStarted();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (gs.State == GameSystem.GameState.OnStarted)
        {
            gameTimeCount += Time.deltaTime;
            gs.UISystem.UpdateTimeText(gameTimeCount);

            // Truncation keeps levelUp true for a whole second: every frame from 10.0 to just
            // under 11.0 sets it, as do frames in the first second, since 0 % 10 is 0.
            int intValueOfTime = (int)gameTimeCount;

            if (intValueOfTime % 10 == 0 && gameTimeCount > 0)
            {
                levelUp = true;
            }
            else
            {
                levelUp = false;
            }

            if (gs.IsEndless)
            {
                // The spawn delay falls by GameSpeed per second and, once at or below 0.3, jumps
                // back to 1. With the defaults 2 and 0.2 it takes 8.5 s to reach 0.3, then repeats
                // a 3.5 s cycle from 1 down to 0.3.
                if (EndlessSpawnTime > .3)
                {
                    EndlessSpawnTime -= GameSpeed * Time.deltaTime;
                }
                else
                {
                    EndlessSpawnTime = 1;
                }
            }
        }
    }

    public void WaveSpawn()
    {
        StartCoroutine(SpawnWaves());
    }

    public void EndlessSpawn()
    {
        StartCoroutine(EndLessSpawnWaves());
    }

    public float GameTime()
    {
        return gameTimeCount;
    }

    /// <summary>
    /// Endless loop: resets the run's counters, waits startWait, then spawns batches of one to
    /// three generated enemies until the state becomes OnGameOver.
    /// </summary>
    IEnumerator EndLessSpawnWaves()
    {
        gs.UISystem.SetUserValue(UtilsGame.GetSouls(), UtilsGame.GetDiamondUser());
        Time.timeScale = 1;

        ResetKilled();
        LevelStar = 3;
        Count = 0;

        gs.ChangeState(GameSystem.GameState.OnStarted);
        gs.player.MoveChange(true);
        uiController.ResetMenu();
        uiController.UpdateKilledText(_killedCount, 0);

        yield return new WaitForSeconds(startWait);

        uiController.SliderComponent.InProgress(true);
        gs.UISystem.SliderComponent.OnInit();

        
        // Indexes levels with _currentLevel even in endless mode, so levels must hold that entry
        // or this throws.
        int totalEnemy = levels[_currentLevel - 1].listEnemy.Count;

        // endlessLevel restarts at 1 for each run.
        endlessLevel = 1;
        uiController.UpdateLevelText(endlessLevel);

        int enemiesToSpawn = 1;
        while (gs.State != GameSystem.GameState.OnGameOver)
        {
            if (CanSpawn)
            {
                // Once Enemies holds seven entries, the else branch clears it without yielding, so
                // the next pass of the loop spawns a batch in the same frame.
                if (Enemies.Count < 7)
                {
                    // Checked once per batch while Count grows per enemy, so the side flips only
                    // on batches that begin at a multiple of 3; with batches of 2, 1 and 3, the
                    // batches starting at Count 0 and 3 flip and the one at Count 2 does not.
                    if (Count % 3 == 0)
                    {
                        randSide = -randSide;
                    }

                    // The first batch already raises the level to 2, and each 20 kills raise it
                    // by one more.
                    if (_killedCount / 20 + 2 > endlessLevel)
                    {
                        endlessLevel++;
                        uiController.UpdateLevelText(endlessLevel);
                    }

                    // Random.Range with int bounds excludes the upper bound, giving 1, 2 or 3
                    // enemies.
                    enemiesToSpawn = Random.Range(1, 4);
                    for (int i = 0; i < enemiesToSpawn; i++)
                    {
                        // Enemies in one batch stand 2 units apart on the same side, at x = 17, 19
                        // and 21 times randSide and at the player's height.
                        int gap = 17 + (i * 2);
                        Vector3 spawnPosition = new Vector3(gap * randSide,
                            gs.player.transform.position.y, 0);

                        StickManEnemy enemy = gs.EnemyPoolSystem.SpawnEnemy(spawnPosition);

                        enemy.name = "StickMan_" + Random.Range(0, 10000000);
                        enemy.transform.position = spawnPosition;
                        enemy.gameObject.SetActive(true);

                        NpcAttributes npcAttributes = new NpcAttributes();
                        npcAttributes.gap = gap;
                        npcAttributes.side = randSide;

                        npcAttributes.speed = endlessSpeed;
                        npcAttributes.hatColor = Color.white;
                        npcAttributes.weapon2hColor = Color.white;
                        npcAttributes.weapon1Color = Color.white;
                        npcAttributes.weapon2Color = Color.white;

                        npcAttributes.weapon1Color = Color.white;
                        npcAttributes.weapon2Color = Color.white;
                        // Every fifth enemy by Count gets attack range 3; the others keep whatever
                        // value a new NpcAttributes holds.
                        if (Count % 5 == 0)
                        {
                            npcAttributes.EnemyAttackRange = 3;
                        }

                        // Hits follow the Fibonacci number of the level: level 2 gives 1, level 5
                        // gives 5, level 10 gives 55.
                        npcAttributes.killHits =  FibonaciHp(endlessLevel);

                        npcAttributes.bodyColor = Color.white;
                        endlessType = 0;

                        if (Count % 7 == 0)
                        {
                            // endlessType marks the armed variant; every other enemy is reset to 0 above.
                            endlessType = 1;
                            // Picks one of five weapon families, then one of five variants; the
                            // family also sets bodyColor (fists keep white), and daggers set
                            // killHits to 0.
                            int weaponFamily = Random.Range(0, 5);
                            switch (weaponFamily)
                            {
                                case 0:
                                    int prefabWeaponSelected = Random.Range(0, 5);
                                    switch (prefabWeaponSelected)
                                    {
                                        case 0:
                                            npcAttributes.weaponType = WeaponType.fist1;
                                            break;
                                        case 1:
                                            npcAttributes.weaponType = WeaponType.fist2;
                                            break;
                                        case 2:
                                            npcAttributes.weaponType = WeaponType.fist3;
                                            break;
                                        case 3:
                                            npcAttributes.weaponType = WeaponType.fist4;
                                            break;
                                        case 4:
                                            npcAttributes.weaponType = WeaponType.fist5;
                                            break;
                                    }

                                    break;
                                case 1:
                                    int dagger = Random.Range(0, 5);
                                    npcAttributes.bodyColor = Color.gray;
                                    npcAttributes.killHits = 0; //Hits for daggers
                                    switch (dagger)
                                    {
                                        case 0:
                                            npcAttributes.weaponType = WeaponType.dagger2;
                                            break;
                                        case 1:
                                            npcAttributes.weaponType = WeaponType.dagger3;
                                            break;
                                        case 2:
                                            npcAttributes.weaponType = WeaponType.dagger4;
                                            break;
                                        case 3:
                                            npcAttributes.weaponType = WeaponType.dagger5;
                                            break;
                                        case 4:
                                            npcAttributes.weaponType = WeaponType.dagger6;
                                            break;
                                    }

                                    break;
                                case 2:
                                    int axe = Random.Range(0, 5);
                                    npcAttributes.bodyColor = Color.magenta;
                                    npcAttributes.killHits = npcAttributes.killHits;
                                    switch (axe)
                                    {
                                        case 0:
                                            npcAttributes.weaponType = WeaponType.axe1;
                                            break;
                                        case 1:
                                            npcAttributes.weaponType = WeaponType.axe2;
                                            break;
                                        case 2:
                                            npcAttributes.weaponType = WeaponType.axe3;
                                            break;
                                        case 3:
                                            npcAttributes.weaponType = WeaponType.axe4;
                                            break;
                                        case 4:
                                            npcAttributes.weaponType = WeaponType.axe5;
                                            break;
                                    }

                                    break;
                                case 3:
                                    int sword1h2h = Random.Range(0, 5); //Swords: 1h two h and 2h
                                    npcAttributes.bodyColor = Color.cyan;
                                    switch (sword1h2h)
                                    {
                                        case 0:
                                            npcAttributes.weaponType = WeaponType.sword1h2;
                                            break;
                                        case 1:
                                            npcAttributes.weaponType = WeaponType.sword1h3;
                                            break;
                                        case 2:
                                            npcAttributes.weaponType = WeaponType.sword2h4;
                                            break;
                                        case 3:
                                            npcAttributes.weaponType = WeaponType.sword2h6;
                                            break;
                                        case 4:
                                            npcAttributes.weaponType = WeaponType.sword2h7;
                                            break;
                                    }

                                    break;
                                case 4:
                                    int spear = Random.Range(0, 5);
                                    npcAttributes.bodyColor = Color.red;
                                    switch (spear)
                                    {
                                        case 0:
                                            npcAttributes.weaponType = WeaponType.spear0;
                                            break;
                                        case 1:
                                            npcAttributes.weaponType = WeaponType.spear1;
                                            break;
                                        case 2:
                                            npcAttributes.weaponType = WeaponType.spear2;
                                            break;
                                        case 3:
                                            npcAttributes.weaponType = WeaponType.spear3;
                                            break;
                                        case 4:
                                            npcAttributes.weaponType = WeaponType.spear4;
                                            break;
                                    }

                                    break;
                            }
                        }

                        // All part colours are copied from bodyColor, so the white values set
                        // earlier matter only through bodyColor.
                        npcAttributes.hatColor = npcAttributes.bodyColor;
                        npcAttributes.weapon2hColor = npcAttributes.bodyColor;
                        npcAttributes.weapon1Color = npcAttributes.bodyColor;
                        npcAttributes.weapon2Color = npcAttributes.bodyColor;
                        npcAttributes.weapon1Color = npcAttributes.bodyColor;
                        npcAttributes.weapon2Color = npcAttributes.bodyColor;
                        npcAttributes.type = endlessType;
                        // The visual weapon and hat are set to fist0 and hat0 for every endless
                        // enemy; any weaponType chosen above reaches the enemy only through
                        // OnActivated.
                        enemy.SetWeapon("fist0");
                        enemy.SetHat("hat0");
                        enemy.OnActivated(npcAttributes);
                        AddEnemy(enemy);
                        Count++;
                        gs.UISystem.ArrowCheck();
                    }


                    // The batch delay is read after the batch, so the first batch arrives right
                    // after startWait.
                    yield return new WaitForSeconds(EndlessSpawnTime);
                }
                else
                {
                    Enemies.Clear();
                }
            }
            else
            {
                // yield return 0 waits one frame, so the loop polls CanSpawn every frame.
                yield return 0;
            }
        }
    }
    /// <summary>
    /// Binet's formula, (phi^n - psi^n) / sqrt 5, rounded to the nearest int; levels 1 to 5 give 1,
    /// 1, 2, 3, 5. Above level 46 the result exceeds int range and Convert.ToInt32 throws
    /// OverflowException.
    /// </summary>
    int FibonaciHp(int level)
    {
        float goldenRatio = (1f + Mathf.Sqrt(5f)) / 2f;
        float otherRatio = (1f - Mathf.Sqrt(5f)) / 2f;
        return Convert.ToInt32(1f / Mathf.Sqrt(5f) * (Mathf.Pow(goldenRatio, level) - Mathf.Pow(otherRatio, level)));
    }
    /// <summary>
    /// Reads levels[_currentLevel - 2], the level just completed, because WinTheGame has already
    /// advanced _currentLevel; with _currentLevel at 1 this indexes -1 and throws. The star factor
    /// is 2^LevelStar - 1: three stars give 1 + 2 + 4 = 7, two give 3 and one gives 1, so at 10
    /// diamonds per star three stars pay 70.
    /// </summary>
    public int GetDiamondBonusByStar()
    {
        int diamondBonus = levels[_currentLevel - 2].NumberDiamondForStar;
        int star = 0;
        for (int j = 0; j < LevelStar; j++)
        {
            star += (int)Mathf.Pow(2, j);
        }

        return diamondBonus * star;
    }

    /// <summary>
    /// Story-mode loop: spawns the current level's listEnemy entries in order and stops once
    /// Enemies holds as many entries as that list.
    /// </summary>
    IEnumerator SpawnWaves()
    {
        gs.UISystem.SetUserValue(UtilsGame.GetSouls(), UtilsGame.GetDiamondUser());
        Time.timeScale = 1;
        ResetKilled();
        // Clamping keeps the saved index valid, since WinTheGame can save one past the last level.
        _currentLevel = Mathf.Clamp(PlayerPrefs.GetInt("CURRENT_LEVEL", 1), 1, levels.Count);
        LevelStar = 3;
        GameEnd = false;

        gs.ChangeState(GameSystem.GameState.OnStarted);
        gs.player.MoveChange(true);
        uiController.ResetMenu();
        uiController.UpdateLevelText(_currentLevel);
        uiController.UpdateKilledText(_killedCount, levels[_currentLevel - 1].listEnemy.Count);

        yield return new WaitForSeconds(startWait);

        uiController.SliderComponent.InProgress(true);
        gs.UISystem.SliderComponent.OnInit();
        int totalEnemy = levels[_currentLevel - 1].listEnemy.Count;
        // With no kills yet, this acts only when the level's list is empty, which sends the level
        // straight to its boss or to the win.
        IsEndLevel();

        int i = 0;
        // This coroutine does not clear Enemies, so entries already in it count toward totalEnemy.
        while (Enemies.Count < totalEnemy)
        {
            if (CanSpawn)
            {
                if (i < totalEnemy)
                {
                    _currentLevel = Mathf.Clamp(_currentLevel, 1, levels.Count);

                    NpcAttributes npcAttributes = levels[_currentLevel - 1].listEnemy[i];

                    Vector3 spawnPosition = new Vector3(npcAttributes.gap * npcAttributes.side,
                        gs.player.transform.position.y, 0);

                    StickManEnemy enemy = gs.EnemyPoolSystem.SpawnEnemy(spawnPosition);

                    enemy.name = "StickMan_" + Random.Range(0, 10000000);
                    // Only x is reapplied here, keeping the y that the pool set from the spawn
                    // position.
                    enemy.transform.position = new Vector2(npcAttributes.gap * npcAttributes.side,
                        enemy.transform.position.y);
                    enemy.gameObject.SetActive(true);
                   
                    // Weapon and hat are looked up by their enum member names.
                    enemy.SetWeapon(npcAttributes.weaponType.ToString());
                    enemy.SetHat(npcAttributes.hatType.ToString());
                    enemy.OnActivated(npcAttributes);

                    AddEnemy(enemy);

                    i++;
                    // After i++, i is the index of the next entry, and the wait is read from entry
                    // i + 1: with five entries, spawning entry 0 loads entry 2's timeAppear, and
                    // from entry 3 on WaitTime keeps its last value. When gs.GameStarted is false,
                    // WaitTime is left unchanged.
                    if (gs.GameStarted)
                    {
                        if (i < levels[_currentLevel - 1].listEnemy.Count - 1)
                        {
                            WaitTime = levels[_currentLevel - 1].listEnemy[i + 1].timeAppear;
                        }

                        gs.UISystem.ArrowCheck();
                    }
                }

                // The wait follows each spawn, so the first entry appears right after startWait.
                yield return new WaitForSeconds(WaitTime);
            }
            else
            {
                yield return 0;
            }
        }
    }

    /// <summary>
    /// Spawns the level's Boss from the pool at 1.5 times its current scale and announces its name;
    /// the boss is not added to Enemies and gets no generated name.
    /// </summary>
    void BossSpawn()
    {
        NpcAttributes npcAttributes = levels[_currentLevel - 1].Boss;

        Vector3 spawnPosition = new Vector3(npcAttributes.gap * npcAttributes.side,
            gs.player.transform.position.y, 0);

        StickManEnemy boss = gs.EnemyPoolSystem.SpawnEnemy(spawnPosition);
        boss.transform.localScale *= 1.5f;
        boss.gameObject.SetActive(true);

        boss.SetWeapon(npcAttributes.weaponType.ToString());
        boss.SetHat(npcAttributes.hatType.ToString());
        boss.OnActivated(npcAttributes);
        gs.UISystem.BossAppear(npcAttributes.EnemyName);
    }

    /// <summary>
    /// Story mode only, and it acts only when the kill count equals the listEnemy size. If the
    /// level's Boss has type 2, it shows the alert, spawns the boss three seconds later and returns
    /// false; otherwise it sets GameEnd, halves timeScale, starts the win and returns true. In
    /// endless mode it always returns false.
    /// </summary>
    public bool IsEndLevel()
    {
        if (!gs.IsEndless)
        {
            bool hasBoss = levels[_currentLevel - 1].Boss.type == 2;
            int totalEnemy = levels[_currentLevel - 1].listEnemy.Count;
            if (_killedCount == totalEnemy)
            {
                if (hasBoss)
                {
                    alert.SetActive(true);
                    StartCoroutine(DelaySpawnBoss());
                    return false;
                }
                else
                {
                    GameEnd = true;
                    // DelayWinner waits in scaled time, so at timeScale 0.5 its three seconds take
                    // six real seconds.
                    Time.timeScale = .5f;
                    StartCoroutine(DelayWinner());
                    return true;
                }
            }
        }


        return false;
    }

    IEnumerator DelaySpawnBoss()
    {
        yield return new WaitForSeconds(3);
        alert.SetActive(false);
        BossSpawn();
    }

    /// <summary>
    /// The increment must come before the TimerLevel check and UpdateStats, which both read the
    /// finished level at _currentLevel - 2; the saved value can reach levels.Count + 1, which
    /// SpawnWaves clamps.
    /// </summary>
    public void WinTheGame()
    {
        gs.player.MoveChange(false);

        _currentLevel++;
        PlayerPrefs.SetInt("CURRENT_LEVEL", _currentLevel);
        PlayerPrefs.Save();
        gs.ChangeState(GameSystem.GameState.OnWinner);
        // Finishing after TimerLevel seconds costs one star; for example, 95 s against a 90 s
        // timer leaves 2 of 3.
        if (gameTimeCount > levels[_currentLevel - 2].TimerLevel)
        {
            LevelStar--;
        }

        UpdateStats();
        uiController.ShowWin();
        gs.combo.HideCombo();
        ItemPoolManager.instance.ReturnAllPool();
    }

    /// <summary>
    /// Must run after the LevelStar adjustment in WinTheGame, since it adds LevelStar to starGot
    /// and prices the diamond bonus from it.
    /// </summary>
    public void UpdateStats()
    {
        GameStats.starGot += LevelStar;
        GameStats.DiamondBonus = GetDiamondBonusByStar();
        GameStats.level_diamondGot = GameStats.DiamondCollected + GameStats.DiamondBonus;
        GameStats.SetStar();
        GameStats.SetDiamondLevel();
        GameStats.SetKilled();
    }

    IEnumerator DelayWinner()
    {
        yield return new WaitForSeconds(3);
        WinTheGame();
    }

    public void NextLevel()
    {
        uiController.ShowGamePlayWithFadePanel();
    }

    void AddEnemy(StickManEnemy enemy)
    {
        Enemies.Add(enemy);
    }

    /// <summary>
    /// In endless mode the kill also counts toward GameStats.killed, the UI still receives the
    /// listEnemy count of the current level entry, and IsEndLevel returns without effect.
    /// </summary>
    public void OnOneEnemyKilled()
    {
        _killedCount++;
        if (gs.IsEndless)
        {
            GameStats.killed++;
        }

        uiController.UpdateKilledText(_killedCount, levels[_currentLevel - 1].listEnemy.Count);

        IsEndLevel();
    }

    public void ResetKilled()
    {
        _killedCount = 0;
    }
}
