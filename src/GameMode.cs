/*
 * Holds the game's mode, its saved stats and the running session. GameMode survives scene loads to
 * carry the endless-or-level choice from the home screen. GameStats is static storage: Initialize
 * loads it from PlayerPrefs, and its Set methods write single keys back. GameSystem, stored as gs
 * in Awake, picks up the other singletons in Start and drains energy each frame while the game is
 * started. It switches between pause, continue and other states through ChangeState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//control gameplay
public class GameMode : MonoBehaviour
{
    #region Singleton Pattern
    public static GameMode Instance { get; set; }
    public bool IsEndless = false;
    public bool GamePlayFromHome = false;

    /// <summary>
    /// Instance always ends up as the latest GameMode to wake, and that object persists across
    /// scene loads, so the chosen mode reaches the gameplay scene; an earlier one is destroyed.
    /// </summary>
    void Awake()
    {
        if (Instance != null && Instance != this) Destroy(Instance.gameObject);
        Instance = this;
        if (Instance != null)
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }

    #endregion

    /// <summary>
    /// GamePlayFromHome is set only here, so it stays false until a mode has been picked.
    /// AudioManager.instance must already exist.
    /// </summary>
    public void SetMode(bool isEndless)
    {
        IsEndless = isEndless;
        GamePlayFromHome = true;
        AudioManager.instance.StartGongSound();
    }
}

/// <summary>
/// All values are static and shared across scenes. The properties are plain wrappers, and nothing
/// persists until a Set method runs.
/// </summary>
public class GameStats
{
    private static int m_levelPass = 0;
    private static int m_starGot = 0;
    private static int m_level_diamondGot = 0;
    private static int m_diamondCollected = 0;
    private static int m_diamondBonus = 0;
    private static float m_endless_timer = 0;
    private static int m_killed = 0;
    private static int m_endless_diamondGot = 0;
    private static int m_soul_Collected = 0;

    public static int levelPass
    {
        get
        {
            return m_levelPass;
        }
        set
        {
            m_levelPass = value;
        }
    }

    public static int starGot
    {
        get
        {
            return m_starGot;
        }
        set
        {
            m_starGot = value;
        }
    }

    public static int level_diamondGot
    {
        get
        {
            return m_level_diamondGot;
        }
        set
        {
            m_level_diamondGot = value;
        }
    }

    public static int endless_diamondGot
    {
        get
        {
            return m_endless_diamondGot;
        }
        set
        {
            m_endless_diamondGot = value;
        }
    }

    public static float endless_timer
    {
        get
        {
            return m_endless_timer;
        }
        set
        {
            m_endless_timer = value;
        }
    }

    public static int killed
    {
        get
        {
            return m_killed;
        }
        set
        {
            m_killed = value;
        }
    }

    public static int DiamondCollected
    {
        get
        {
            return m_diamondCollected;
        }
        set
        {
            m_diamondCollected = value;
        }
    }

    public static int DiamondBonus
    {
        get
        {
            return m_diamondBonus;
        }
        set
        {
            m_diamondBonus = value;
        }
    }

    public static int Soul_Collected
    {
        get
        {
            return m_soul_Collected;
        }
        set
        {
            m_soul_Collected = value;
        }
    }


    /// <summary>
    /// Call this at session start. Soul and diamond counters return to 0, and saved values load
    /// with defaults; for example, levelPass is 1 when CURRENT_LEVEL was never saved.
    /// </summary>
    public static void Initialize()
    {
        //Reset
        Soul_Collected = 0;
        DiamondCollected = 0;
        DiamondBonus = 0;

        //Read Data
        levelPass = PlayerPrefs.GetInt("CURRENT_LEVEL", 1);

        starGot = PlayerPrefs.GetInt("StarGot", 0);

        level_diamondGot = PlayerPrefs.GetInt("LevelDiamondGot", 0);

        endless_timer = PlayerPrefs.GetFloat("EndlessTimer", 0);

        killed = PlayerPrefs.GetInt("Killed", 0);

        endless_diamondGot = PlayerPrefs.GetInt("EndlessDiamondGot", 0);
    }


    /// <summary>
    /// Each Set method stores the current static value under its key and saves immediately, so
    /// assign the property first and then call the method.
    /// </summary>
    public static void SetStar()
    {
        PlayerPrefs.SetInt("StarGot", starGot);
        PlayerPrefs.Save();
    }


    public static void SetDiamondLevel()
    {
        PlayerPrefs.SetInt("LevelDiamondGot", level_diamondGot);
        PlayerPrefs.Save();
    }

    public static void SetTimer()
    {
        PlayerPrefs.SetFloat("EndlessTimer", endless_timer);
        PlayerPrefs.Save();
    }

    public static void SetKilled()
    {
        PlayerPrefs.SetInt("Killed", killed);
        PlayerPrefs.Save();
    }

    public static void SetEndlessDiamond()
    {
        PlayerPrefs.SetInt("EndlessDiamondGot", endless_diamondGot);
        PlayerPrefs.Save();
    }

}

//control secssion of give player
//save and connection other system in game play scene
public class GameSystem : MonoBehaviour
{

    /// <summary>
    /// The values are explicit, so their numbers stay fixed even if the members are reordered.
    /// </summary>
    public enum GameState
    {
        OnInit = 0,
        OnStarted = 1,
        OnPaused = 2,
        OnWinner = 3,
        OnGameOver = 4
    }

    public SpawnSystem SpawnSystem;
    public ComboCount combo;

    //BuffEffect
    public BuffItemControl buffDamage, buffCrit, buffHealth, buffRange;
    public GameObject buffShield;

    public GameState State;
    /// <summary>
    /// ChangeState fills this with the state in effect before the latest change, and SystemContinue
    /// returns to it.
    /// </summary>
    public GameState PreviousState;


    public PlayerController player;
    public List<Item> ListItems = new List<Item>();

    public CollectingEffectController DiamondCollector;
    public CollectingEffectController SoulCollector;

    public static GameSystem gs { get; set; }

    //pool
    public EnemyPool EnemyPoolSystem { get; set; }

    public ItemPoolManager ItemPoolSystem { get; set; }

    public UIController UISystem { get; set; }

    //camera and timer
    public Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake MainCamera;
    public float ShakeTime = 1.5f;
    /// <summary>
    /// These are per-second drain rates, added as negative amounts each frame.
    /// EndlessEnergyLostSpeed applies only to bonus energy in endless mode.
    /// </summary>
    public float EnergyLostSpeed = -15f;
    public float EndlessEnergyLostSpeed = -5f;

    //player
    public float BonusEnergy { get; set; }

    //gameplay flow
    public bool IsEndless = false;
    /// <summary>
    /// Mirrors State: ChangeState sets it true only for OnStarted, and Update drains energy only
    /// while it is true.
    /// </summary>
    public bool GameStarted = false;

    //Time scale
    public float TimeScale = 1.0f;
    void Awake()
    {
        gs = this;
    }

    // Use this for initialization
    void Start()
    {

        SingletonInitialize();

    }

    public void SystemCombo()
    {
        combo.ShowCombo();
    }

    /// <summary>
    /// INITIALIZE SINGLETON INSTANCE
    /// Note: * Some singleton need to Awake to Singleton first then can be use other function
    ///       * Awake always call first and them Start , Update, etc ...
    ///       * So Singleton GAMESYSTEM is compatible with Awake fucntion but not for other Singleton
    /// </summary>
    private void SingletonInitialize()
    {
        EnemyPoolSystem = EnemyPool.instance;
        ItemPoolSystem = ItemPoolManager.instance;
        UISystem = UIController.instance;
        // GameMode.Instance is carried over from the earlier scene by DontDestroyOnLoad; without
        // one, this line throws a NullReferenceException.
        IsEndless = GameMode.Instance.IsEndless;
        AudioManager.instance.MusicGame(false);
  
    }

    // Update is called once per frame
    void Update()
    {
        // Bonus energy acts as a buffer: while it is above 0, the main slider is untouched and the
        // bonus drains instead.
        if (GameStarted && !SpawnSystem.GameEnd)
        {
            if (BonusEnergy <= 0)
            {
                // At -15 per second and 60 frames per second, each frame moves the slider by
                // -0.25.
                UISystem.SliderComponent.OnValueChange(EnergyLostSpeed * Time.deltaTime);
                UISystem.UpdateEnergyText();
            }
            else
            {
                // For example, in endless mode 10 bonus energy lasts 2 seconds at -5 per second;
                // outside endless mode it lasts about 0.67 seconds at -15.
                if (IsEndless)
                {
                    BonusEnergy += EndlessEnergyLostSpeed * Time.deltaTime;
                }
                else
                {
                    BonusEnergy += EnergyLostSpeed * Time.deltaTime;
                }

                // Clamp to 0 so that the next frame switches back to draining the slider.
                if (BonusEnergy <= 0)
                {
                    BonusEnergy = 0;
                }

                UISystem.UpdateEnergyBonusText(BonusEnergy);
            }
        }
    }


    /*
    TIME 
    */
    public string ConvertedTime(float time)
    {
        // For example, 125.7 s gives 2 minutes and 5.7 seconds, shown as 02:05; fractions are
        // dropped, not rounded.
        float minutes = (int)(time / 60);
        float seconds = time - 60 * minutes;
        return ((int)minutes).ToString("00") + ":" + ((int)seconds).ToString("00");
    }


    /*
    CAMERA
    */
    public void ShakeCamera()
    {
        MainCamera.Shake();

        // The coroutine ends the shake after the camera's own Duration.
        StartCoroutine(StopShake());
    }

    private IEnumerator StopShake()
    {
        yield return new WaitForSeconds(MainCamera.Duration);
        MainCamera.StopShaking();

        StopCoroutine(StopShake());
    }



    /*
    GAME ACTION
    */

    //Pause game and all enemy
    public void SystemPause()
    {
        player.MoveChange(false);
        // Dead enemies are skipped so that only living ones pause, and spawning stops until
        // SystemContinue.
        SpawnSystem.Enemies.ForEach(e => { if (e.state != StickManEnemy.State.Die) e.Pause(); });
        SpawnSystem.CanSpawn = false;

        ChangeState(GameSystem.GameState.OnPaused);
    }

    //Continue game and all enemy
    public void SystemContinue()
    {
        player.MoveChange(true);
        SpawnSystem.Enemies.ForEach(e => { if (e.state != StickManEnemy.State.Die) e.UnPause(); });
        SpawnSystem.CanSpawn = true;


        // Returns to the state that ChangeState recorded when SystemPause ran.
        ChangeState(PreviousState);
    }

    //Restart game
    public void GameRestart()
    {
        // Resets the player and menus and shows gameplay behind a fade; the state itself is not
        // changed here.
        player.PlayerReset();
        UISystem.ResetMenu();
        UISystem.ShowGamePlayWithFadePanel();
    }




    /*
    Action
    */

    //Use to Change state for gamesystem
    public void ChangeState(GameSystem.GameState newState)
    {
        // Records the outgoing state before replacing it, so calling this with the current state
        // makes PreviousState equal State.
        PreviousState = State;
        if (newState == GameState.OnStarted)
        {
            GameStarted = true;
        }

        if (newState != GameState.OnStarted)
        {
            GameStarted = false;
        }

        State = newState;
    }

}
