/*
 * Drives the Loading, intro and Home scenes through the test host and checks what a player would
 * see. Time passes only through Host.Run or the seconds given to Load and LoadHome, so each
 * assertion comes after a known amount of simulated time. State is set up through PlayerPrefs or
 * static fields before a scene loads. Restart keeps the PlayerPrefs folder, so later checks read
 * what an earlier run saved. Row, Find and Named pick out the shop rows and scene objects that the
 * assertions read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LoadingHomeTests : GameTest
{
    /// <summary>
    /// Read anew on each access, so it points at the controller of whichever Home scene is current,
    /// including after Restart.
    /// </summary>
    static MenuUIController Menu => MenuUIController.instance;
    /// <summary>
    /// Install, currency, sound and bonus keys are stored as the name followed by
    /// Application.identifier, so Key("USER_CURRENT_DIAMOND") builds that full key. Level and
    /// endless stats are read and written without it.
    /// </summary>
    static string Key(string name) => name + Application.identifier;
    /// <summary>
    /// Ownership in the live shop inventory, checked apart from the saved flag that
    /// UtilsGame.isOwner reads.
    /// </summary>
    static bool Owns(string id) => Find<ShopManager>().Inventory.lstSItem.Any(e => e.dataItem.ID == id);

    // Home on a first launch: the Loading scene's objects kept, no install recorded.
    static void FirstHome(float seconds = 0.5f)
    {
        // Loading runs for only a tenth of a second before Home loads, so no install flag has been
        // written yet and the objects that Loading created are still present.
        Load(0, 0.1f);
        Load(1, seconds);
    }

    // Neither the daily bonus nor the VIP offer opens over the menu.
    static void NoPopups()
    {
        // Marks the daily reward as viewed and the VIP key as owned, the two conditions under
        // which Rule_LaterLaunchShowsBonusElseVipOnce expects neither popup.
        UtilsGame.setViewDailyReward(1);
        UtilsGame.setVIPManager(UtilsGame.Inapp_key_vip);
    }

    // A new run of the program over the same PlayerPrefs folder.
    void Restart()
    {
        // Clears the host first and then points it back at the same folder, so values saved by the
        // earlier run are read again when scenes are registered and loaded.
        Host.Reset();
        Host.PlayerPrefsFolder = prefsFolder;
        Scenes.Register();
    }

    [Fact]
    public void Job01_LoadingBar()
    {
        Load(0, 0.1f);
        var loading = Find<LoadSceneManager>();
        var values = new List<float> { loading.rootLoading.value };
        // Samples the bar once per second and stops as soon as it reaches 99, or after 25 seconds.
        for (int i = 0; i < 25 && values.Last() < 99; i++)
        {
            Host.Run(1f);
            values.Add(loading.rootLoading.value);
        }
        // The first step is the starting value itself and each later step is the rise between two
        // samples. For example, values 12, 30 and 55 give steps 12, 18 and 25.
        var steps = values.Zip(values.Skip(1), (a, b) => b - a).Prepend(values[0]).ToList();
        Assert.InRange(values.Last(), 99, 100);
        // The last step, the one that reaches the end of the bar, is not range-checked.
        Assert.All(steps.Take(steps.Count - 1), s => Assert.InRange(s, 5, 29));
        Assert.Equal(1f, loading.rootPage.alpha);
        Assert.True(loading.rootPage.blocksRaycasts);
        Assert.False(loading.Logo.activeSelf);
        // Even three more seconds after the bar is full, Loading has not gone to Home on a first
        // launch.
        Host.Run(3f);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job02_Intro()
    {
        // After 25 seconds of a first launch the intro pages are showing, still inside the Loading
        // scene.
        Load(0, 25f);
        var intro = Find<IntroManager>();
        intro.NextPage();
        Host.Run(0.6f);
        // Pages sit 2200 units apart, and one NextPage slides every page one width to the left so
        // that page 1 lands at 0.
        Assert.Equal(-2200f, intro.mPage[0].rectTransform.anchoredPosition.x);
        Assert.Equal(0f, intro.mPage[1].rectTransform.anchoredPosition.x);
        Assert.Equal(2200f, intro.mPage[2].rectTransform.anchoredPosition.x);
        Assert.True(intro.btn_next.gameObject.activeSelf);
        intro.NextPage();
        Host.Run(0.6f);
        Assert.Equal(0f, intro.mPage[2].rectTransform.anchoredPosition.x);
        Assert.False(intro.btn_next.gameObject.activeSelf);
        Assert.True(intro.btn_skip.gameObject.activeSelf);
        intro.Skip();
        // Skip makes the loading overlay fully opaque at once, and Home is active half a second
        // later.
        Assert.Equal(1f, intro.loadingScene.alpha);
        Host.Run(0.5f);
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job03_HomeStart()
    {
        UserObject.notification_spin = 0;
        FirstHome();
        // The -1 default tells a missing key apart from a stored 0, so these asserts prove the
        // first Home visit wrote both balances.
        Assert.Equal(0, PlayerPrefs.GetInt(Key("USER_CURRENT_DIAMOND"), -1));
        Assert.Equal(0, PlayerPrefs.GetInt(Key("USER_CURRENT_SOUL"), -1));
        Assert.Equal("0", Menu.txt_dimond.text);
        Assert.Equal("0", Menu.txt_soul.text);
        Assert.False(Menu.noti_root_shop.activeSelf);
        Assert.False(Menu.noti_root_Inventory.activeSelf);
        Assert.False(Menu.noti_root_spin.activeSelf);
        Assert.False(Menu.noti_root_Achievement.activeSelf);
        var music = AudioManager.instance.musicSource;
        Assert.True(music.isPlaying);
        Assert.Same(AudioManager.instance.homeMusic, music.clip);
        // Counted from the Home load, with 0.5 seconds already spent in FirstHome: no install flag
        // at 2.4 seconds, set by 2.6 seconds. Rule_LaterLaunchShowsBonusElseVipOnce finds popups
        // appearing in the same window.
        Host.Run(1.9f);
        Assert.False(UtilsGame.isInstall());
        Host.Run(0.2f);
        Assert.True(UtilsGame.isInstall());
        Assert.False(Menu.day21RewardManager.gameObject.activeSelf);
        Assert.False(Menu.vipManager.gameObject.activeSelf);
    }

    [Fact]
    public void Job04_ProgressTexts()
    {
        PlayerPrefs.SetInt("CURRENT_LEVEL", 7);
        PlayerPrefs.SetInt("StarGot", 17);
        PlayerPrefs.SetInt("LevelDiamondGot", 230);
        PlayerPrefs.SetFloat("EndlessTimer", 12.3456f);
        PlayerPrefs.SetInt("Killed", 41);
        PlayerPrefs.SetInt("EndlessDiamondGot", 90);
        LoadHome();
        // The endless timer is shown with two decimals and rounded, so 12.3456 becomes "12.35".
        Assert.Equal(new[] { "7", "17", "230", "12.35", "41", "90" }, new[] { Menu.txt_level_stoty, Menu.txt_star_story,
            Menu.txt_diamond_story, Menu.txt_timer_endless, Menu.txt_enemy_endless, Menu.txt_diamond_endless }.Select(t => t.text));
    }

    [Fact]
    public void Job05_Settings()
    {
        LoadHome();
        var control = Find<GameControl>();
        // The state of each toggle is read from the sprite name on its button's Image.
        string Sprite(string button) => Named(button).GetComponent<Image>().sprite.name;
        Assert.Equal(new[] { "SoundOn", "MusicOn", "NotificationOff", "EffectOff" },
            new[] { "SoundButton", "MusicButton", "NotificationButton", "EffectButton" }.Select(Sprite));
        control.SoundToggle();
        control.MusicToggle();
        control.NotificationToggle();
        control.EfffectToggle();
        Assert.Equal(new[] { "SoundOff", "MusicOff", "NotificationOn", "EffectOn" },
            new[] { "SoundButton", "MusicButton", "NotificationButton", "EffectButton" }.Select(Sprite));
        Assert.False(AudioManager.instance.isSound());
        Assert.False(AudioManager.instance.isMusic());
        Assert.True(UtilsGame.isNotification());
        Assert.True(UtilsGame.isEffectBlood());
        var effects = AudioManager.instance.effectSource;
        Assert.True(effects.mute);
        // Stopping the source first means isPlaying can only turn true because of TapSound. While
        // sound is off the source is muted and TapSound plays nothing.
        effects.Stop();
        AudioManager.instance.TapSound();
        Assert.False(effects.isPlaying);
        control.SoundToggle();
        AudioManager.instance.TapSound();
        Assert.True(effects.isPlaying && !effects.mute);
        // Turning music off stopped the music source, and turning it back on restarts playback.
        Assert.False(AudioManager.instance.musicSource.isPlaying);
        control.MusicToggle();
        Assert.True(AudioManager.instance.musicSource.isPlaying);
        Assert.Equal("MusicOn", Sprite("MusicButton"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Job06_Play(bool endless)
    {
        LoadHome();
        Find<GameMode>().SetMode(endless);
        // The scene change waits: Home is still active at 0.5 seconds and GamePlay by 1.5 seconds.
        // The mode chosen in Home carries over into GameSystem.gs.IsEndless.
        Menu.Loading(Named("LoadingGroup").GetComponent<CanvasGroup>());
        Host.Run(0.5f);
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
        Host.Run(1f);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Assert.Equal(endless, GameSystem.gs.IsEndless);
    }

    [Fact]
    public void Job07_PanelsAndPopups()
    {
        NoPopups();
        LoadHome();
        var home = Menu.homeUICanvas;
        Menu.showShopUI(Menu.shopUICanvas);
        Host.Run(0.3f);
        // The shop fades within 0.3 seconds. The inventory takes 0.6 seconds and swaps visibility
        // with the home canvas both ways.
        Assert.Equal((1f, true), (Menu.shopUICanvas.alpha, Menu.shopUICanvas.blocksRaycasts));
        Menu.CloseShopToHome();
        Host.Run(0.3f);
        Assert.Equal((0f, false), (Menu.shopUICanvas.alpha, Menu.shopUICanvas.blocksRaycasts));
        Menu.showInventory(Find<InventoryManager>());
        Host.Run(0.6f);
        Assert.Equal((1f, true, 0f, false), (Menu.inventoryCanvas.alpha, Menu.inventoryCanvas.blocksRaycasts, home.alpha, home.blocksRaycasts));
        Menu.CloseInvetoryGame();
        Host.Run(0.6f);
        Assert.Equal((0f, false, 1f, true), (Menu.inventoryCanvas.alpha, Menu.inventoryCanvas.blocksRaycasts, home.alpha, home.blocksRaycasts));
        Menu.Setting(true);
        Host.Run(0.3f);
        Assert.Equal((1f, true), (Menu.SettingUI.alpha, Menu.SettingUI.blocksRaycasts));
        // Closing settings and hiding the avatar run together, and both are done within 0.8
        // seconds.
        Menu.Setting(false);
        Menu.ToggleAvatar(false);
        Host.Run(0.8f);
        Assert.Equal((0f, false, 0f, false), (Menu.SettingUI.alpha, Menu.SettingUI.blocksRaycasts, Menu.avatar.alpha, Menu.avatar.blocksRaycasts));
        Menu.ToggleAvatar(true);
        Host.Run(0.8f);
        Assert.Equal((1f, true), (Menu.avatar.alpha, Menu.avatar.blocksRaycasts));
        Menu.showSpin();
        Host.Run(0.8f);
        // Opening the spin popup hides the home canvas and the avatar, and closing it brings both
        // back.
        Assert.True(Menu.spinPopup.gameObject.activeSelf);
        Assert.Equal((0f, false, 0f), (home.alpha, home.blocksRaycasts, Menu.avatar.alpha));
        Menu.spinPopup.CloseDialog();
        Menu.CloseSpin();
        Host.Run(0.8f);
        Assert.False(Menu.spinPopup.gameObject.activeSelf);
        Assert.Equal((1f, true, 1f), (home.alpha, home.blocksRaycasts, Menu.avatar.alpha));
        // Each pair is an opener and the popup component it should activate. Each popup must carry
        // a PopupManager, whose child is scaled.
        var popups = new (Action open, Component popup)[] { (Menu.showLeaderboarder, Menu.leaderboardManager), (Menu.showVipManger, Menu.vipManager),
            (Menu.showAchievement, Menu.achievementManager), (Menu.showSaleManager, Menu.saleManager), (Menu.show21DayReward, Menu.day21RewardManager),
            (Menu.showVideoReward, Menu.videoReward) };
        foreach (var (open, popup) in popups)
        {
            var window = popup.GetComponent<PopupManager>();
            open();
            Assert.True(popup.gameObject.activeSelf);
            // Popups open at scale 0 and reach scale 1, to three decimals, within 0.4 seconds.
            // After CloseDialog and another 0.4 seconds the popup object is inactive.
            Assert.Equal(0f, window.child.transform.localScale.x);
            Host.Run(0.4f);
            Assert.Equal(1f, window.child.transform.localScale.x, 3);
            window.CloseDialog();
            Host.Run(0.4f);
            Assert.False(popup.gameObject.activeSelf);
        }
        // A popup closed by scaling its root shows at full scale when opened again.
        var vip = Menu.vipManager.GetComponent<PopupManager>();
        // With MOVE_NO_BG the dialog is closed by scaling the popup's own root, which the existing
        // note explains must be back at 1 on reopening.
        vip.typer = PopupManager.TYPER_DIALOG.MOVE_NO_BG;
        Menu.showVipManger();
        vip.CloseDialog();
        Host.Run(0.4f);
        Menu.showVipManger();
        Assert.Equal((true, 1f), (vip.gameObject.activeSelf, vip.transform.localScale.x));
    }

    [Fact]
    public void Job08_ShopLists()
    {
        // fist2 is recorded as owned before Home loads, so its row must render in the owned state.
        UtilsGame.setOwner("fist2");
        NoPopups();
        LoadHome();
        var shop = Find<ShopManager>();
        shop.OpenHatShop();
        Host.Run(0.1f);
        var tab = shop.Shop;
        Assert.Equal(new[] { "TabOff", "TabOn", "TabOff" }, new[] { tab.WeaponShopButton, tab.HatShopButton, tab.DiamondShopButton }.Select(b => b.sprite.name));
        // The Info panel is shown next to the weapon and hat tabs. The diamond tab hides it and
        // turns the preview camera off.
        Assert.Equal((0f, 1f, 0f, 1f), (tab.WeaponShop.alpha, tab.HatShop.alpha, tab.DiamondShop.alpha, tab.Info.alpha));
        Assert.Equal((false, true, false), (tab.WeaponShop.blocksRaycasts, tab.HatShop.blocksRaycasts, tab.DiamondShop.blocksRaycasts));
        shop.OpenDiamondShop();
        Host.Run(0.1f);
        Assert.Equal("TabOn", tab.DiamondShopButton.sprite.name);
        Assert.Equal((0f, 0f, 1f, 0f), (tab.WeaponShop.alpha, tab.HatShop.alpha, tab.DiamondShop.alpha, tab.Info.alpha));
        Assert.False(Menu.PreviewCamera.activeSelf);
        shop.OpenWeaponShop();
        Host.Run(0.1f);
        Assert.Equal((1f, 0f, 0f, 1f), (tab.WeaponShop.alpha, tab.HatShop.alpha, tab.DiamondShop.alpha, tab.Info.alpha));
        Assert.True(tab.WeaponShop.blocksRaycasts);

        // Only active children of the scroller are counted. There are 16 of them, mixing category
        // headers such as cells 0 and 3 with item rows.
        var cells = tab.WeaponShop.GetComponent<TabManager>().scroller.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
        Assert.Equal(16, cells.Count);
        Assert.Equal("UNLOCK ITEM WITH WATCH VIDEO ADS", cells[0].GetComponent<ShopViewHeader>().categoryText.text);
        Assert.Equal("UNLOCK ITEM WITH DIAMOND", cells[3].GetComponent<ShopViewHeader>().categoryText.text);
        // Cell 2 has only two of its three row views active, a row that is not full.
        Assert.Equal(new[] { true, true, false }, cells[2].GetComponent<ShopCellView>().rowCellViews.Select(r => r.gameObject.activeSelf));
        var free = Row("fist1").componetUI;
        Assert.Equal(("Hand Wraps", "0/2", "WATCH", true, false), (free.WeaponNameText.text, free.ProgressText.text, free.ButtonBuyText.text, free.root_free.activeSelf, free.root_buy.activeSelf));
        var buy = Row("dagger0").componetUI;
        // The price text carries a leading space, so 500 is shown as " 500".
        Assert.Equal(("Rusty Dagger", " 500", "BUY", true), (buy.WeaponNameText.text, buy.PriceText.text, buy.ButtonBuyText.text, buy.root_buy.activeSelf));
        var owned = Row("fist2").componetUI;
        // An owned item shows "Owned" on a red, non-interactable button.
        Assert.Equal(("Owned", "RedButton", false), (owned.ButtonBuyText.text, owned.ButtonBuy.sprite.name, owned.ButtonBuy.GetComponent<Button>().interactable));
        Assert.Equal("0/2", Row("wolf").componetUI.ProgressText.text);
    }

    [Fact]
    public void Job09_BuyWithDiamonds()
    {
        // 450 diamonds buys fist2 exactly, so the balance drops to 0. Rule_BuyWithTooFewDiamonds
        // checks that 449 fails.
        PlayerPrefs.SetInt(Key("USER_CURRENT_DIAMOND"), 450);
        NoPopups();
        LoadHome();
        var row = Row("fist2");
        // On a diamond-priced item, WatchVideoAds opens a Yes/No confirmation instead of counting
        // a video.
        row.WatchVideoAds();
        Host.Run(0.2f);
        Assert.True(Menu.dialog.gameObject.activeSelf);
        Assert.True(Menu.dialog.YesOrNo.activeSelf);
        Assert.Equal("Are you want to buy Brass Knuckles?", Menu.dialog.Message.text);
        // Confirming takes the diamonds, updates the label, records ownership in both prefs and
        // the inventory, equips the weapon and saves it as currentWeapon.
        Menu.dialog.DialogConfirm();
        Assert.Equal("Brass Knuckles is bought!", Menu.dialog.Message.text);
        Assert.True(Menu.dialog.OK.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt(Key("USER_CURRENT_DIAMOND")));
        Assert.Equal("0", Menu.txt_dimond.text);
        Assert.True(UtilsGame.isOwner("fist2"));
        Assert.True(Owns("fist2"));
        Assert.Equal("fist2", ItemManager.instance.currentWeapon.ID);
        Assert.Equal("fist2", PlayerPrefs.GetString("currentWeapon"));
        Assert.Equal("Owned", row.componetUI.ButtonBuyText.text);
    }

    [Fact]
    public void Job10_UnlockWithVideos()
    {
        NoPopups();
        LoadHome();
        var row = Row("fist1");
        row.WatchVideoAds();
        Assert.Equal("1/2", row.componetUI.ProgressText.text);
        // Each watch adds one to a per-item counter saved under the item ID followed by
        // "_ADS_TIMES".
        Assert.Equal(1, PlayerPrefs.GetInt("fist1_ADS_TIMES"));
        Assert.False(UtilsGame.isOwner("fist1"));
        row.WatchVideoAds();
        // The second of the two required watches unlocks the item. The slider holds the raw count,
        // 2, not a fraction.
        Assert.Equal(("2/2", 2f, "Owned"), (row.componetUI.ProgressText.text, row.componetUI.ProgressSlider.value, row.componetUI.ButtonBuyText.text));
        Assert.True(UtilsGame.isOwner("fist1"));
        Assert.True(Owns("fist1"));
        // The scroller recycles the row for another item: it shows that item's own progress.
        row.SetData(Row("axe1")._rowData);
        Assert.Equal(("0/3", "WATCH"), (row.componetUI.ProgressText.text, row.componetUI.ButtonBuyText.text));
    }

    [Fact]
    public void Job11_PreviewAndInfo()
    {
        PlayerPrefs.SetString("currentWeapon", "sword1h1");
        PlayerPrefs.SetString("currentHat", "hat0");
        NoPopups();
        LoadHome();
        var items = ItemManager.instance;
        Row("thor").Preview();
        Row("fist2").Preview();
        Assert.Equal(("thor", "fist2"), (items.currentHat.ID, items.currentWeapon.ID));
        Assert.Same(items.currentHat.sprite, items.hatRenderer.sprite);
        // Preview changes the items worn now and the hat sprite, but leaves the saved
        // currentWeapon and currentHat untouched.
        Assert.Equal(("sword1h1", "hat0"), (PlayerPrefs.GetString("currentWeapon"), PlayerPrefs.GetString("currentHat")));
        // CancelPreview restores the saved hat0 and sword1h1 and resyncs the hat renderer.
        Find<ShopManager>().CancelPreview();
        Assert.Equal(("hat0", "sword1h1"), (items.currentHat.ID, items.currentWeapon.ID));
        Assert.Same(items.currentHat.sprite, items.hatRenderer.sprite);
        Row("wolf").Preview();
        // The hat tab's own CancelPreview undoes a hat preview as well.
        Find<ShopManager>().Shop.HatShop.GetComponent<TabManager>().CancelPreview();
        Assert.Equal("hat0", items.currentHat.ID);

        var info = Menu.inforManager;
        // Weapon info shows the weapon panel with damage and crit text, while hat info switches to
        // the hat panel with level and energy.
        Row("fist2").showInformation();
        Assert.True(info.gameObject.activeSelf);
        Assert.Equal((true, false), (info.rootWeapons.activeSelf, info.rootHat.activeSelf));
        Assert.Equal(("Brass Knuckles", "+1", "+3%"), (info.txt_name.text, info.txt_Damage.text, info.txt_CritChance_Weapons.text));
        Row("thor").showInformation();
        Assert.Equal((false, true), (info.rootWeapons.activeSelf, info.rootHat.activeSelf));
        Assert.Equal(("Lv: 1", "+240"), (info.txt_name.text, info.txt_Energy.text));
        info.gameObject.SetActive(false);
        Menu.showVipManger();
        Host.Run(0.1f);
        // Index 2 of the VIP list opens weapon info. Index 4 opens the no-item panel with its text
        // instead.
        Menu.vipManager.showInformation(2);
        Assert.True(info.gameObject.activeSelf);
        Assert.Equal(("Golden Claymore", "+6"), (info.txt_name.text, info.txt_Damage.text));
        Menu.vipManager.showInformation(4);
        Assert.Equal((true, false, "Hide all ads during game play"), (info.rootNoItem.activeSelf, info.rootItem.activeSelf, info.txt_content_NoItem.text));
    }

    [Fact]
    public void Rule_FirstLaunchSavesUnderIdentifierAndRestartGoesHome()
    {
        FirstHome(2.6f);
        var control = Find<GameControl>();
        control.SoundToggle();
        control.MusicToggle();
        control.NotificationToggle();
        control.EfffectToggle();
        Restart();
        // After the restart, PlayerPrefs hold 1 for install, 0 for both balances, 0 for sound and
        // music, and 1 for notification and blood effect. Every setting is saved as an int under
        // Key.
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 1, 1 }, new[] { "GAME_STICKMAN_INSTALL_", "USER_CURRENT_DIAMOND", "USER_CURRENT_SOUL",
            "GAME_STICKMAN_SOUND_", "GAME_STICKMAN_MUSIC_", "STICKMAN_Notification_", "STICKMAN_EFFECT_BLOOD_" }.Select(k => PlayerPrefs.GetInt(Key(k), -1)));
        // On a later launch, 25 seconds of Loading lead straight to Home, and the saved settings
        // are applied again: sprites flipped and music silent.
        Load(0, 25f);
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "SoundOff", "MusicOff", "NotificationOn", "EffectOn" },
            new[] { "SoundButton", "MusicButton", "NotificationButton", "EffectButton" }.Select(b => Named(b).GetComponent<Image>().sprite.name));
        Assert.False(AudioManager.instance.musicSource.isPlaying);
    }

    [Theory]
    [InlineData(1, false, false, true, true, false)]
    [InlineData(1, true, false, true, false, true)]
    [InlineData(0, false, false, true, false, true)]
    [InlineData(1, true, true, true, false, false)]
    [InlineData(1, true, false, false, false, false)]
    public void Rule_LaterLaunchShowsBonusElseVipOnce(int daysSinceClaim, bool viewed, bool vipBought, bool openApp, bool bonus, bool vip)
    {
        // Stores the bonus day as today's day of year minus the gap, so a gap of 0 means claimed
        // today.
        PlayerPrefs.SetInt(Key("DAY_STICKMAN_BONUS_"), DateTime.Today.DayOfYear - daysSinceClaim);
        UtilsGame.setViewDailyReward(viewed ? 1 : 0);
        if (vipBought) UtilsGame.setVIPManager(UtilsGame.Inapp_key_vip);
        UserObject.isOpenApp = openApp;
        LoadHome(2.4f);
        // At 2.4 seconds after Home loads no popup is up yet. The decision appears by 2.6 seconds.
        Assert.False(Menu.day21RewardManager.gameObject.activeSelf || Menu.vipManager.gameObject.activeSelf);
        Host.Run(0.2f);
        // From the cases: a gap of one day with the reward unviewed shows the bonus and leaves
        // isOpenApp true. Viewed, or a gap of 0, shows the VIP offer once and clears isOpenApp.
        // Owning VIP, or isOpenApp false, shows neither.
        Assert.Equal((bonus, vip, openApp && bonus), (Menu.day21RewardManager.gameObject.activeSelf, Menu.vipManager.gameObject.activeSelf, UserObject.isOpenApp));
    }

    [Theory]
    [InlineData(1000, 1, 0, 9, 2, 1, null, null, null, null)]
    [InlineData(1001, 2, 3, 10, 3, 1, "1", "1", "3", "2")]
    [InlineData(1001, 2, 3, 10, 3, 2, "1", "1", "3", "1")]
    public void Rule_BadgeCounts(int diamonds, int souls, int spins, int kills, int stars, int killLevel, string shop, string inventory, string spin, string achievements)
    {
        // Each threshold is met one step above the first case. 1000 diamonds, 1 soul, 9 kills and
        // 2 stars give no badges. 1001, 2, 10 and 3 give shop "1", inventory "1", spin "3" and
        // achievements "2". Raising the kill achievement to level 2 drops achievements to "1".
        PlayerPrefs.SetInt(Key("USER_CURRENT_DIAMOND"), diamonds);
        PlayerPrefs.SetInt(Key("USER_CURRENT_SOUL"), souls);
        UtilsGame.setEnemyDead(kills);
        UtilsGame.setStarAllGame(stars);
        UtilsGame.setLevelItemAchievement(1, killLevel);
        UserObject.notification_spin = spins;
        UserObject.levelCurrent = 1;
        LoadHome();
        Assert.Equal((diamonds.ToString(), souls.ToString()), (Menu.txt_dimond.text, Menu.txt_soul.text));
        // An inactive badge root maps to null, so the expected nulls mean the badge is hidden
        // rather than showing "0".
        string Badge(GameObject root, Text count) => root.activeSelf ? count.text : null;
        Assert.Equal((shop, inventory, spin, achievements), (Badge(Menu.noti_root_shop, Menu.txt_root_shop), Badge(Menu.noti_root_Inventory, Menu.txt_root_inventory),
            Badge(Menu.noti_root_spin, Menu.txt_root_spin), Badge(Menu.noti_root_Achievement, Menu.txt_root_Achievement)));
    }

    [Fact]
    public void Rule_BuyWithTooFewDiamonds()
    {
        // One diamond short of the 450 that Job09_BuyWithDiamonds spends.
        PlayerPrefs.SetInt(Key("USER_CURRENT_DIAMOND"), 449);
        NoPopups();
        LoadHome();
        var row = Row("fist2");
        row.WatchVideoAds();
        Menu.dialog.DialogConfirm();
        // Failure shows only the BoughtFailed panel and changes no balance, ownership, equipment
        // or button text.
        Assert.Equal("You have not enought diamond!", Menu.dialog.Message.text);
        Assert.Equal((true, false, false), (Menu.dialog.BoughtFailed.activeSelf, Menu.dialog.YesOrNo.activeSelf, Menu.dialog.OK.activeSelf));
        Assert.Equal(449, PlayerPrefs.GetInt(Key("USER_CURRENT_DIAMOND")));
        Assert.False(UtilsGame.isOwner("fist2") || Owns("fist2"));
        Assert.NotEqual("fist2", ItemManager.instance.currentWeapon.ID);
        Assert.Equal("BUY", row.componetUI.ButtonBuyText.text);
    }

    [Fact]
    public void Rule_VideoWatchesSavedPerItem()
    {
        NoPopups();
        LoadHome();
        Row("fist1").WatchVideoAds();
        Restart();
        LoadHome();
        // The single watch survived a restart on fist1 alone, and dagger1 stays at its own 0/2.
        Assert.Equal(("1/2", "0/2"), (Row("fist1").componetUI.ProgressText.text, Row("dagger1").componetUI.ProgressText.text));
        Row("fist1").WatchVideoAds();
        Row("fist1").WatchVideoAds();
        // Two more watches stop the count at 2, and after another restart the row reads as owned.
        Assert.Equal((2, 0), (PlayerPrefs.GetInt("fist1_ADS_TIMES"), PlayerPrefs.GetInt("dagger1_ADS_TIMES")));
        Restart();
        LoadHome();
        Assert.Equal(("2/2", "Owned"), (Row("fist1").componetUI.ProgressText.text, Row("fist1").componetUI.ButtonBuyText.text));
    }

    [Fact]
    public void Rule_CancelPreviewWithNothingSaved()
    {
        NoPopups();
        LoadHome();
        var items = ItemManager.instance;
        Row("thor").Preview();
        Row("fist2").Preview();
        Find<ShopManager>().CancelPreview();
        // With no saved weapon or hat, cancelling falls back to hat0 and sword1h1. The
        // null-conditional reads make a missing item fail the comparison instead of throwing.
        Assert.Equal(("hat0", "sword1h1"), (items.currentHat?.ID, items.currentWeapon?.ID));
        Assert.Same(items.currentHat.sprite, items.hatRenderer.sprite);
        Row("wolf").Preview();
        Find<ShopManager>().Shop.HatShop.GetComponent<TabManager>().CancelPreview();
        Assert.Equal("hat0", items.currentHat?.ID);
    }
}
