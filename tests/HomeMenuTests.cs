/*
 * Tests drive the Home scene through MenuUIController and its popups: each test writes wallet
 * values and PlayerPrefs keys, calls LoadHome, then runs the host for fixed times and checks UI
 * text, PlayerPrefs and UtilsGame getters. Wallet saves diamonds and souls through UserObject's
 * statics and UtilsGame's savers. Wheel opens the spin popup and then swaps UnityEngine.Random's
 * generator so the spin's draw of 1000 returns a chosen roll. Bonus seeds the day-bonus keys
 * before Home loads, so the calendar opens in a known state.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test inherits GameTest's fresh statics and its own prefs folder, so wallet values, keys and
/// owned items written here never carry over into another test.
/// </summary>
public class HomeMenuTests : GameTest
{
    static MenuUIController Menu => MenuUIController.instance;
    static int Diamonds => UtilsGame.GetDiamondUser();
    static int Souls => UtilsGame.GetSouls();
    static string Reward => Menu.rewardManager.txt_Content.text;
    /// <summary>
    /// Both keys end with Application.identifier: DayKey holds the day of year of the last claim
    /// and IndexKey the calendar index to claim next, as Job15 shows by reading today's DayOfYear
    /// and 3 after claiming index 2.
    /// </summary>
    static string DayKey => "DAY_STICKMAN_BONUS_" + Application.identifier;
    static string IndexKey => "DAY_BONUS_STICKMAN_SELECTED_" + Application.identifier;

    /// <summary>
    /// The savers take no argument, so each UserObject static is assigned before its saver is
    /// called; swapping the two lines would store the previous value.
    /// </summary>
    static void Wallet(int diamonds, int souls, params string[] owned)
    {
        UserObject.diamondUser = diamonds;
        UtilsGame.SetDiamondUser();
        UserObject.souls = souls;
        UtilsGame.SetUserSouls();
        // With no ids passed, nothing is marked owned here.
        foreach (var id in owned) UtilsGame.setOwner(id);
    }

    /// <summary>
    /// Slots are found by their display name (such as "Hatchet"), not by item id; First throws if
    /// no slot has that name.
    /// </summary>
    static ItemEmpty Slot(string name) => Find<InventoryManager>().lstSItem.First(s => s.name == name);
    /// <summary>
    /// Child names are sorted so the assertions don't depend on the order rows were created in.
    /// </summary>
    static string[] Names(Transform t) => t.Cast<Transform>().Select(c => c.name).OrderBy(n => n).ToArray();
    /// <summary>
    /// Named returns null when no active object has that name, and GetComponent then throws instead
    /// of returning a pack.
    /// </summary>
    static InappEmpty Pack(string name) => Named(name).GetComponent<InappEmpty>();

    // The wheel's roll, Random.Range(0, 1000), as the test gives it; other draws stay seeded.
    sealed class Roll : System.Random
    {
        /// <summary>
        /// Seeded with 1, so every draw except the wheel's repeats from run to run; only Next(1000)
        /// is overridden, e.g. Roll(850).Next(1000) gives 850 while Next(8) falls through to the
        /// seeded base.
        /// </summary>
        readonly int roll;
        public Roll(int roll) : base(1) => this.roll = roll;
        public override int Next(int max) => max == 1000 ? roll : base.Next(max);
    }

    static FortuneWheelManager Wheel(int roll)
    {
        Menu.showSpin();
        Host.Run(0.1f);
        // The generator is swapped only after the popup has run 0.1 s, so draws made while it
        // opens stay on the earlier generator and the spin itself gets the chosen roll.
        typeof(UnityEngine.Random).GetField("random", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Roll(roll));
        return Menu.spinPopup.GetComponent<FortuneWheelManager>();
    }

    // The angle the wheel rests at, as the sectors are placed (23, 68, 115, 155, 200, 250, 291, 335).
    static int Rest(FortuneWheelManager wheel) => (int)Math.Round(360 - wheel.Circle.transform.eulerAngles.z) % 360;

    static BonusManager Bonus(int daysAgo, int index)
    {
        // With daysAgo 1 the last claim is yesterday; with 0 today's bonus already counts as
        // taken.
        PlayerPrefs.SetInt(DayKey, DateTime.Today.DayOfYear - daysAgo);
        PlayerPrefs.SetInt(IndexKey, index);
        LoadHome();
        Menu.show21DayReward();
        Host.Run(0.5f);
        return Menu.day21RewardManager;
    }

    /// <summary>
    /// Returns the indices of matching days in ascending order, so results compare directly with
    /// int arrays.
    /// </summary>
    static int[] Where(BonusEmpty[] days, Func<BonusEmpty, bool> test) => Enumerable.Range(0, days.Length).Where(i => test(days[i])).ToArray();

    [Fact]
    public void Job12_Inventory()
    {
        Wallet(900, 0, "axe0", "thor");
        PlayerPrefs.SetString("currentWeapon", "axe0");
        PlayerPrefs.SetString("currentHat", "thor");
        LoadHome();
        var inv = Find<InventoryManager>();
        var u = inv.inforUser;
        string[] Totals() => new[] { u.txt_Damage.text, u.txt_Energy.text, u.txt_HitRange.text, u.txt_EnergySteal.text, u.txt_CritChance.text };
        // The five totals are damage, energy, hit range, energy steal and crit chance, with axe0
        // and thor equipped.
        Assert.Equal(new[] { "3", "465", "16", "3%", "4%" }, Totals());
        // Bought in the shop, Kunai is equipped: the inventory shows it on opening.
        Row("dagger2").WatchVideoAds();
        Host.Run(0.2f);
        // The purchase dialog is confirmed before the inventory reopens, so the totals below come
        // from the refreshed slots.
        Menu.dialog.DialogConfirm();
        Menu.showInventory(inv);
        Host.Run(0.6f);
        // Only weapon stats move: hit range 16 → 13, steal 3% → 7%, crit 4% → 7%, while damage and
        // energy stay as they were.
        Assert.Equal(new[] { "3", "465", "13", "7%", "7%" }, Totals());
        // Equipping Kunai hands EQUIPED over from Hatchet, whose button becomes usable again: one
        // weapon is equipped at a time.
        Assert.Equal(("EQUIP", true, "EQUIPED", false), (Slot("Hatchet").inventoryItemUI.EquipText.text, Slot("Hatchet").inventoryItemUI.EquipButton.interactable,
            Slot("Kunai").inventoryItemUI.EquipText.text, Slot("Kunai").inventoryItemUI.EquipButton.interactable));
        // Old Sword is listed although only axe0, thor and dagger2 were made owned in this test.
        Assert.Equal(new[] { "Hatchet", "Kunai", "Old Sword" }, Names(inv.WeaponContentsItem));
        Assert.Equal(new[] { "Thunder Helm" }, Names(inv.HatContentsItem));
        Assert.True(inv.WeaponPanel.activeSelf && !inv.HatPanel.activeSelf);
        inv.HatInventoryOpen();
        Assert.True(inv.HatPanel.activeSelf && !inv.WeaponPanel.activeSelf);
        Assert.Equal("TabOn", inv.btn_hats.sprite.name);
    }

    [Fact]
    public void Job13_Equip()
    {
        Wallet(0, 0, "axe0", "sword1h1", "thor");
        PlayerPrefs.SetString("currentWeapon", "sword1h1");
        LoadHome();
        ItemEmpty sword = Slot("Old Sword"), axe = Slot("Hatchet");
        Assert.Equal("EQUIPED", sword.inventoryItemUI.EquipText.text);
        // The hat is equipped first so the check at the end shows that equipping a weapon leaves
        // the hat equipped.
        Slot("Thunder Helm").ChangeItem();
        axe.ChangeItem();
        Host.Run(0.5f);
        // Equipping writes the currentWeapon key at once; the dialog and labels follow.
        Assert.Equal("axe0", PlayerPrefs.GetString("currentWeapon"));
        Assert.Equal(("EQUIPED", false), (axe.inventoryItemUI.EquipText.text, axe.inventoryItemUI.EquipButton.interactable));
        Assert.Equal(("EQUIP", true), (sword.inventoryItemUI.EquipText.text, sword.inventoryItemUI.EquipButton.interactable));
        Assert.Equal("Item Hatchet is equiped!", Menu.dialog.Message.text);
        Assert.Equal(new[] { "Hatchet", "Thunder Helm" }, Find<InventoryManager>().lstSItem.Where(s => s.inventoryItemUI.EquipText.text == "EQUIPED").Select(s => s.name).OrderBy(n => n));
        Assert.True(Menu.dialog.OK.activeSelf);
        Assert.Equal("3", Find<InventoryManager>().inforUser.txt_Damage.text);
    }

    [Fact]
    public void Job14_Upgrade()
    {
        Wallet(0, 0, "axe0");
        PlayerPrefs.SetString("currentWeapon", "axe0");
        LoadHome();
        var axe = Slot("Hatchet");
        // With no souls the upgrade button starts disabled.
        Assert.False(axe.inventoryItemUI.UpgradeButton.interactable);
        // Souls bought in Home enable the button when the inventory opens.
        Menu.BuyDiamodWithShop(Pack("SoulPack20"));
        Menu.showInventory(Find<InventoryManager>());
        Host.Run(0.6f);
        Assert.True(axe.inventoryItemUI.UpgradeButton.interactable);
        axe.UpgradeItem();
        Host.Run(0.6f);
        var p = axe.dataItem.parameter;
        // 20 − 17 shows that going from level 1 to level 2 costs 3 souls.
        Assert.Equal(17, Souls);
        Assert.Equal(2, PlayerPrefs.GetInt("axe0_level"));
        Assert.Equal((2f, 7f, 4f, 5f), (p.Damage, p.AttackRange, p.EnergySteal_WeaponsPercent, p.CritChance_WeaponsPercent));
        Assert.Equal("6(<color=#ff00ffff>+1</color>)", axe.inventoryItemUI.txt_HitRange.text);
        Assert.Equal(new[] { "StarOn", "StarOn", "StarOff" }, axe.inventoryItemUI.starManager.starManager.Take(3).Select(s => s.sprite.name));
        // At level 2 both the equipped weapon sprite and the slot icon are tinted blue.
        Assert.Equal(Color.blue, ItemManager.instance.weaponSpriteRenderers[0].color);
        Assert.Equal(Color.blue, axe.inventoryItemUI.ItemIcon.color);
        Assert.Equal("17", Find<InventoryManager>().inforUser.txt_HitRange.text);
        Assert.Equal("Item Hatchet is successfully level up!", Menu.dialog.Message.text);
        // A second upgrade raises the item's own stats by level 3's bonus, not the raised ones.
        axe.UpgradeItem();
        // Range goes 7 → 9, steal 4 → 9 and crit 5 → 10, while damage stays at 2; no Host.Run is
        // needed, since the stats change during the call.
        Assert.Equal((2f, 9f, 9f, 10f), (p.Damage, p.AttackRange, p.EnergySteal_WeaponsPercent, p.CritChance_WeaponsPercent));
        Assert.Equal("6(<color=#ff00ffff>+3</color>)", axe.inventoryItemUI.txt_HitRange.text);
    }

    [Fact]
    public void Job15_DailyBonus()
    {
        var bonus = Bonus(1, 2);
        var days = bonus.bonusEmpties;
        // Yesterday's claim with index 2 leaves day 2 as the only selectable day.
        Assert.Equal(new[] { 2 }, Where(days, d => d.isSelected));
        bonus.ClickedBonus(days[2]);
        Host.Run(0.5f);
        Assert.Equal(200, Diamonds);
        Assert.Equal("Congratulation! You have received 200 Diamond.", Reward);
        // Claiming pays 200 diamonds, shows the reward text and closes the calendar.
        Assert.False(bonus.gameObject.activeSelf);
        Assert.Equal((DateTime.Today.DayOfYear, 3), (PlayerPrefs.GetInt(DayKey), PlayerPrefs.GetInt(IndexKey)));
        Menu.show21DayReward();
        Host.Run(0.5f);
        // Reopened on the same day, no day is selectable, and clicks on the claimed day or the
        // next one change neither the wallet nor the index.
        Assert.Empty(Where(days, d => d.isSelected));
        bonus.ClickedBonus(days[2]);
        bonus.ClickedBonus(days[3]);
        Assert.Equal((200, 3), (Diamonds, PlayerPrefs.GetInt(IndexKey)));
    }

    [Theory]
    [InlineData(1, 3, 3, 3)]
    [InlineData(1, 21, 0, 0)]
    [InlineData(4, 3, 0, 0)]
    [InlineData(0, 3, -1, 3)]
    public void Rule_BonusCalendarDayCases(int daysAgo, int index, int today, int received)
    {
        var bonus = Bonus(daysAgo, index);
        var days = bonus.bonusEmpties;
        Assert.Equal(today < 0 ? new int[0] : new[] { today }, Where(days, d => d.isSelected));
        Assert.Equal(Enumerable.Range(0, received), Where(days, d => d.checkReceivedis.activeSelf));
        int savedDay = PlayerPrefs.GetInt(DayKey);
        // Clicking days other than today's changes neither key and pays nothing.
        bonus.ClickedBonus(days[5]);
        bonus.ClickedBonus(days[1]);
        Assert.Equal((savedDay, index, 0, 0), (PlayerPrefs.GetInt(DayKey), PlayerPrefs.GetInt(IndexKey), Diamonds, Souls));
        // When today is already claimed there is no day left to click.
        if (today < 0) return;
        bonus.ClickedBonus(days[today]);
        // Claiming advances the index by one and pays that day's diamod value, summed over
        // diamonds and souls because a day may pay either.
        Assert.Equal((today + 1, days[today].diamod), (PlayerPrefs.GetInt(IndexKey), Diamonds + Souls));
    }

    [Fact]
    public void Job16_FortuneWheel()
    {
        LoadHome();
        // One free spin is shown as "[1] FREE"; ClickedFree spends it and disables the free
        // button.
        UserObject.notification_spin = 1;
        var wheel = Wheel(850);
        Assert.Equal("[1] FREE", wheel.txt_timer.text);
        wheel.ClickedFree();
        Assert.Equal(("[0] FREE", false), (wheel.txt_timer.text, wheel.btn_free.interactable));
        // The run of 4.5 s lets the wheel stop and the reward popup open.
        Host.Run(4.5f);
        // Roll 850 lands at 155, the sector worth 500 diamonds.
        Assert.Equal(155, Rest(wheel));
        Assert.Equal(500, Diamonds);
        Assert.True(Menu.rewardManager.gameObject.activeSelf);
        Assert.Equal("Congratulation! You have received 500 Diamond.", Reward);
    }

    [Theory]
    [InlineData(499, 23, 100, 0, "", "You have received 100 Diamond.")]
    [InlineData(500, 291, 0, 20, "", "<color=#0077ff>20</color> Soul.")]
    [InlineData(799, 200, 0, 0, "", "<color=#5dff00>2</color> Spin Free.")]
    [InlineData(800, 155, 500, 0, "", "You have received 500 Diamond.")]
    [InlineData(949, 115, 0, 50, "", "<color=#0077ff>50</color> Soul.")]
    [InlineData(950, 250, 0, 0, "gandalf", "WIZARD HAT")]
    [InlineData(995, 335, 0, 0, "goku", "FIGHTER HAIR")]
    [InlineData(999, 68, 0, 0, "axe8", "STORM AXE")]
    public void Rule_WheelSectorPrizes(int roll, int angle, int diamonds, int souls, string item, string shown)
    {
        LoadHome();
        var wheel = Wheel(roll);
        // The video spin costs no diamonds, so with a starting wallet of 0 the totals afterwards
        // equal the prize alone.
        wheel.WatchVideoForSpin();
        Host.Run(4.5f);
        var reward = Menu.rewardManager;
        Assert.Equal(angle, Rest(wheel));
        Assert.Equal((diamonds, souls), (Diamonds, Souls));
        // Item prizes show on the item root's name label and other prizes on the content text;
        // Contains lets the check skip the "Congratulation!" prefix.
        Assert.Contains(shown, reward.rootItem.activeSelf ? reward.txt_name.text : reward.txt_Content.text);
        if (item != "")
            Assert.True(UtilsGame.isOwner(item) && (PlayerPrefs.GetString("currentHat") == item || PlayerPrefs.GetString("currentWeapon") == item));
    }

    [Theory]
    [InlineData(50, 50, 0, "Gold has expired.Please add Gold")]
    [InlineData(150, 50, 20, "Congratulation! You have received <color=#0077ff>20</color> Soul.")]
    public void Rule_TurnWheelForCoin(int diamonds, int left, int souls, string message)
    {
        Wallet(diamonds, 0);
        LoadHome();
        var wheel = Wheel(600);
        wheel.TurnWheelForCoin();
        // The diamond label drops before any time runs, so the cost is taken when the spin starts,
        // before it lands.
        Assert.Equal(left.ToString(), Menu.txt_dimond.text);
        Host.Run(4.5f);
        Assert.Equal((left, souls, message, true), (Diamonds, Souls, Reward, Menu.rewardManager.gameObject.activeSelf));
    }

    [Theory]
    [InlineData(5, 10, "This item is max level!")]
    [InlineData(1, 2, null)]
    public void Rule_UpgradeNeedsSoulsAndStopsAtLevel5(int level, int souls, string message)
    {
        Wallet(0, souls, "axe0");
        PlayerPrefs.SetInt("axe0_level", level);
        LoadHome();
        var axe = Slot("Hatchet");
        float range = axe.dataItem.parameter.AttackRange;
        Assert.False(axe.inventoryItemUI.UpgradeButton.interactable);
        axe.UpgradeItem();
        Host.Run(0.6f);
        // A refused upgrade leaves both the stored level and the live attack range as they were.
        Assert.Equal((level, range), (PlayerPrefs.GetInt("axe0_level"), axe.dataItem.parameter.AttackRange));
        if (message != null) Assert.Equal(message, Menu.dialog.Message.text);
        else Assert.Equal((souls, false), (Souls, Menu.dialog.gameObject.activeSelf));
    }

    [Fact]
    public void Rule_InforManagerUpgradeItem()
    {
        Wallet(0, 0, "axe0", "thor");
        LoadHome();
        ItemDataGame axe = Slot("Hatchet").dataItem, thor = Slot("Thunder Helm").dataItem;
        // Calling inforManager directly charges no souls (the wallet is 0), and five calls from
        // level 1 end at level 5, the cap seen in the max-level rule.
        for (int i = 0; i < 5; i++) Menu.inforManager.UpgradeItem(axe);
        var p = axe.parameter;
        Assert.Equal((5, 14f, 18f, 38f), (axe.Level, p.Damage, p.EnergySteal_WeaponsPercent, p.CritChance_WeaponsPercent));
        // Range is compared to 3 decimal places because 7.2 is not exact in float.
        Assert.Equal(7.2f, p.AttackRange, 3);
        Menu.inforManager.UpgradeItem(thor);
        Assert.Equal((2, 270f, 9f, 2f), (thor.Level, thor.parameter.Energy, thor.parameter.EnergySteal_HatPercent, thor.parameter.CritChance_HatPercent));
    }

    [Fact]
    public void Job17_VipPack()
    {
        LoadHome();
        Menu.showVipManger();
        Host.Run(0.5f);
        var vip = Menu.vipManager;
        Assert.Equal("COMBO VIP 01", vip.txt_name.text);
        Assert.StartsWith("- Iron Helm\n- Golden Claymore\n", vip.txt_content02.text);
        Assert.True(vip.btn_StartForFree.gameObject.activeSelf);
        vip.showInformation(1);
        Host.Run(0.5f);
        // Entry 1's info panel shows the energy line and hides damage.
        Assert.Equal((true, false), (Menu.inforManager.txt_Energy.gameObject.activeInHierarchy, Menu.inforManager.txt_Damage.gameObject.activeInHierarchy));
        vip.StarForFree();
        // A single frame after the trial starts, the reward text is still under half scale, so the
        // popup grows in rather than appearing at full size.
        Host.Step();
        Assert.InRange(Menu.rewardManager.txt_Content.transform.lossyScale.x, 0, 0.5f);
        Host.Run(0.5f);
        Assert.False(vip.gameObject.activeSelf);
        Assert.Equal("You have successfully tried", Reward);
        // The free trial gives 500 diamonds, turns off ads and marks the remove-ads pack Bought.
        Assert.Equal(("500", "Bought"), (Menu.txt_dimond.text, Pack("RemoveAdsPack").txt_usd.text));
        Assert.Equal(500, Diamonds);
        Assert.True(UtilsGame.isOwner("ironman") && UtilsGame.isOwner("sword2h0") && UtilsGame.GetRemovesAds());
        Assert.Equal(("ironman", "sword2h0"), (PlayerPrefs.GetString("currentHat"), PlayerPrefs.GetString("currentWeapon")));
        // Reloading Home still hides the free-start button, so the trial is kept in saved prefs
        // and not only in scene state.
        Load(1);
        Menu.showVipManger();
        Host.Run(0.5f);
        Assert.False(Menu.vipManager.btn_StartForFree.gameObject.activeSelf);
        Assert.Equal("Bought", Pack("RemoveAdsPack").txt_usd.text);
    }

    [Fact]
    public void Job18_SalePacks()
    {
        LoadHome();
        Menu.showSaleManager();
        Host.Run(0.5f);
        var sale = Menu.saleManager.GetComponent<SaleManager>();
        var pages = sale.pagerView;
        // Page 0 opens first with its buy button showing.
        Assert.True(pages[0].gameObject.activeSelf && !pages[1].gameObject.activeSelf && pages[0].btn_buy.gameObject.activeSelf);
        Assert.Equal(("IMPERIAL SET", "$13", "$10"), (pages[0].txt_name.text, pages[0].txt_money_old.text, pages[0].txt_money_new.text));
        sale.NextPager();
        Assert.True(pages[1].gameObject.activeSelf && !pages[0].gameObject.activeSelf);
        // Page 1 is the last one: the next button hides and the preview button shows.
        Assert.True(!sale.btn_next.gameObject.activeSelf && sale.btn_preview.gameObject.activeSelf);
        Menu.BuySalePackagerSet(pages[1]);
        Host.Run(0.5f);
        // The RAIDER SET pays 1800 diamonds and 180 souls, grants ragnar and axe6 and marks sale2
        // as bought.
        Assert.Equal((1800, 180), (Diamonds, Souls));
        Assert.True(UtilsGame.isOwner("ragnar") && UtilsGame.isOwner("axe6") && UtilsGame.isSaleManager("sale2"));
        Assert.Equal("You have successfully purchased the package sale [RAIDER SET]", Reward);
        Assert.False(sale.gameObject.activeSelf);
        Menu.showSaleManager();
        Host.Run(0.1f);
        // After reopening, the bought page hides its buy button while page 0 stays buyable.
        Assert.False(pages[1].btn_buy.gameObject.activeSelf);
        sale.PreviewPager();
        Assert.True(pages[0].gameObject.activeSelf && pages[0].btn_buy.gameObject.activeSelf);
    }

    [Fact]
    public void Job19_DiamondShop()
    {
        LoadHome();
        var diamonds = Pack("DiamondPack500");
        Assert.Equal(("500 DIAMONDS", "500", "0.99$"), (diamonds.txt_name.text, diamonds.txt_coin.text, diamonds.txt_usd.text));
        Assert.Equal(("1.99$", "Buy"), (Pack("RemoveAdsPack").txt_usd.text, Pack("RemoveAdsPack").img_Buy.sprite.name));
        Menu.BuyDiamodWithShop(Pack("RemoveAdsPack"));
        // The purchase completes during the call, without running time.
        Assert.True(UtilsGame.GetRemovesAds());
        Assert.Equal("You have successfully purchased", Reward);
        Assert.Equal(("Bought", "Bought"), (Pack("RemoveAdsPack").txt_usd.text, Pack("RemoveAdsPack").img_Buy.sprite.name));
    }

    [Fact]
    public void Rule_BuyDiamodWithShopIds()
    {
        LoadHome();
        string[] packs = { "RemoveAdsPack", "DiamondPack500", "DiamondPack1200", "DiamondPack3000", "SoulPack20", "SoulPack50", "SoulPack120", "SoulPack300" };
        // Totals add up: 500 + 1200 = 1700, + 3000 = 4700, and souls 20 + 50 + 120 + 300 = 490;
        // remove-ads stays on once the first pack is bought.
        int[] diamonds = { 0, 500, 1700, 4700, 4700, 4700, 4700, 4700 }, souls = { 0, 0, 0, 0, 20, 70, 190, 490 };
        for (int i = 0; i < packs.Length; i++)
        {
            Menu.BuyDiamodWithShop(Pack(packs[i]));
            // The pack id sits in the tuple so a failing step names its pack.
            Assert.Equal((packs[i], diamonds[i], souls[i], true), (packs[i], Diamonds, Souls, UtilsGame.GetRemovesAds()));
        }
        Assert.Equal(("4700", "490"), (Menu.txt_dimond.text, Menu.txt_soul.text));
    }

    [Fact]
    public void Job20_VideoReward()
    {
        LoadHome();
        UserObject.notification_spin = 0;
        Menu.WatchVideoAdsWithVideoReward(1);
        Assert.Equal((100, "Congratulation! You have received 100 Diamond."), (Diamonds, Reward));
        Menu.WatchVideoAdsWithVideoReward(2);
        Assert.Equal((3, "Congratulation! You have received <color=#0077ff>3</color> Soul."), (Souls, Reward));
        Menu.WatchVideoAdsWithVideoReward(3);
        // Reward 3 adds a free spin and shows the spin badge with its count.
        Assert.Equal((1, true, "1"), (UserObject.notification_spin, Menu.noti_root_spin.activeSelf, Menu.txt_root_spin.text));
        Assert.True(Menu.rewardManager.gameObject.activeSelf);
    }

    [Fact]
    public void Job21_Leaderboard()
    {
        LoadHome();
        Menu.showLeaderboarder();
        Host.Run(1f);
        var board = Menu.leaderboardManager;
        // The template row itemLeader is skipped; it stays inactive while its 15 copies fill the
        // board.
        var rows = board.rootAddItem.Cast<Transform>().Where(t => t.gameObject != board.itemLeader)
            .Select(t => t.GetComponent<LeaderboardEmpty>()).ToArray();
        Assert.Equal(15, rows.Length);
        Assert.False(board.itemLeader.activeSelf);
        for (int i = 0; i < rows.Length; i++)
        {
            var r = rows[i];
            Assert.Equal(("User " + (i + 1), (i + 1) + "", (i + 1) + ""), (r.txt_name.text, r.txt_position.text, r.txt_level.text));
            Assert.Equal(i % 2 == 0 ? "RowEven" : "RowOdd", r.bg_item.sprite.name);
            // Every row ends with an 8×8 avatar texture even though HTTP cannot leave this
            // machine.
            Assert.Equal((8, 8), (r.avatar.sprite.texture.width, r.avatar.sprite.texture.height));
        }
    }

    [Fact]
    public void Job22_RewardPopupAndDialogs()
    {
        LoadHome();
        UserObject.notification_spin = 0;
        var reward = Menu.rewardManager;
        reward.gameObject.SetActive(true);
        // The reward setters credit the wallet as well as setting text: 50 diamonds and 5 souls
        // land in UtilsGame.
        reward.setDataRewardCoin(50);
        reward.setDataRewardSoul(5);
        Assert.Equal((50, 5, "Congratulation! You have received <color=#0077ff>5</color> Soul."), (Diamonds, Souls, Reward));
        reward.setDataRewardSpin(2);
        Assert.Equal((2, "Congratulation! You have received <color=#5dff00>2</color> Spin Free."), (UserObject.notification_spin, Reward));
        reward.setDataRewardMess("Hello");
        Assert.Equal(("Hello", true), (Reward, reward.rootMessenger.activeSelf));
        reward.setDataRewardItem(ConnectedDatabase.InsConnect.databaseGame.FindDataWithID("axe0"));
        Assert.True(reward.rootItem.activeSelf && !reward.rootMessenger.activeSelf);
        Assert.Equal(("HATCHET", "Congratulation! You have received item <color=#f44242>[HATCHET]</color>"), (reward.txt_name.text, reward.txt_content_item.text));
        reward.Close();
        Host.Run(0.3f);
        Assert.False(reward.gameObject.activeSelf);

        var dialog = Menu.dialog;
        // Each show call turns on exactly one button group of the shared dialog, and either closer
        // hides it; the InventoryManager statics drive the same Menu.dialog.
        var cases = new (Action show, string group, Action close)[] {
            (() => Menu.ShowConfirmDialog("m1"), "OK", Menu.CloseDialog),
            (() => Menu.ShowBoughtFailedDialog("m2"), "BoughtFailed", Menu.Cancel),
            (() => Menu.ShowBuyDialog("m3"), "YesOrNo", Menu.CloseDialog),
            (() => Menu.showBackToHome("m4"), "YesOrNo", Menu.Cancel),
            (() => InventoryManager.ShowConfirmDialog("m5"), "OK", InventoryManager.Cancel),
            (() => InventoryManager.ShowConfirmDialog("m6"), "OK", InventoryManager.CloseDialog) };
        for (int i = 0; i < cases.Length; i++)
        {
            cases[i].show();
            Host.Run(0.6f);
            var shown = string.Join(",", new[] { dialog.OK, dialog.YesOrNo, dialog.BoughtFailed }.Where(g => g.activeSelf).Select(g => g.name));
            // After 0.6 s the dialog has fully faded in to alpha 1 and carries its own message.
            Assert.Equal(("m" + (i + 1), cases[i].group, 1f), (dialog.Message.text, shown, dialog.GetComponent<CanvasGroup>().alpha));
            cases[i].close();
            Host.Run(0.6f);
            Assert.False(dialog.gameObject.activeSelf);
        }
    }
}
