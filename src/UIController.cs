/*
 * Drives the in-level HUD and its dialogs through DOTween fades on CanvasGroups. Raycast blocking
 * follows each fade and is set when the fade completes. Souls and diamonds are kept as session
 * tallies: they are loaded from UtilsGame in Start, grown by pickups and the win tally, and
 * written back through SaveUserValue. Pause and inventory work through GameSystem's pause and
 * continue. Time.timeScale changes are placed so that the fades still play. SliderComponent tracks
 * player energy, scales the energy bar from it, and starts game over when the bar empties.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using DG.Tweening;
using System;

public class UIController : MonoBehaviour
{
    public static UIController instance { get; set; }
    public Canvas ParentCanvas;
    public CanvasGroup PlayUI;
    public CanvasGroup WinDialog;
    public CanvasGroup FailDialog;
    public CanvasGroup FadePanel;
    public CanvasGroup PausePanel;
    public CanvasGroup MissPanel;
    public CanvasGroup InventoryUI;

    public RectTransform DiamondIcon;
    public RectTransform SoulIcon;

    /// <summary>
    /// These lists are rebuilt by each ArrowCheck call.
    /// </summary>
    [SerializeField]
    private List<StickManEnemy> leftEnemies = new List<StickManEnemy>();
    [SerializeField]
    private List<StickManEnemy> rightEnemies = new List<StickManEnemy>();
    public Image LeftArrow;
    public Image RightArrow;

    public TextComponent TextComponent;
    public SliderComponent SliderComponent;
    public StarController starController;
    /// <summary>
    /// The wait between steps of the counting animation in UpdateRunningNumberText.
    /// </summary>
    public float CounterTime = .0001f;
    /// <summary>
    /// Session tallies, separate from UserObject until SaveUserValue copies them over.
    /// </summary>
    private int _userSouls;
    private int _userDiamonds;

    [SerializeField] private string m_HomeSceneName;

    public GameObject PreviewCamera;
    public GameObject PreviewImgInventory;


    public int UserSouls { get => _userSouls; set => _userSouls = value; }
    public int UserDiamonds { get => _userDiamonds; set => _userDiamonds = value; }

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        UserDiamonds = UtilsGame.GetDiamondUser();
        UserSouls = UtilsGame.GetSouls();
    }

    /// <summary>
    /// The UtilsGame setters take no arguments, so the tallies are copied into UserObject before
    /// they are called.
    /// </summary>
    public void SaveUserValue()
    {
        UserObject.souls = _userSouls;
        UserObject.diamondUser = _userDiamonds;

        UtilsGame.SetUserSouls();
        UtilsGame.SetDiamondUser();
    }

    public void TogglePreview(bool isActivate)
    {
        PreviewCamera.SetActive(isActivate);
        PreviewImgInventory.SetActive(isActivate);
    }

    /// <summary>
    /// An enemy counts as off-screen left when it is active, has Side -1 and is more than 9 units
    /// from the player on x either way. Right uses Side 1 and a signed distance, enemy x minus
    /// player x, above 9. For example, player x 0 and a Side -1 enemy at x -12 show the left arrow.
    /// The arrow is enabled only when its state actually changes.
    /// </summary>
    public void ArrowCheck()
    {
        GameSystem gs = GameSystem.gs;
        List<StickManEnemy> enemies = GameSystem.gs.SpawnSystem.Enemies;

        leftEnemies = enemies.Where(e => e.gameObject.activeInHierarchy && e.Side == -1 && (Mathf.Abs(gs.player.transform.position.x - e.transform.position.x) > 9)).ToList();

        rightEnemies = enemies.Where(e => e.gameObject.activeInHierarchy && e.Side == 1 && (e.transform.position.x - gs.player.transform.position.x) > 9).ToList();

        if (leftEnemies.Count > 0)
        {
            if (LeftArrow.enabled == false) { LeftArrow.enabled = true; }
        }
        else { if (LeftArrow.enabled == true) { LeftArrow.enabled = false; } }

        if (rightEnemies.Count > 0)
        {
            if (RightArrow.enabled == false) { RightArrow.enabled = true; }
        }
        else { if (RightArrow.enabled == true) { RightArrow.enabled = false; } }

    }

    /// <summary>
    /// Overwrites both tallies and their HUD texts without saving.
    /// </summary>
    public void SetUserValue(int soul, int diamond)
    {
        _userSouls = soul;
        _userDiamonds = diamond;

        TextComponent._diamondText.text = "" + _userDiamonds;
        TextComponent._soulText.text = "" + _userSouls;
    }

    public void SlashMiss()
    {
        MissPanel.DOFade(1f, .25f).OnComplete(delegate ()
        {
            MissPanel.DOFade(0f, .125f).OnComplete(delegate ()
            {
                return;
            });
        });
    }

    /// <summary>
    /// The soul count goes up by 1 only after the 0.25 s pop-up scale finishes, and then the icon
    /// scales back.
    /// </summary>
    public void GetSoul()
    {
        SoulIcon.DOScale(UnityEngine.Vector3.one * 1.75f, .25f).OnComplete(delegate ()
        {
            _userSouls += 1;
            TextComponent._soulText.text = "" + _userSouls;
            SoulIcon.DOScale(UnityEngine.Vector3.one, .25f);
        });
    }

    /// <summary>
    /// Same as GetSoul, but it adds 10 diamonds per pickup.
    /// </summary>
    public void GetDiamond()
    {
        DiamondIcon.DOScale(UnityEngine.Vector3.one * 1.75f, .25f).OnComplete(delegate ()
        {
            _userDiamonds += 10;
            TextComponent._diamondText.text = "" + _userDiamonds;
            DiamondIcon.DOScale(UnityEngine.Vector3.one, .25f);
        });
    }

    public void Pause(bool isPause)
    {
        if (isPause)
        {
            GameSystem.gs.SystemPause();
            // timeScale is set to 0 only after the fade completes; setting it first would stall
            // this scaled-time tween.
            PausePanel.DOFade(1f, .15f).OnComplete(delegate ()
            {
                PausePanel.blocksRaycasts = true;
                UnityEngine.Time.timeScale = 0f;
            });
            
        }
        else
        {
            // On resume, timeScale is restored before the fade-out so the tween can run.
            Time.timeScale = 1f;
            GameSystem.gs.SystemContinue();
            PausePanel.DOFade(0f, .15f).OnComplete(delegate ()
            {
                PausePanel.blocksRaycasts = false;
            });
        }

    }

    public void ShowInventoryUI(bool isShow = true)
    {
        TogglePreview(isShow);

        // Opening pauses the game systems without touching timeScale. Closing restores timeScale
        // at once, but resumes the systems only when the fade-out completes.
        if (isShow)
        {
            GameSystem.gs.SystemPause();
            InventoryUI.DOFade(1f, .15f).OnComplete(delegate ()
            {
                InventoryUI.blocksRaycasts = true;
            });
        }
        else
        {
            Time.timeScale = 1f;
            InventoryUI.DOFade(0f, .15f).OnComplete(delegate ()
            {
                InventoryUI.blocksRaycasts = false;
                GameSystem.gs.SystemContinue();
            });
        }
    }

    public void ShowGamePlayWithFadePanel()
    {
        // Reloads the active scene by name once the screen has faded to opaque.
        FadePanel.DOFade(1f, .15f).OnComplete(delegate ()
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        });
    }

    public void BackToHome()
    {
        FadePanel.DOFade(1f, .15f).OnComplete(delegate ()
        {
            SceneManager.LoadScene(m_HomeSceneName);
        });
    }

    public void UIOnGameStarted()
    {
        // When the game was not entered from home, the panel starts opaque and fades out over 15
        // seconds before waves spawn; entered from home, waves spawn at once.
        if (!GameMode.Instance.GamePlayFromHome)
        {
            FadePanel.alpha = 1f;
            FadePanel.DOFade(0f, 15f).OnComplete(delegate()
            {
                GameSystem.gs.SpawnSystem.WaveSpawn();
            });
        }
        else
        {
            GameSystem.gs.SpawnSystem.WaveSpawn();
        }
    }

    /// <summary>
    /// Same flow as UIOnGameStarted, but it starts endless spawning.
    /// </summary>
    public void UIOnEndlessGameStarted()
    {
        if (!GameMode.Instance.GamePlayFromHome)
        {
            FadePanel.alpha = 1f;
            FadePanel.DOFade(0f, 15f).OnComplete(delegate ()
            {
                GameSystem.gs.SpawnSystem.EndlessSpawn();
            });
        }
        else
        {
            GameSystem.gs.SpawnSystem.EndlessSpawn();
        }
    }

    #region Updates
    public void UpdateEnergyText()
    {
        // A whole-number percentage, truncated: energy 37 of 50 gives 74 %. EnergyMax is never 0
        // after SliderComponent.OnInit.
        float energy = (SliderComponent.Energy / SliderComponent.EnergyMax) * 100;
        TextComponent._energyText.text = (int)energy + " %";
    }

    public void UpdateEnergyBonusText(float energy)
    {
        // Positive values show as blue "+n" with the fraction dropped; zero or negative clears the
        // text.
        if (energy > 0)
        {
            TextComponent._bonusEnergyText.supportRichText = true;
            TextComponent._bonusEnergyText.text = "<color=#00b2ff>+" + (int)energy + "</color>";
        }
        else
        {
            TextComponent._bonusEnergyText.text = "";
        }
    }

    public void UpdateKilledText(int killed = 0, int max = 0)
    {
        // The text is updated only when the 0.15 s pop completes, and the scale is then snapped
        // back to one.
        TextComponent._killedText.transform.DOScale(UnityEngine.Vector3.one * 1.25f, .15f).OnComplete(delegate ()
        {
            TextComponent._killedText.transform.localScale = UnityEngine.Vector3.one;

            if (GameSystem.gs.IsEndless)
            {
                TextComponent._killedText.text = killed.ToString();
            }
            else
            {
                TextComponent._killedText.text = killed + "/" + max;
            }
        });
    }

    public void UpdateLevelText(int level)
    {
        // Endless shows the plain level; otherwise it shows "level/total", where the total is the
        // SpawnSystem levels count.
        if (GameSystem.gs.IsEndless)
        {
            TextComponent._levelText.text = level.ToString();
        }
        else
        {
            TextComponent._levelText.text = level + "/" + GameSystem.gs.SpawnSystem.levels.Count;
        }
    }

    public void ResetMenu()
    {
        SliderComponent.PlayerEnergyBar.enabled = true;
        PlayUI.DOFade(1f, .15f).OnComplete(delegate ()
        {
            PlayUI.blocksRaycasts = true;
        });
        WinDialog.DOFade(0f, .15f).OnComplete(delegate ()
        {
            WinDialog.blocksRaycasts = false;
        });
        FailDialog.DOFade(0f, .15f).OnComplete(delegate ()
        {
            FailDialog.blocksRaycasts = false;
        });
    }

    public void ShowWin()
    {
        // timeScale is restored first so the win fades and star display run even if the game was
        // slowed.
        Time.timeScale = 1f;
        AudioManager.instance.MissionCompletedSound();
        PlayerController.instance.MoveChange(false);

        SliderComponent.PlayerEnergyBar.enabled = false;
        PlayUI.DOFade(0f, .15f).OnComplete(delegate ()
        {
            PlayUI.blocksRaycasts = false;
        });
        WinDialog.DOFade(1f, .15f).OnComplete(delegate ()
        {
            starController.ShowStar();
            WinDialog.blocksRaycasts = true;
        });
        FailDialog.DOFade(0f, .15f).OnComplete(delegate ()
        {
            FailDialog.blocksRaycasts = false;
        });
    }

    public void ShowFail()
    {
        AudioManager.instance.MissionLoseSound();
        PlayerController.instance.MoveChange(false);

        SliderComponent.PlayerEnergyBar.enabled = false;
        PlayUI.DOFade(0f, .15f).OnComplete(delegate ()
        {
            PlayUI.blocksRaycasts = false;
        });
        WinDialog.DOFade(0f, .15f).OnComplete(delegate ()
        {
            WinDialog.blocksRaycasts = false;
        });
        FailDialog.DOFade(1f, .15f).OnComplete(delegate ()
        {
            FailDialog.blocksRaycasts = true;
        });
    }

    public void BossAppear(string bossName)
    {
        TextComponent._bossText.gameObject.SetActive(true);
        TextComponent._bossText.text = bossName;
    }

    public void UpdateWinnerText()
    {
        // Each collected amount is added to the tally and counted up on screen. The save at the
        // end runs at once, while the counters are still animating.
        TextComponent._diamondBonusWinnerText.transform.DOScale(UnityEngine.Vector3.one * 1.25f, .25f);

        //Souls
        int soulCount = GameStats.Soul_Collected;
        _userSouls += soulCount;
        CountText(soulCount, TextComponent._soulWinnerText, "souls");

        TextComponent._soulWinnerText.transform.DOScale(UnityEngine.Vector3.one * 1.125f, .25f).OnComplete(delegate ()
        {
            TextComponent._soulWinnerText.transform.localScale = UnityEngine.Vector3.one;
        });

        //Diamond
        int diamondCount = GameStats.DiamondCollected;
        _userDiamonds += diamondCount;
        CountText(diamondCount, TextComponent._diamondWinnerText, "diamonds");

        TextComponent._diamondWinnerText.transform.DOScale(UnityEngine.Vector3.one * 1.125f, .25f).OnComplete(delegate ()
        {
            TextComponent._diamondWinnerText.transform.localScale = UnityEngine.Vector3.one;
        });

        //Diamond Bonus
        int diamondBonus = GameStats.DiamondBonus;
        _userDiamonds += diamondBonus;
        CountText(diamondBonus, TextComponent._diamondBonusWinnerText, "diamonds");

        TextComponent._diamondBonusWinnerText.transform.DOScale(UnityEngine.Vector3.one * 1.125f, .25f).OnComplete(delegate ()
        {
            TextComponent._diamondBonusWinnerText.transform.localScale = UnityEngine.Vector3.one;
        });

        SaveUserValue();
    }

    public void UpdateTimeText(float time)
    {
        // The timer is shown only in endless mode and hidden otherwise.
        if (GameSystem.gs.IsEndless)
        {
            if (!TextComponent._timeText.gameObject.activeInHierarchy)
            {
                TextComponent._timeText.gameObject.SetActive(true);
            }

            TextComponent._timeText.text = GameSystem.gs.ConvertedTime(time) + "";
        }
        else
        {
            if (TextComponent._timeText.gameObject.activeInHierarchy)
            {
                TextComponent._timeText.gameObject.SetActive(false);
            }
        }
    }
    #endregion

    public void CountText(int number, Text text, string unit)
    {
        StartCoroutine(UpdateRunningNumberText(number, text, unit));
    }

    /// <summary>
    /// Counts up by one per step and writes the text after each wait. WaitForSeconds takes at least
    /// a frame, so with the tiny CounterTime, 50 steps last about 50 frames. A number of 0 or less
    /// leaves the text unchanged and only resets the scale.
    /// </summary>
    IEnumerator UpdateRunningNumberText(int number, Text text, string unit)
    {
        int count = 0;

        while (count < number)
        {
            count++;
            yield return new WaitForSeconds(CounterTime);
            text.text = count + " " + unit;
        }

        text.transform.localScale = UnityEngine.Vector3.one;
    }

}

[System.Serializable]
public class SliderComponent
{
    public float EnergyMax { get; set; }
    public float Energy { get; set; }
    public SpriteRenderer PlayerEnergyBar;
    public SpriteRenderer PlayerBonusEnergyBar;
    private bool _inprogress;
    private float progress;

    public void OnInit()
    {
        PlayerStats stats = GameSystem.gs.player.stats;
        PlayerStats baseStat = GameSystem.gs.player.baseStat;

        // Energy starts full at base plus bonus energy. A total of 0 forces EnergyMax to 1 so that
        // Energy / EnergyMax never divides by zero.
        EnergyMax = Energy = baseStat.energy + stats.energy;

        if (EnergyMax == 0)
        {
            EnergyMax = 1f;
        }

        progress = 1f;
    }

    public void InProgress(bool inProgress)
    {
        _inprogress = inProgress;
    }

    /// <summary>
    /// The change is clamped to the range 0..EnergyMax, and the bar scales over 0.75 s to the
    /// resulting ratio. With max 100, energy 30 and value -40: Energy becomes 0, progress 0, and
    /// game over follows when the tween completes.
    /// </summary>
    public void OnValueChange(float value)
    {
        Energy += value;
        Energy = Mathf.Clamp(Energy, 0, EnergyMax);

        progress = Energy / EnergyMax;

        PlayerEnergyBar.transform.DOScaleX(progress, .75f).OnComplete(delegate ()
        {
            // Energy is clamped at 0, so the game ends at 0; the state check ends it only once.
            if (progress <= 0f && GameSystem.gs.State != GameSystem.GameState.OnGameOver)
            {
                progress = 0f;
                GameSystem.gs.ChangeState(GameSystem.GameState.OnGameOver);
                GameSystem.gs.player.PlayerDead();
            }
        });

    }

}
