// Build index 1: the menu with its shop, inventory and popups, and the character preview.
// ConnectedDatabase, AudioManager, AdsManager and PluginController come from the Loading scene.
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Home()
    {
        MainCamera();
        Add<EventSystem>("EventSystem");
        Add<GameMode>("GameMode");

        var menu = Add<MenuUIController>("Menu");
        var ui = menu.transform;
        menu.homeUICanvas = Add<CanvasGroup>("HomeCanvas", ui);
        menu.avatar = Add<CanvasGroup>("AvatarPanel", ui);
        menu.SettingUI = Group("SettingPanel", ui);
        Group("LoadingGroup", ui);
        menu.noti_root_Achievement = Obj("AchievementBadge", ui);
        menu.txt_root_Achievement = Add<Text>("AchievementCount", menu.noti_root_Achievement.transform);
        menu.noti_root_shop = Obj("ShopBadge", ui);
        menu.txt_root_shop = Add<Text>("ShopCount", menu.noti_root_shop.transform);
        menu.noti_root_Inventory = Obj("InventoryBadge", ui);
        menu.txt_root_inventory = Add<Text>("InventoryCount", menu.noti_root_Inventory.transform);
        menu.noti_root_spin = Obj("SpinBadge", ui);
        menu.txt_root_spin = Add<Text>("SpinCount", menu.noti_root_spin.transform);
        menu.achievemrntData = Data<AchievemrntDataScripts>("AchievementData.json");

        // Settings: each toggle's button and its sprite pair.
        var control = Add<GameControl>("GameControl");
        var setting = menu.SettingUI.transform;
        Set(control, "SoundImage", new[] { Add<Image>("SoundButton", setting) });
        Set(control, "MusicImage", new[] { Add<Image>("MusicButton", setting) });
        control.btn_EffectBlood = new[] { Add<Image>("EffectButton", setting) };
        control.btn_Notification = Add<Image>("NotificationButton", setting);
        control.spriteSound = Sprites("SoundOn", "SoundOff");
        control.spriteMusic = Sprites("MusicOn", "MusicOff");
        control.spritesNotification = Sprites("NotificationOff", "NotificationOn");
        control.spriteEffectBlood = Sprites("EffectOff", "EffectOn");

        // Dialogs and popups.
        var dialog = Add<ConfirmDialog>("Dialog", ui, false);
        dialog.gameObject.AddComponent<CanvasGroup>().alpha = 0;
        menu.dialog = Fill(dialog);
        var reward = Add<RewardManager>("RewardPopup", ui, false);
        reward._child = Obj("RewardContent", reward.transform).transform;
        reward.rootMessenger = Obj("RewardMessage", reward._child);
        reward.txt_Content = Add<Text>("RewardText", reward.rootMessenger.transform);
        reward.rootItem = Obj("RewardItem", reward._child);
        reward.txt_name = Add<Text>("RewardItemName", reward.rootItem.transform);
        reward.txt_content_item = Add<Text>("RewardItemText", reward.rootItem.transform);
        reward.avatar = Add<Image>("RewardItemIcon", reward.rootItem.transform);
        menu.rewardManager = Fill(reward);
        var info = menu.inforManager = Fill(Popup("InfoPopup", ui).gameObject.AddComponent<InforManager>());
        info.starManager = Stars("Stars", info.rootItem.transform);
        // Each text under the root that InforManager shows or hides with it.
        Under(info.rootNoItem, info.txt_content_NoItem);
        Under(info.rootItem, info.avatar, info.txt_content_Item, info.txt_name, info.rootHat.transform, info.rootWeapons.transform);
        Under(info.rootHat, info.txt_Energy, info.txt_EnergySteal_Hat, info.txt_CritChance_Hat, info.txt_Cooldown_Hat);
        Under(info.rootWeapons, info.txt_Damage, info.txt_HitRange, info.txt_EnergySteal_Weapons, info.txt_CritChance_Weapons, info.txt_Cooldown_Weapon);

        var board = menu.leaderboardManager = Popup("LeaderboardPopup", ui).gameObject.AddComponent<LeaderboardManager>();
        board.rootAddItem = Obj("LeaderboardList", board.transform).GetComponent<RectTransform>();
        var row = Fill(Add<LeaderboardEmpty>("LeaderboardRow", board.rootAddItem));
        row.spritesBackground = Sprites("RowEven", "RowOdd");
        board.itemLeader = row.gameObject;

        var vip = menu.vipManager = Popup("VipPopup", ui).gameObject.AddComponent<VipManager>();
        vip.empties = new List<VipEmpty> { Add<VipEmpty>("VipHat", vip.transform), Add<VipEmpty>("VipWeapon", vip.transform) };
        vip.empties.ForEach(e => e.starManager = Stars("Stars", e.transform));
        Fill(vip);
        menu.achievementManager = Popup("AchievementPopup", ui).gameObject.AddComponent<AchievementManager>();
        menu.videoReward = Popup("VideoRewardPopup", ui);

        // The 21 days: diamonds on odd days, souls on even ones, a daily weapon on day 7 and a daily hat on day 14.
        var daily = Popup("DailyBonusPopup", ui);
        var bonus = menu.day21RewardManager = Fill(daily.gameObject.AddComponent<BonusManager>());
        bonus.popupManager = daily;
        bonus.rewardManager = reward;
        bonus.inforManager = info;
        bonus.bonusEmpties = new BonusEmpty[21];
        for (int i = 0; i < 21; i++)
        {
            var day = bonus.bonusEmpties[i] = Fill(Add<BonusEmpty>("Day" + (i + 1), daily.child.transform));
            day.id = i + 1;
            day.sprites = Sprites("DayNormal", "DaySelected", "DayReceived");
            day.typer_bonus = i == 6 ? BonusEmpty.TYPER_BONUS.TYPE_WEAPON : i == 13 ? BonusEmpty.TYPER_BONUS.TYPE_HAT
                : i % 2 == 0 ? BonusEmpty.TYPER_BONUS.TYPE_DIAMOD : BonusEmpty.TYPER_BONUS.TYPE_SOUL;
            day.diamod = i == 6 || i == 13 ? 1 : i % 2 == 0 ? 50 * (i + 2) : 5 * (i + 1);
            day.idItem = i == 6 ? "dagger7" : i == 13 ? "ninja" : "";
        }

        // The fortune wheel: its eight sectors in the order the wheel reads them.
        var spin = menu.spinPopup = Popup("SpinPopup", ui);
        var wheel = spin.gameObject.AddComponent<FortuneWheelManager>();
        wheel.rewardManager = reward;
        wheel.spritesLight = Sprites("LightOn", "LightOff");
        wheel.lightSpin = new Image[8];
        for (int i = 0; i < 8; i++)
            wheel.lightSpin[i] = Add<Image>("Light" + (i + 1), spin.child.transform);
        Fill(wheel);
        foreach (var b in new[] { wheel.btn_free, wheel.btn_watchVideo, wheel.btn_withCoin })
            b.gameObject.AddComponent<Image>();
        var sectors = new (string name, SpinEmpty.TYPE_SPIN type, int coin, string item)[] {
            ("Diamond100", SpinEmpty.TYPE_SPIN.DIAMOND, 100, ""), ("Soul20", SpinEmpty.TYPE_SPIN.SOUL, 20, ""),
            ("FreeSpin2", SpinEmpty.TYPE_SPIN.SPIN, 2, ""), ("Diamond500", SpinEmpty.TYPE_SPIN.DIAMOND, 500, ""),
            ("Soul50", SpinEmpty.TYPE_SPIN.SOUL, 50, ""), ("WizardHat", SpinEmpty.TYPE_SPIN.HAT, 0, "gandalf"),
            ("FighterHair", SpinEmpty.TYPE_SPIN.HAT, 0, "goku"), ("StormAxe", SpinEmpty.TYPE_SPIN.WEAPON, 0, "axe8") };
        for (int i = 0; i < sectors.Length; i++)
        {
            var s = Fill(Add<SpinEmpty>(sectors[i].name, wheel.Circle.transform));
            s.id = i + 1;
            s.type_spine = sectors[i].type;
            s.coin = sectors[i].coin;
            s.idItem = sectors[i].item;
            wheel.spinEmpties.Add(s);
        }

        // Two sale packs, each a weapon and a hat of a package set.
        var salePopup = menu.saleManager = Popup("SalePopup", ui);
        var sale = salePopup.gameObject.AddComponent<SaleManager>();
        sale.pagerView = new[] {
            SalePage("SalePack1", salePopup.child.transform, new SaleVipObject { nameSale = "IMPERIAL SET",
                keyWeapon = "sword1h7", keyhat = "caesar", diamond = 3600, soul = 360, keyInapp = "sale1", moneyBuy = 10, starWeapon = 5, starHat = 5 }),
            SalePage("SalePack2", salePopup.child.transform, new SaleVipObject { nameSale = "RAIDER SET",
                keyWeapon = "axe6", keyhat = "ragnar", diamond = 1800, soul = 180, keyInapp = "sale2", moneyBuy = 5, starWeapon = 4, starHat = 4 }) };
        Fill(sale);

        // The preview character and what it wears.
        var hero = Add<PlayerController>("PreviewCharacter");
        hero.spine = Anim<SkeletonAnimation>("Spine", hero.transform);
        Fill(hero);
        Add<CharacterManager>("Character", hero.transform).spine = hero.spine;
        var items = Equipment(Add<ItemManager>("ItemManager"), hero.spine);

        // The inventory: owned items listed from two slot prefabs, weapons and hats on their own tabs.
        var inv = Add<InventoryManager>("InventoryCanvas", ui);
        menu.inventoryCanvas = inv.gameObject.AddComponent<CanvasGroup>();
        menu.inventoryCanvas.alpha = 0;
        menu.inventoryCanvas.blocksRaycasts = false;
        inv.IsHomeScene = true;
        inv.ItemSeedWP = InventorySlot("WeaponSlot");
        inv.ItemSeedHat = InventorySlot("HatSlot");
        inv.WeaponPanel = Obj("WeaponPanel", inv.transform);
        inv.HatPanel = Obj("HatPanel", inv.transform, false);
        inv.WeaponContents = inv.WeaponContentsItem = Obj("WeaponSlots", inv.WeaponPanel.transform).GetComponent<RectTransform>();
        inv.HatContents = inv.HatContentsItem = Obj("HatSlots", inv.HatPanel.transform).GetComponent<RectTransform>();
        inv.inforUser = Fill(Add<InforUserManager>("PlayerStats", inv.transform));
        inv.imgSprite = Sprites("TabOn", "TabOff");
        inv.dialog = dialog;
        Fill(inv);
        Add<InventorySystem>("InventorySystem", inv.transform).Inventory = inv;
        items.inventory = inv;

        // The shop: weapon and hat tabs fed to their scrollers, and the diamond shop's packs.
        var shop = Add<ShopManager>("ShopCanvas", ui);
        menu.shopUICanvas = shop.gameObject.AddComponent<CanvasGroup>();
        menu.shopUICanvas.alpha = 0;
        menu.shopUICanvas.blocksRaycasts = false;
        var tabs = Sprites("TabOn", "TabOff");
        shop.Shop = new ShopTab {
            TabOn = tabs[0], TabOff = tabs[1], WeaponShopButton = Add<Image>("WeaponTab", shop.transform),
            HatShopButton = Add<Image>("HatTab", shop.transform), DiamondShopButton = Add<Image>("DiamondTab", shop.transform),
            WeaponShop = Add<CanvasGroup>("WeaponShop", shop.transform), HatShop = Group("HatShop", shop.transform),
            DiamondShop = Group("DiamondShop", shop.transform), Info = Add<CanvasGroup>("ShopInfo", shop.transform) };
        var buttons = Sprites("GreenButton", "RedButton");
        shop.GreenButtton = buttons[0];
        shop.RedButton = buttons[1];
        shop.Inventory = inv;
        Tab(shop.Shop.WeaponShop, TabManager.TYPE_TAB.WEAPON);
        Tab(shop.Shop.HatShop, TabManager.TYPE_TAB.HAT);
        var packs = new (string name, int amount, string price)[] {
            ("RemoveAdsPack", 0, "1.99$"), ("DiamondPack500", 500, "0.99"), ("DiamondPack1200", 1200, "1.99"), ("DiamondPack3000", 3000, "4.99"),
            ("SoulPack20", 20, "0.99"), ("SoulPack50", 50, "1.99"), ("SoulPack120", 120, "3.99"), ("SoulPack300", 300, "7.99") };
        for (int i = 0; i < packs.Length; i++)
        {
            var pack = Add<InappEmpty>(packs[i].name, shop.Shop.DiamondShop.transform);
            pack.idInapp = i + 1;
            pack.valueDiamond = packs[i].amount;
            pack.NameInapp = i == 0 ? "Remove Ads" : packs[i].amount + (i < 4 ? " Diamonds" : " Souls");
            pack.valueUSD = packs[i].price;
            pack.sprite = Sprites("Bought", "Buy");
            Fill(pack);
            if (i == 0) pack.txt_name.text = "REMOVE ADS";
        }
        Fill(menu);
    }

    // A closed popup: PopupManager on the root, opening and closing its window child.
    static PopupManager Popup(string name, Transform parent)
    {
        var popup = Add<PopupManager>(name, parent, false);
        popup.child = Obj(name + "Window", popup.transform);
        return popup;
    }

    static Sprite[] Sprites(params string[] names)
    {
        var sprites = new Sprite[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            sprites[i] = Blank();
            sprites[i].name = names[i];
        }
        return sprites;
    }

    // Five star images and the full and empty star sprites.
    static StarManager Stars(string name, Transform parent)
    {
        var stars = Add<StarManager>(name, parent);
        stars.starSprite = Sprites("StarOn", "StarOff");
        stars.starManager = new Image[5];
        for (int i = 0; i < 5; i++)
            stars.starManager[i] = Add<Image>("Star" + (i + 1), stars.transform);
        return stars;
    }

    static ItemEmpty InventorySlot(string name)
    {
        var slot = Add<ItemEmpty>(name, null, false);
        slot.inventoryItemUI = null;
        Fill(slot).inventoryItemUI.starManager = Stars("Stars", slot.transform);
        return slot;
    }

    // A tab's TabManager on its group, with the scroller and the header and row prefabs (three slots a row).
    static void Tab(CanvasGroup group, TabManager.TYPE_TAB type)
    {
        var tab = group.gameObject.AddComponent<TabManager>();
        tab.typetab = type;
        tab.scroller = Add<EnhancedScroller>(group.name + "Scroller", group.transform);
        tab.headerCellViewPrefab = Fill(Add<ShopViewHeader>(group.name + "Header", null, false));
        var cells = Add<ShopCellView>(group.name + "Row", null, false);
        cells.rowCellViews = new ShopViewRow[3];
        for (int i = 0; i < 3; i++)
        {
            var slot = cells.rowCellViews[i] = Fill(Add<ShopViewRow>("Slot" + (i + 1), cells.transform));
            slot.componetUI.ButtonBuy.gameObject.AddComponent<Button>();
            slot.componetUI.PriceText.transform.SetParent(slot.componetUI.root_buy.transform);
            slot.componetUI.ProgressText.transform.SetParent(slot.componetUI.root_free.transform);
            slot.componetUI.ProgressSlider.transform.SetParent(slot.componetUI.root_free.transform);
        }
        tab.rowCellViewPrefab = cells;
    }

    static SaleEmpty SalePage(string name, Transform parent, SaleVipObject pack)
    {
        var page = Add<SaleEmpty>(name, parent);
        page.saleObject = pack;
        page.starWeapon = Stars("WeaponStars", page.transform);
        page.starHat = Stars("HatStars", page.transform);
        return Fill(page);
    }
}
