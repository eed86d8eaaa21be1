// Build index 2: the fight. GameMode, ConnectedDatabase and AudioManager come from the earlier scenes.
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using Spine.Unity;
using Spine.Unity.Modules;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void GamePlay()
    {
        var cam = MainCamera().gameObject.AddComponent<ProCamera2DShake>();
        Add<EventSystem>("EventSystem");

        // The HUD, its dialogs and panels.
        var canvas = Add<Canvas>("Canvas");
        var ui = Add<UIController>("UIController", canvas.transform);
        ui.ParentCanvas = canvas;
        ui.PlayUI = Add<CanvasGroup>("PlayUI", canvas.transform);
        ui.WinDialog = Group("WinDialog", canvas.transform);
        ui.FailDialog = Group("FailDialog", canvas.transform);
        ui.FadePanel = Group("FadePanel", canvas.transform);
        ui.PausePanel = Group("PausePanel", canvas.transform);
        ui.MissPanel = Group("MissPanel", canvas.transform);
        ui.InventoryUI = Group("InventoryUI", canvas.transform);
        ui.DiamondIcon = Obj("DiamondIcon", ui.PlayUI.transform).GetComponent<RectTransform>();
        ui.SoulIcon = Obj("SoulIcon", ui.PlayUI.transform).GetComponent<RectTransform>();
        ui.DiamondIcon.position = new Vector3(1700, 1000, 0);
        ui.SoulIcon.position = new Vector3(1500, 1000, 0);
        ui.starController = Fill(Add<StarController>("Stars", ui.WinDialog.transform));
        ui.starController.Star_01.alpha = ui.starController.Star_02.alpha = ui.starController.Star_03.alpha = 0;
        Set(ui, "m_HomeSceneName", "Home");
        Fill(ui);
        ui.TextComponent._bossText.gameObject.SetActive(false);
        var itemUI = Obj("ItemUI", canvas.transform).transform;

        // The player, its skeleton and what hangs on it.
        var player = Add<PlayerController>("Player");
        player.IsInGame = true;
        player.ForceEnemy = new Vector2(10, 5);
        player.gameObject.AddComponent<Rigidbody2D>();
        player.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2, 3);
        player.spine = Anim<SkeletonAnimation>("Spine", player.transform);
        player.playerPower = Anim<SkeletonAnimation>("Power", player.transform);
        player.playerItemActive = Anim<SkeletonAnimation>("ItemActive", player.transform);
        player.playerLighting = Anim<SkeletonAnimation>("Lighting", player.transform);
        player.soulEater = Anim<SkeletonAnimation>("SoulEater", player.transform);
        var power = Add<Image>("PowerButton", ui.PlayUI.transform);
        power.gameObject.AddComponent<Button>().interactable = false;
        player.powerManager = new PowerManager { PowerImage = power };
        Fill(Add<ButtonDelay>("SlashButton", ui.PlayUI.transform));
        player.fManager = Add<FloatTextManager>("FloatText", player.transform);
        var floating = Add<FloatingText>("FloatingText", null, false);
        floating._currentTransform = floating.transform;
        floating._currentText = floating.gameObject.AddComponent<TextMeshPro>();
        player.fManager.floatText = floating;
        Fill(player);
        Add<CharacterManager>("Character", player.transform).spine = player.spine;
        Equipment(Add<ItemManager>("ItemManager"), player.spine);

        var gs = Add<GameSystem>("GameSystem");
        gs.player = player;
        gs.MainCamera = cam;
        gs.combo = Fill(Add<ComboCount>("Combo", ui.PlayUI.transform));
        gs.buffDamage = Buff("BuffDamage", Item.ItemType.BuffDamage, ui.PlayUI.transform);
        gs.buffCrit = Buff("BuffCrit", Item.ItemType.BuffCrit, ui.PlayUI.transform);
        gs.buffHealth = Buff("BuffHealth", Item.ItemType.BuffEnergy, ui.PlayUI.transform);
        gs.buffRange = Buff("BuffRange", Item.ItemType.BuffRange, ui.PlayUI.transform);
        gs.buffShield = Obj("Shield", player.transform, false);
        gs.DiamondCollector = Add<CollectingEffectController>("DiamondCollector");
        gs.DiamondCollector.type = 1;
        gs.DiamondCollector.target = ui.DiamondIcon;
        gs.SoulCollector = Add<CollectingEffectController>("SoulCollector");
        gs.SoulCollector.target = ui.SoulIcon;

        var spawn = Add<SpawnSystem>("SpawnSystem");
        gs.SpawnSystem = spawn;
        spawn.CanSpawn = true;
        spawn.levels = Data<List<LevelData>>("Levels.json");
        for (int i = 0; i < 15; i++)
        {
            spawn.spawnPositions.Add(Obj("SpawnPosition" + (i + 1), spawn.transform).transform);
            spawn.spawnPositions[i].position = new Vector3(-10.5f + 1.5f * i, 0, 0);
        }
        Set(spawn, "alert", Obj("Alert", ui.PlayUI.transform, false));

        // The pools and their prefabs (inactive, as assets are).
        var enemy = Add<StickManEnemy>("StickManEnemy", null, false);
        enemy.spine = Anim<SkeletonAnimation>("Spine", enemy.transform);
        enemy.meshRenderer = enemy.spine.gameObject.AddComponent<MeshRenderer>();
        enemy.ragdoll = enemy.spine.gameObject.AddComponent<SkeletonRagdoll2D>();
        enemy.EnemyItem = new EnemyItem
        {
            hatSprite = Holder("Hat", enemy.spine.transform), weapon2hSprite = Holder("Weapon2h", enemy.spine.transform),
            weapon1Sprite = Holder("Weapon1", enemy.spine.transform), weapon2Sprite = Holder("Weapon2", enemy.spine.transform),
            fistweapon1Sprite = Holder("FistWeapon1", enemy.spine.transform), fistweapon2Sprite = Holder("FistWeapon2", enemy.spine.transform)
        };
        enemy.EnemyHealthBar = Fill(Add<SliderEnemy>("HealthBar", enemy.transform));
        Fill(enemy);
        Add<EnemyPool>("EnemyPool").EnemyPrefab = enemy;

        var item = Add<Item>("Item", null, false);
        item.gameObject.tag = "Item";
        item.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1, 1);
        item.spine = Anim<SkeletonAnimation>("Spine", item.transform);
        Fill(item);
        var icon = Anim<SkeletonGraphic>("ItemIcon", null).gameObject;
        icon.SetActive(false);
        var pool = Add<ItemPoolManager>("ItemPoolManager");
        pool.itemPrefab = item;
        pool.itemUIPrefab = icon;
        pool.itemPoolParent = itemUI;
    }

    static BuffItemControl Buff(string name, Item.ItemType type, Transform parent)
    {
        var buff = Fill(Add<BuffItemControl>(name, parent, false));
        buff.rwType = type;
        return buff;
    }
}
