/*
 * Plays the game end to end in the simulated engine: Play enters GamePlay from Home as the menu
 * buttons do. Cases then tap the screen, let time run, and read the spawn system, level data, HUD
 * texts, dialogs, PlayerPrefs and GameStats. They cover story levels, combat, pickups, winning,
 * endless mode, energy, pausing, skills and scene changes. Until and Fight step frame by frame at
 * 60 a second until a condition holds or time runs out; Fight also taps toward an enemy in reach.
 * Many cases edit the level data straight after Play (kill hits, drops, the enemy list) to shape
 * what follows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GamePlayTests : GameTest
{
    /// <summary>
    /// Read through GameSystem.gs on every use, since restarting or changing level replaces that
    /// instance (Job33 checks it).
    /// </summary>
    static GameSystem Gs => GameSystem.gs;
    static SpawnSystem Spawn => GameSystem.gs.SpawnSystem;
    static PlayerController P => GameSystem.gs.player;
    static UIController Ui => UIController.instance;
    static TextComponent T => UIController.instance.TextComponent;
    static SliderComponent Bar => UIController.instance.SliderComponent;
    /// <summary>
    /// Indexed from 0 for level 1: Levels[0] is what Play(false) runs, Levels[2] what Play(false,
    /// 3) runs.
    /// </summary>
    static List<LevelData> Levels => GameSystem.gs.SpawnSystem.levels;
    /// <summary>
    /// Pooled items count as live only while their object is active.
    /// </summary>
    static IEnumerable<Item> LiveItems => ItemPoolManager.instance.pools.Where(i => i.gameObject.activeSelf);

    // Home with the stored level, then Play as its buttons do: SetMode, then Loading.
    static void Play(bool endless, int level = 1)
    {
        LoadHome();
        // The level is stored before SetMode and Loading so the game starts on it; levels count
        // from 1, and Play(false, 2) shows "2/3".
        PlayerPrefs.SetInt("CURRENT_LEVEL", level);
        Find<GameMode>().SetMode(endless);
        Find<MenuUIController>().Loading(Named("LoadingGroup").GetComponent<CanvasGroup>());
        // One simulated second is given for loading to reach GamePlay.
        Host.Run(1f);
    }

    static bool Until(Func<bool> done, float seconds)
    {
        // At most seconds * 60 frames, e.g. 18 for 0.3 s; the loop stops early once done holds.
        for (int f = 0; f < seconds * 60 && !done(); f++) Host.Step();
        // done is read once more, so a timeout returns false and the caller's Assert.True fails.
        return done();
    }

    /// <summary>
    /// Side 1 clicks 500 pixels right of the screen centre and -1 clicks 500 pixels left, at height
    /// 500.
    /// </summary>
    static void Tap(int side) => Host.Click(new Vector3(Screen.width / 2 + side * 500, 500, 0));

    // Taps toward an enemy in reach every tenth of a second until done.
    static bool Fight(Func<bool> done, float seconds)
    {
        for (int f = 0; f < seconds * 60 && !done(); f++)
        {
            // The target is the first pooled enemy that is active, marked for kill and not dying.
            var e = Gs.EnemyPoolSystem.pools.FirstOrDefault(x => x.gameObject.activeInHierarchy && x.MarkedForKill && x.state != StickManEnemy.State.Die);
            // Taps go out only on every sixth frame, ten a second, toward the target's side of the
            // hero.
            if (e != null && f % 6 == 0) Tap(e.transform.position.x > P.transform.position.x ? 1 : -1);
            Host.Step();
        }
        return done();
    }

    /// <summary>
    /// Enemies are in spawn order: in Job23, Enemy(0) comes in from the right and Enemy(1) from the
    /// left.
    /// </summary>
    static StickManEnemy Enemy(int i) => Spawn.Enemies[i];
    /// <summary>
    /// The count is checked first so Enemy(i) is never read past the end of the list.
    /// </summary>
    static bool InReach(int i) => Spawn.Enemies.Count > i && Enemy(i).MarkedForKill;

    [Fact]
    public void Job23_StoryLevel()
    {
        // The fist weapon is chosen and owned before Play, so the hero starts with it.
        PlayerPrefs.SetString("currentWeapon", "fist1");
        UtilsGame.setOwner("fist1");
        Play(false, 2);
        Assert.True(Until(() => Spawn.Enemies.Count == 1, 2));
        float t0 = Time.time;
        // The first enemy spawns about 14 units right; the second spawns 1.5 s later about 14
        // units left.
        Assert.InRange(Enemy(0).transform.position.x, 13.8f, 14f);
        Assert.True(Until(() => Spawn.Enemies.Count == 2, 2));
        Assert.Equal(1.5f, Time.time - t0, 1);
        Assert.InRange(Enemy(1).transform.position.x, -14f, -13.8f);
        // Level 2 of 3 with 8 kills to make; energy starts at 90 to 100 percent, and the timer
        // text is hidden in story mode.
        Assert.Equal("2/3", T._levelText.text);
        Assert.Equal("0/8", T._killedText.text);
        Assert.Matches(@"^(9\d|100) %$", T._energyText.text);
        Assert.False(T._timeText.gameObject.activeSelf);
        // Meanwhile the fist hero's idle loop plays on without freezing.
        Assert.True(Until(() => P.spine.timeScale == 0 || Enemy(0).state == StickManEnemy.State.Hitting, 8));
        Assert.Equal((1f, "FistIdle"), (P.spine.timeScale, P.spine.AnimationName));
        // At that moment the enemy stands 0.5 to 1 unit right of the hero.
        Assert.InRange(Enemy(0).transform.position.x - P.transform.position.x, 0.5f, 1f);
    }

    [Fact]
    public void Job24_Slash()
    {
        Play(false);
        // Five hits keep the first enemy alive through the first strike, so its dodge can be seen.
        Levels[0].listEnemy[0].killHits = 5;
        // BuffRange widens the attack range that the dash below is measured against.
        P.Buff(Item.ItemType.BuffRange);
        // Two taps left with nobody in reach: the hero dashes left and ends at minus its attack
        // range.
        Tap(-1);
        Host.Run(0.3f);
        Tap(-1);
        Host.Run(1.2f);
        Assert.Equal(-P.GetAttackRange(), P.transform.position.x, 3);
        Assert.True(Until(() => InReach(0), 8));
        float x = Enemy(0).transform.position.x, energy = Bar.Energy;
        Tap(1);
        Host.Run(0.1f);
        // (0, 0, -10) is the camera's rest position; the hit moves it off.
        Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);
        Assert.Equal(StickManEnemy.State.Dodge, Enemy(0).state);
        // Health falls by the hero's damage, or twice that when the damage colour is red, as for a
        // critical in Rule_CritRollDoublesDamage.
        Assert.Equal(5 - P.stats.damage * (P.damageColor.Equals(Color.red) ? 2 : 1), Enemy(0).EnemyHealthBar.value);
        // A floating number among the TextMeshPro children shows the health lost.
        Assert.Contains(P.fManager.GetComponentsInChildren<TMPro.TextMeshPro>(), t => t.text == (5 - Enemy(0).EnemyHealthBar.value).ToString());
        Assert.True(Bar.Energy > energy, "energy stolen back");
        Assert.Equal(1, Gs.combo.Count);
        Host.Run(0.1f);
        // 0.1 s after the hit, the enemy has been thrown more than 2 units from where it stood.
        Assert.True(Math.Abs(Enemy(0).transform.position.x - x) > 2);
        Host.Run(0.9f);
        // The hero follows to within 0.4 units short of the enemy's old spot.
        Assert.InRange(P.transform.position.x, x - 0.4f, x);
        Assert.True(Fight(() => Spawn.Enemies.Any(e => e.state == StickManEnemy.State.Die), 8));
        var dead = Spawn.Enemies.Single(e => e.state == StickManEnemy.State.Die);
        x = dead.transform.position.x;
        Host.Run(0.3f);
        // The dead body keeps moving after death.
        Assert.NotEqual(x, dead.transform.position.x);
        // One kill of 6 in level 1; the combo text shows the count after an "x", and 10 power has
        // built up.
        Assert.Equal("1/6", T._killedText.text);
        Assert.Equal("x" + Gs.combo.Count, Gs.combo.GetComponentInChildren<UnityEngine.UI.Text>().text);
        Assert.Equal(10, P.powerManager.Power);
        // A kill that lands while a block's delayed return to running is pending leaves the enemy dead.
        var next = Spawn.Enemies.First(e => e.state != StickManEnemy.State.Die);
        next.EnemyDodge(1, 1, 0.125f, false);
        // The kill lands 0.14 s after the dodge call; the 0.3 s wait gives a pending switch back
        // to running time to fire, which would show here as a state other than Die.
        Host.Run(0.14f);
        next.TakeDamage(100, Vector2.zero);
        Host.Run(0.3f);
        Assert.Equal(StickManEnemy.State.Die, next.state);
    }

    [Fact]
    public void Job25_EnemyStrike()
    {
        Play(false);
        // With no taps the enemy reaches the hero and kills it within 12 s.
        Assert.True(Until(() => P.status == PlayerController.Status.Dead, 12));
        Host.Run(0.3f);
        Assert.Equal(StickManEnemy.State.Hitting, Enemy(0).state);
        // The killer plays FistFatality, the game is over, and the fail dialog is fully shown and
        // catches raycasts.
        Assert.Equal("FistFatality", Enemy(0).spine.AnimationName);
        Assert.Equal(GameSystem.GameState.OnGameOver, Gs.State);
        Assert.Equal(1f, Ui.FailDialog.alpha);
        Assert.True(Ui.FailDialog.blocksRaycasts);
    }

    [Fact]
    public void Rule_ShieldBlocksOneStrike()
    {
        Play(false);
        P.ActivateShield();
        // The shield is spent on the first strike; 0.2 s later its effect is off, the hero lives
        // and the enemy has been pushed back past x 2.5.
        Assert.True(Until(() => !P.ShieldActivated, 12));
        Host.Run(0.2f);
        Assert.False(Gs.buffShield.activeSelf);
        Assert.NotEqual(PlayerController.Status.Dead, P.status);
        Assert.True(Enemy(0).transform.position.x > 2.5f);
        // The next strike, with no shield left, kills.
        Assert.True(Until(() => P.status == PlayerController.Status.Dead, 6));
    }

    [Fact]
    public void Job26_Pickups()
    {
        PlayerPrefs.SetString("currentWeapon", "sword2h3");
        Play(false);
        var drops = Levels[0].listEnemy[0];
        // Drops are set on the first two enemies of level 1.
        drops.DiamondSpawn = 5; drops.SoulsSpawn = 1; drops.BuffDamageSpawn = 1; drops.BuffShieldSpawn = 1; drops.BuffCritSpawn = 1;
        Levels[0].listEnemy[1].DiamondSpawn = 5;
        // Fighting goes on until five items lie on the ground at once.
        Assert.True(Fight(() => LiveItems.Count() == 5, 10));
        // Damage and shield buffs are moved onto the hero so they are picked up.
        foreach (var i in LiveItems.Where(i => i.Type == Item.ItemType.BuffDamage || i.Type == Item.ItemType.BuffShield))
            i.transform.position = P.transform.position;
        Host.Run(2f);
        // After 2 s the totals are 10 diamonds overall, 5 in the level's own count and 1 soul; the
        // HUD shows both, and the shield and damage buff are on.
        Assert.Equal(10, GameStats.DiamondCollected);
        Assert.Equal(5, GameStats.level_diamondGot);
        Assert.Equal(1, GameStats.Soul_Collected);
        Assert.Equal("10", T._diamondText.text);
        Assert.Equal("1", T._soulText.text);
        Assert.True(P.ShieldActivated);
        Assert.True(Gs.buffDamage.gameObject.activeSelf);
        // With the damage buff one hit does 6, or 12 on a critical.
        Assert.Contains(P.GetDamage(), new[] { 6f, 12f });
        // The next drop, made while the collected items' 3 s are still running, lies until collected.
        Assert.True(Fight(() => LiveItems.Any(i => i.Type == Item.ItemType.Diamond), 3));
        Assert.Contains(P.fManager.GetComponentsInChildren<TMPro.TextMeshPro>(), t => t.text == "6" || t.text == "12");
        var diamond = LiveItems.Single(i => i.Type == Item.ItemType.Diamond);
        // A change of the diamond's Type is taken as its pickup: either it is picked up within 2.9
        // s and the total reaches 20, or neither happens; a pickup without the count, or the
        // reverse, fails.
        Assert.True(Until(() => diamond.Type != Item.ItemType.Diamond, 2.9f) == (GameStats.DiamondCollected == 20));
        Host.Run(1.5f);
        Assert.Empty(LiveItems);
        Assert.Empty(Spawn.lstItems);
        // Once every item is back, the pool holds exactly 10 entries.
        Assert.Equal(10, ItemPoolManager.instance.pools.Count);
        // 12 s later the buff has worn off and damage is back to 5, or 10 on a critical.
        Host.Run(12f);
        Assert.False(Gs.buffDamage.gameObject.activeSelf);
        Assert.Contains(P.GetDamage(), new[] { 5f, 10f });
    }

    [Fact]
    public void Job27_Win()
    {
        Play(false);
        // The sixth enemy of level 1 drops a crit buff, so an item still lies when the level ends.
        Levels[0].listEnemy[5].BuffCritSpawn = 1;
        Levels[1].NumberDiamondForStar = 20;
        // 6/6 kills end level 1 within 30 s; the last kill leaves time running at half speed.
        Assert.True(Fight(() => T._killedText.text == "6/6", 30));
        Assert.Equal(0.5f, Time.timeScale);
        Host.Run(1f);
        // One second later the level is not yet saved as won and the drop still lies.
        Assert.Equal(1, PlayerPrefs.GetInt("CURRENT_LEVEL"));
        Assert.NotEmpty(LiveItems);
        Assert.True(Until(() => Gs.State == GameSystem.GameState.OnWinner, 6));
        // Winning stores level 2 as the current one.
        Assert.Equal(2, PlayerPrefs.GetInt("CURRENT_LEVEL"));
        // Stars and bonus follow the game time: over TimerLevel gives 2 stars and 30 diamonds,
        // within it 3 stars and 70.
        int stars = Spawn.GameTime() > Levels[0].TimerLevel ? 2 : 3, bonus = stars == 3 ? 70 : 30;
        Assert.Equal(stars, PlayerPrefs.GetInt("StarGot"));
        Assert.Equal(bonus, PlayerPrefs.GetInt("LevelDiamondGot"));
        Assert.Empty(LiveItems);
        // After 4 s the win dialog is fully shown, the third star only when earned, and the bonus
        // text and wallet hold the bonus.
        Host.Run(4f);
        Assert.Equal(1f, Ui.WinDialog.alpha);
        Assert.Equal(stars == 3 ? 1f : 0f, Ui.starController.Star_03.alpha);
        Assert.Equal(bonus + " diamonds", T._diamondBonusWinnerText.text);
        Assert.Equal(bonus, UtilsGame.GetDiamondUser());
    }

    [Theory]
    [InlineData(100, 3, 70)]
    [InlineData(0, 2, 30)]
    public void Rule_StarsAgainstTimerLevel(float timer, int stars, int bonus)
    {
        Play(false);
        // RemoveRange(1, 5) leaves only the first of level 1's six enemies, so one kill wins.
        Levels[0].listEnemy.RemoveRange(1, 5);
        // A one-enemy game stays within TimerLevel 100, giving 3 stars and 70; any game time
        // exceeds TimerLevel 0, giving 2 stars and 30.
        Levels[0].TimerLevel = timer;
        Assert.True(Fight(() => Gs.State == GameSystem.GameState.OnWinner, 20));
        Assert.Equal(stars, PlayerPrefs.GetInt("StarGot"));
        Assert.Equal(bonus, PlayerPrefs.GetInt("LevelDiamondGot"));
        Assert.Equal(bonus, GameStats.DiamondBonus);
    }

    [Fact]
    public void Job28_BossLevel()
    {
        Play(false, 3);
        // RemoveRange(1, 11) leaves one of level 3's twelve enemies.
        Levels[2].listEnemy.RemoveRange(1, 11);
        Assert.True(Fight(() => Spawn.Enemies.Count == 1 && Enemy(0).state == StickManEnemy.State.Die, 10));
        var alert = Named("Alert");
        Assert.NotNull(alert);
        // After the kill the alert is still on at 2.8 s and gone within another 0.5 s.
        Host.Run(2.8f);
        Assert.True(alert.activeSelf);
        Assert.True(Until(() => !alert.activeSelf, 0.5f));
        // The boss is the only active pooled enemy that is running; it is 1.5 times as large and
        // named on the HUD.
        var boss = Gs.EnemyPoolSystem.pools.Single(e => e.gameObject.activeSelf && e.state == StickManEnemy.State.Running);
        Assert.Equal(1.5f, boss.transform.localScale.x);
        Assert.True(T._bossText.gameObject.activeSelf);
        Assert.Equal("Iron Shogun", T._bossText.text);
        Assert.True(Fight(() => Gs.State == GameSystem.GameState.OnWinner, 20));
        // The boss drops the sword2h3 equipment.
        Assert.Contains(LiveItems, i => i.Type == Item.ItemType.Equipment && i.rewardId == "sword2h3");
        // The last story level won: its stars and bonus, and the next story start plays it again.
        Assert.Equal(4, PlayerPrefs.GetInt("CURRENT_LEVEL"));
        int stars = Spawn.GameTime() > Levels[2].TimerLevel ? 2 : 3;
        Assert.Equal(stars == 3 ? 70 : 30, PlayerPrefs.GetInt("LevelDiamondGot"));
        Host.Run(2f);
        Assert.Equal(1f, Ui.WinDialog.alpha);
        Assert.Equal(stars == 3 ? 1f : 0f, Ui.starController.Star_03.alpha);
        // With level 4 stored, NextLevel plays level 3 again with all 12 enemies ("0/12"), so the
        // RemoveRange above does not survive the reload.
        Spawn.NextLevel();
        Host.Run(0.5f);
        Assert.True(Until(() => Spawn.Enemies.Count == 1, 2));
        Host.Run(0.2f);
        Assert.Equal(("3/3", "0/12"), (T._levelText.text, T._killedText.text));
    }

    [Fact]
    public void Job29_Endless()
    {
        Play(true);
        Assert.True(Until(() => Spawn.Enemies.Count > 0, 2));
        var seen = new List<StickManEnemy>();
        var spawned = new HashSet<double>();
        // The done callback serves as a per-frame hook. It always returns false, so Fight runs the
        // full 8 s, and it records the rounded x of each enemy not in the previous frame's list.
        Fight(() =>
        {
            foreach (var e in Spawn.Enemies.Except(seen)) spawned.Add(Math.Round(e.transform.position.x));
            seen = Spawn.Enemies.ToList();
            return false;
        }, 8);
        // Every rounded spawn x is one of ±17, ±19 or ±21, and both ±17 occur.
        Assert.Subset(new HashSet<double> { -21, -19, -17, 17, 19, 21 }, spawned);
        Assert.Contains(17, spawned);
        Assert.Contains(-17, spawned);
        // The timer reads 00:0 plus a digit (under 10 s) and shows in endless mode; the endless
        // level is 2 or more.
        Assert.Matches(@"^00:0\d$", T._timeText.text);
        Assert.True(T._timeText.gameObject.activeSelf);
        Assert.True(int.Parse(T._levelText.text) >= 2);
        int kills = GameStats.killed;
        Assert.True(kills > 0);
        // With no more taps the game ends within 15 s, and the kill count has not changed since it
        // was read.
        Assert.True(Until(() => Gs.State == GameSystem.GameState.OnGameOver, 15));
        Host.Run(0.5f);
        Assert.Equal(kills.ToString(), T._killedText.text);
        // Kills, game time (to 3 decimals) and endless diamonds are saved in PlayerPrefs.
        Assert.Equal(kills, PlayerPrefs.GetInt("Killed"));
        Assert.Equal(Spawn.GameTime(), PlayerPrefs.GetFloat("EndlessTimer"), 3);
        Assert.True(PlayerPrefs.HasKey("EndlessDiamondGot"));
        Assert.Equal(1f, Ui.FailDialog.alpha);
        // The souls and diamonds picked up join the wallet that Home shows.
        var wallet = (T._soulText.text, T._diamondText.text);
        Assert.NotEqual("0", wallet.Item2);
        Ui.BackToHome();
        Host.Run(0.5f);
        Assert.Equal(wallet, (Find<MenuUIController>().txt_soul.text, Find<MenuUIController>().txt_dimond.text));
    }

    [Fact]
    public void Rule_EndlessHitsFollowFibonacci()
    {
        Play(true);
        // With GameSpeed 0 and EndlessSpawnTime 0.31, each 0.7 s window below is expected to bring
        // new enemies.
        Spawn.GameSpeed = 0;
        Spawn.EndlessSpawnTime = 0.31f;
        Assert.True(Until(() => Spawn.Enemies.Count > 0, 2));
        var seen = new Dictionary<StickManEnemy, (int, float)>();
        // Batches without kills keep the level; each 20 kills raise it once.
        for (int level = 2; level <= 6; level++)
        {
            Until(() =>
            {
                // Each enemy is recorded once, with the level shown when it was first seen and its
                // maximum health.
                foreach (var e in Spawn.Enemies.Where(e => !seen.ContainsKey(e))) seen[e] = (int.Parse(T._levelText.text), e.EnemyHealthBar.maxValue);
                return false;
            }, 0.7f);
            Assert.Equal(level.ToString(), T._levelText.text);
            // Twenty calls of the kill handler raise the level by one for the next window.
            for (int k = 0; k < 20; k++) Spawn.OnOneEnemyKilled();
        }
        // Maximum health per level follows Fibonacci: levels 2 to 6 give 1, 2, 3, 5, 8; enemies
        // with no health are skipped.
        var fib = new Dictionary<int, float> { [2] = 1, [3] = 2, [4] = 3, [5] = 5, [6] = 8 };
        Assert.All(seen.Values.Where(v => v.Item2 > 0), v => Assert.Equal(fib[v.Item1], v.Item2));
        // Every level from 2 to 6 saw at least one enemy.
        Assert.Equal(5, seen.Values.Select(v => v.Item1).Distinct().Count());
    }

    [Fact]
    public void Rule_CritRollDoublesDamage()
    {
        Play(false);
        int crits = 0;
        for (int i = 0; i < 400; i++)
        {
            // A critical is exactly twice stats.damage and comes with red; any other roll is
            // white.
            bool crit = P.GetDamage() == 2 * P.stats.damage;
            Assert.Equal(crit ? Color.red : Color.white, P.damageColor);
            crits += crit ? 1 : 0;
        }
        // 10 to 40 criticals in 400 rolls is 2.5 to 10 percent.
        Assert.InRange(crits, 10, 40);
    }

    [Fact]
    public void Job30_Energy()
    {
        Play(true);
        Assert.True(Until(() => Spawn.Enemies.Count > 0, 2));
        float e = Bar.Energy;
        Host.Run(1f);
        // Energy falls by 15 in one second, to the nearest unit.
        Assert.Equal(e - 15, Bar.Energy, 0);
        // The text is the whole percent, truncated: 85.9 of 100 shows "85 %".
        Assert.Equal((int)(Bar.Energy / Bar.EnergyMax * 100) + " %", T._energyText.text);
        // A loss speed of -500 ends the game within 3 s, leaving energy at 0.
        Gs.EnergyLostSpeed = -500;
        Assert.True(Until(() => Gs.State == GameSystem.GameState.OnGameOver, 3));
        Host.Run(2f);
        Assert.Equal(0, Bar.Energy);
        Assert.Equal(1f, Ui.FailDialog.alpha);
        Assert.Equal(Spawn.GameTime(), PlayerPrefs.GetFloat("EndlessTimer"), 3);
    }

    [Fact]
    public void Rule_EnergyClampAndBonusBuffer()
    {
        Play(false);
        Assert.True(Until(() => Spawn.Enemies.Count > 0, 2));
        // Energy is capped at EnergyMax whatever is added.
        Bar.OnValueChange(1000);
        Assert.Equal(Bar.EnergyMax, Bar.Energy);
        P.Buff(Item.ItemType.BuffEnergy);
        // BuffEnergy adds 30 percent of stats.energy as bonus energy, e.g. 30 for 100.
        Assert.Equal(P.stats.energy * 0.3f, Gs.BonusEnergy);
        Host.Run(1f);
        Assert.Equal(Bar.EnergyMax, Bar.Energy);
        // The bonus takes the 15-per-second loss first: energy stays at max while the bonus falls
        // by 15, and the HUD shows its whole part in blue after a plus.
        Assert.Equal(P.stats.energy * 0.3f - 15, Gs.BonusEnergy, 0);
        Assert.Equal("<color=#00b2ff>+" + (int)Gs.BonusEnergy + "</color>", T._bonusEnergyText.text);
        Host.Run(4f);
        // Four seconds later the bonus is used up, its text is empty and energy itself falls.
        Assert.Equal(0, Gs.BonusEnergy);
        Assert.Equal("", T._bonusEnergyText.text);
        Assert.True(Bar.Energy < Bar.EnergyMax);
        // Energy is floored at 0.
        Bar.OnValueChange(-100000);
        Assert.Equal(0, Bar.Energy);
    }

    [Fact]
    public void Job31_Pause()
    {
        Play(false);
        Assert.True(Until(() => Spawn.Enemies.Count > 0, 2));
        // Pausing stops time, shows the panel, sets the paused state and stops spawning.
        Ui.Pause(true);
        Host.Run(0.3f);
        float x = Enemy(0).transform.position.x;
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1f, Ui.PausePanel.alpha);
        Assert.Equal(GameSystem.GameState.OnPaused, Gs.State);
        Assert.False(Spawn.CanSpawn);
        // A tap during the pause does nothing: 3 s later the hero is still at x 0, the enemy is
        // held in its Pause state where it stood, and no other enemy has spawned.
        Tap(1);
        Host.Run(3f);
        Assert.Equal(StickManEnemy.State.Pause, Enemy(0).state);
        Assert.Equal(x, Enemy(0).transform.position.x);
        Assert.Single(Spawn.Enemies);
        Assert.Equal(0, P.transform.position.x);
        // Unpausing undoes all of that, and the enemy moves left again.
        Ui.Pause(false);
        Host.Run(0.3f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0f, Ui.PausePanel.alpha);
        Assert.Equal(GameSystem.GameState.OnStarted, Gs.State);
        Assert.True(Enemy(0).transform.position.x < x);
        // The inventory panel pauses the game as well, and closing it resumes spawning.
        Ui.ShowInventoryUI(true);
        Host.Run(0.3f);
        Assert.Equal(1f, Ui.InventoryUI.alpha);
        Assert.Equal(GameSystem.GameState.OnPaused, Gs.State);
        Assert.Equal(StickManEnemy.State.Pause, Enemy(0).state);
        Ui.ShowInventoryUI(false);
        Host.Run(0.3f);
        Assert.Equal(GameSystem.GameState.OnStarted, Gs.State);
        Assert.True(Spawn.CanSpawn);
        // A killed enemy stays dead through a pause and a dash beside it.
        P.ForceEnemy = Vector2.zero;
        Assert.True(Fight(() => Enemy(0).state == StickManEnemy.State.Die, 8));
        int combo = Gs.combo.Count;
        Ui.Pause(true);
        Host.Run(0.3f);
        Ui.Pause(false);
        Host.Run(0.1f);
        Assert.Equal(StickManEnemy.State.Die, Enemy(0).state);
        // A one-second dash toward the dead enemy changes neither its state, the kill count nor
        // the combo.
        Tap(Enemy(0).transform.position.x > 0 ? 1 : -1);
        Host.Run(1f);
        Assert.Equal((StickManEnemy.State.Die, "1/6", combo), (Enemy(0).state, T._killedText.text, Gs.combo.Count));
    }

    [Fact]
    public void Job32_SpecialSkill()
    {
        Play(false);
        // Twenty hits keep the first enemy alive through the skill's damage.
        Levels[0].listEnemy[0].killHits = 20;
        var button = P.powerManager.PowerImage.GetComponent<UnityEngine.UI.Button>();
        P.powerManager.AddPower(100);
        Assert.True(button.interactable);
        // Used with no enemy near, the skill turns the button off but keeps the power at 100.
        P.ActivateSpecialSkill();
        Assert.False(button.interactable);
        Assert.Equal(100, P.powerManager.Power);
        Assert.True(Until(() => Spawn.Enemies.Count > 0 && Enemy(0).transform.position.x < 8.5f, 8));
        float x = Enemy(0).transform.position.x;
        P.powerManager.AddPower(100);
        P.ActivateSpecialSkill();
        Host.Run(0.6f);
        // The skill takes 6 to 12 health within 0.6 s, pushes the enemy right and spends all
        // power.
        Assert.InRange(Enemy(0).EnemyHealthBar.value, 20 - 12, 20 - 6);
        Assert.True(Enemy(0).transform.position.x > x);
        Assert.Equal(0, P.powerManager.Power);
        Assert.False(button.interactable);
        // Whichever attack the skill plays, the hero returns to idle.
        for (int i = 0; i < 3; i++)
        {
            // Each call plays one attack, and each must end back at SwordIdle within 2 s.
            P.AttackAnimationPlay();
            Assert.True(Until(() => P.spine.AnimationName == "SwordIdle", 2));
        }
        P.OnFullPowerActivate();
        // The power effect plays "chem" and is cleared once that animation's length plus 0.1 s has
        // passed.
        Assert.Equal("chem", P.playerPower.AnimationName);
        Host.Run(P.playerPower.skeleton.Data.FindAnimation("chem").Duration + 0.1f);
        Assert.Null(P.playerPower.AnimationName);
    }

    [Fact]
    public void Job33_RestartNextLevelAndHome()
    {
        Play(false);
        var first = Gs;
        // Restarting reloads GamePlay with a new GameSystem; NextLevel does too, and BackToHome
        // returns to Home.
        Gs.GameRestart();
        Host.Run(0.5f);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Assert.NotSame(first, Gs);
        first = Gs;
        Spawn.NextLevel();
        Host.Run(0.5f);
        Assert.NotSame(first, Gs);
        Assert.True(Until(() => Spawn.Enemies.Count > 0, 2));
        Ui.BackToHome();
        Host.Run(0.5f);
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job34_HudDetails()
    {
        Play(false);
        Assert.True(Until(() => Spawn.Enemies.Count == 1, 2));
        for (int i = 0; i < 2; i++)
        {
            // With only the right-hand enemy the right arrow shows; the second call proves a
            // repeat keeps the arrow rather than flipping it.
            Ui.ArrowCheck();
            Assert.True(Ui.RightArrow.enabled);
            Assert.False(Ui.LeftArrow.enabled);
        }
        // Once the first enemy is within x 8.5 and the second has come in from the left, the left
        // arrow shows instead.
        Assert.True(Until(() => Spawn.Enemies.Count == 2 && Enemy(0).transform.position.x < 8.5f, 3));
        for (int i = 0; i < 2; i++)
        {
            Ui.ArrowCheck();
            Assert.True(Ui.LeftArrow.enabled);
            Assert.False(Ui.RightArrow.enabled);
        }
        Ui.SlashMiss();
        // A miss fades the miss panel fully in within 0.3 s and out within 0.2 s.
        Assert.True(Until(() => Ui.MissPanel.alpha == 1f, 0.3f));
        Assert.True(Until(() => Ui.MissPanel.alpha == 0f, 0.2f));
        Ui.BossAppear("Iron Shogun");
        Assert.True(T._bossText.gameObject.activeSelf);
        Assert.Equal("Iron Shogun", T._bossText.text);
        var delay = Find<ButtonDelay>();
        Assert.NotNull(delay);
        delay.SetDelayTime();
        Host.Step();
        // After SetDelayTime and one frame, the overlay fill is (0.45 - 1/60) / 0.5, about 0.87.
        Assert.Equal((0.45f - 1 / 60f) / 0.5f, delay.ButtonOverlay.fillAmount, 2);
    }

    [Fact]
    public void Rule_GameStatsLoadAndSave()
    {
        PlayerPrefs.SetInt("CURRENT_LEVEL", 3);
        PlayerPrefs.SetInt("StarGot", 7);
        PlayerPrefs.SetFloat("EndlessTimer", 12.5f);
        GameStats.Soul_Collected = 4;
        // Initialize loads the level, stars and endless time from PlayerPrefs and starts kills and
        // souls at 0, even though 4 souls were set just before.
        GameStats.Initialize();
        Assert.Equal((3, 7, 12.5f, 0, 0), (GameStats.levelPass, GameStats.starGot, GameStats.endless_timer, GameStats.killed, GameStats.Soul_Collected));
        GameStats.killed = 9; GameStats.level_diamondGot = 40; GameStats.endless_diamondGot = 6;
        GameStats.SetKilled(); GameStats.SetDiamondLevel(); GameStats.SetEndlessDiamond();
        Host.PlayerPrefsFolder = prefsFolder;
        // The second Initialize reads back what the three Set calls stored: 9 kills, 40 level
        // diamonds and 6 endless diamonds.
        GameStats.Initialize();
        Assert.Equal((9, 40, 6), (GameStats.killed, GameStats.level_diamondGot, GameStats.endless_diamondGot));
    }
}
