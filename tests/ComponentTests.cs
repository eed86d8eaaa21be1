/*
 * Exercises single game components inside the simulated engine. Each case loads Home, builds the
 * component on a fresh object through Place, and advances simulated time with Host.Step (one
 * frame) or Host.Run (a span of seconds). It then asserts on transforms, UI values, scene loads,
 * events and game counters. Place fills fields and companion components while the object is
 * inactive and only then activates it. The expected numbers assume 60 frames a second, the rate
 * the FPS counter is expected to report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : GameTest
{
    // No scene of the start holds these components: each goes on a new object under a scene object,
    // its fields set before it wakes, as a scene file sets them.
    static T Place<T>(Transform parent, Action<T> set = null, params Type[] with) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        // In Unity's model the components of an inactive object are not woken, so keeping it off
        // lets set run before any start-up code reads the fields.
        go.SetActive(false);
        // With worldPositionStays false the child keeps its local values (zero offset, unit scale)
        // instead of being compensated for the parent's transform.
        go.transform.SetParent(parent, false);
        // Companion components are added ahead of T, so they already exist when T is added and
        // when it wakes; FPSCounter gets its Text this way.
        foreach (var t in with) go.AddComponent(t);
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        // Activating here, after set, is what wakes the component with its fields filled in.
        go.SetActive(true);
        return c;
    }

    /// <summary>
    /// A property, so each use looks the object up again; a scene reload replaces it.
    /// </summary>
    static Transform Menu => Named("Menu").transform;

    [Fact]
    public void Job35_FpsCounterAndMovers()
    {
        LoadHome();
        var fps = Place<FPSCounter>(Menu, null, typeof(Text));
        var bob = Place<UpAndDown>(Menu, c => { c.speed = 2; c.minY = 1; c.maxY = 2; });
        var back = Place<MoveBackground>(Menu, c => c.speed = 3);
        var sphere = Place<SM_TransSphere>(Menu, c => { c.U = c.V = true; c.scrollSpeed = 0.5f; }, typeof(MeshRenderer));
        var ys = new List<float>();
        // 90 frames of 1/60 s make 1.5 s; the height is sampled after every frame so the lowest
        // and highest seen can be checked against minY 1 and maxY 2.
        for (int f = 0; f < 90; f++) { Host.Step(); ys.Add(bob.transform.localPosition.y); }
        Assert.Equal("FPS: 60", fps.GetComponent<Text>().text);
        Assert.InRange(ys.Min(), 1f, 1.05f);
        Assert.InRange(ys.Max(), 1.95f, 2f);
        // At speed 3 leftward for 1.5 s the background ends at x -4.5, checked to one decimal.
        Assert.Equal(-4.5f, back.transform.localPosition.x, 1);
        var offset = sphere.GetComponent<MeshRenderer>().material.mainTextureOffset;
        // The offset is expected to be the clock times scrollSpeed wrapped into 0..1, e.g. 3.5 s
        // gives 1.75 and so 0.75; Time.time is used rather than 1.5 s so any time that ran before
        // placement counts too.
        Assert.Equal(Time.time * 0.5f % 1, offset.x, 3);
        // U and V are both on, so both axes carry the same offset.
        Assert.Equal(offset.x, offset.y);
    }

    [Fact]
    public void Job35_SmTimerHidesItsObject()
    {
        LoadHome();
        var timer = Place<SM_Timer>(Menu, c => c.timerEnd = 1);
        // With timerEnd 1 the object is still shown at 0.9 s and hidden once the clock passes 1 s
        // (1.1 s here).
        Host.Run(0.9f);
        Assert.True(timer.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.False(timer.gameObject.activeSelf);
        // Shown again by hand; the 0.5 s run below counts toward the timer unless it is restarted.
        timer.gameObject.SetActive(true);
        Host.Run(0.5f);
        // Enabled again, the component waits its full time from then on.
        timer.enabled = false;
        timer.enabled = true;
        // Only 0.6 s since re-enabling; had the earlier 0.5 s still counted, the total would be
        // 1.1 s and the object would already be hidden.
        Host.Run(0.6f);
        Assert.True(timer.gameObject.activeSelf);
        // The further 0.5 s makes 1.1 s from re-enabling, past the 1 s timer.
        Host.Run(0.5f);
        Assert.False(timer.gameObject.activeSelf);
    }

    [Fact]
    public void Job35_ReloadSceneOnKeyDown()
    {
        LoadHome();
        var menu = Find<MenuUIController>();
        Place<ReloadSceneOnKeyDown>(Menu);
        // Space is not the reload key, so after it the old controller still exists.
        Host.Key(KeyCode.Space);
        Host.Run(0.1f);
        // Compared with ==, which in Unity's object model treats a destroyed object as null, so
        // this asks whether the old scene's controller was destroyed.
        Assert.True(menu != null);
        Host.Key(KeyCode.R);
        Host.Run(0.1f);
        // After R the old controller is gone: the scene was loaded again.
        Assert.True(menu == null);
        // The reloaded scene is Home again, with a new controller.
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
        Assert.NotNull(Find<MenuUIController>());
    }

    [Fact]
    public void Job35_RelativeTextFollowsItsTarget()
    {
        LoadHome();
        var target = new GameObject("Target");
        target.transform.position = new Vector3(2, 1, 0);
        var offset = new Vector3(0, 40, 0);
        var label = Place<RelativeText>(Menu, c => { c.target = target; c.offset = offset; c.fullChase = true; });
        Host.Step();
        // The label sits at the target's screen point plus the offset; it is rechecked after the
        // target moves, so it must follow each frame rather than be set once.
        Assert.Equal(Camera.main.WorldToScreenPoint(target.transform.position) + offset, label.transform.position);
        target.transform.position = new Vector3(-3, 0, 0);
        Host.Step();
        Assert.Equal(Camera.main.WorldToScreenPoint(target.transform.position) + offset, label.transform.position);
        // With the target destroyed, the label is expected to remove itself within 0.05 s, three
        // frames.
        UnityEngine.Object.Destroy(target);
        Host.Run(0.05f);
        Assert.True(label == null);
    }

    [Fact]
    public void Job35_VerticalLayoutSizesToChildren()
    {
        LoadHome();
        var layout = Place<VerticalLayoutController>(Menu, c =>
        {
            c.Spacing = 10;
            // The rows are made inside set, while the layout's object is still inactive, so all
            // three are children before the layout wakes.
            foreach (var h in new[] { 100f, 50f, 30f })
            {
                var row = new GameObject("Row").GetComponent<RectTransform>();
                row.SetParent(c.transform, false);
                row.sizeDelta = new Vector2(300, h);
            }
        });
        // Heights 100 + 50 + 30 and two 10-unit gaps between three rows: 180 + 20 = 190, with no
        // spacing at the ends.
        Assert.Equal(190f, layout.GetComponent<RectTransform>().sizeDelta.y);
    }

    [Fact]
    public void Job35_WatchVideoToGetDamageDrains()
    {
        LoadHome();
        // With TimerFromStart 2 the fill drains from 1 to 0 over 2 s, so 1 s leaves 0.5.
        var video = Place<WatchVideoToGetDamage>(Menu, c => c.TimerFromStart = 2, typeof(Image));
        var image = video.GetComponent<Image>();
        Host.Run(1f);
        Assert.Equal(0.5f, image.fillAmount, 1);
        // Closed by a click and shown again, it drains from full.
        video.OnClick();
        video.gameObject.SetActive(true);
        Host.Run(1f);
        Assert.Equal(0.5f, image.fillAmount, 1);
        // 1 + 1.1 = 2.1 s is past the 2 s timer: the object hides itself and its fill reads 1
        // again.
        Host.Run(1.1f);
        Assert.False(video.gameObject.activeSelf);
        Assert.Equal(1f, image.fillAmount);
    }

    [Fact]
    public void Job35_UpdateCanvasVisibiltyFadesIn()
    {
        LoadHome();
        var group = Find<MenuUIController>().dialog.GetComponent<CanvasGroup>();
        // Both flags are cleared first so the end can prove the fade-in sets them again.
        group.interactable = group.blocksRaycasts = false;
        // With timeScale 0 scaled time stands still, yet the fade is expected to finish.
        Time.timeScale = 0;
        // Asking for hidden deactivates the group's object.
        Helpers.UpdateCanvasVisibilty(group, 2, false, true);
        Assert.False(group.gameObject.activeSelf);
        // The show call is repeated once per frame for 36 frames, 0.6 s, and must leave the group
        // visible at full alpha.
        for (int f = 0; f < 36; f++) { Helpers.UpdateCanvasVisibilty(group, 2, true, true); Host.Step(); }
        Assert.True(group.gameObject.activeSelf);
        Assert.Equal(1f, group.alpha);
        Assert.True(group.interactable && group.blocksRaycasts);
    }

    [Fact]
    public void Job35_KungfuBeltStarsAndStreaks()
    {
        LoadHome();
        var belt = Place<KungfuBelt>(Named("PreviewCharacter").transform, c =>
        {
            // The sprite renderers are placed as children of the belt and handed over before the
            // belt wakes.
            c.mainSrs = new[] { Place<SpriteRenderer>(c.transform), Place<SpriteRenderer>(c.transform) };
            c.altSrs = new[] { Place<SpriteRenderer>(c.transform) };
        });
        belt.SetMainColor(Color.red);
        belt.SetAltColor(Color.blue);
        Assert.All(belt.mainSrs, s => Assert.Equal(Color.red, s.color));
        Assert.Equal(Color.blue, belt.altSrs[0].color);

        var stars = Find<MenuUIController>().inforManager.starManager;
        foreach (var n in new[] { 3, 0, 7 })
        {
            stars.ShowStar(n);
            // Five star images: n below 5 lights the first n, 0 lights none and 7 lights all five.
            Assert.Equal(Enumerable.Range(0, 5).Select(i => i < n ? "StarOn" : "StarOff"), stars.starManager.Select(s => s.sprite.name));
        }

        var streaks = Place<KillStreaksManager>(Menu);
        // One frame runs before the lookups, so work the manager does on its first frame has
        // happened.
        Host.Step();
        // Streak maps a kill count to its title: 2, 5 and 30 have one; 6 has none and throws.
        Assert.Equal(("Double Kills", "Penta Kills", "Godlike"), (streaks.Streak(2), streaks.Streak(5), streaks.Streak(30)));
        Assert.Throws<KeyNotFoundException>(() => streaks.Streak(6));
    }

    [Fact]
    public void Job35_InputManagerTurnsClicksIntoAttacks()
    {
        LoadHome();
        // Both flags are set so the input manager sees a running game.
        Place<SceneManagerCustom>(Menu, c => c.gameStarted = c.inputStarted = true);
        Place<InputManager>(Menu);
        var sides = new List<int>();
        InputManager.AttackAction record = sides.Add;
        // OnAttackPressed is static and outlives this case; the finally removes the handler even
        // when an assertion fails, so later cases cannot add to this list.
        InputManager.OnAttackPressed += record;
        try
        {
            // x 1500 is expected to read as the right side (1) and x 300 as the left (-1).
            Host.Click(new Vector3(1500, 500, 0));
            Host.Click(new Vector3(300, 500, 0));
            Host.Run(0.2f);
            // Under timeScale 0 the third click must give nothing, so only two sides are recorded.
            Time.timeScale = 0;
            Host.Click(new Vector3(1500, 500, 0));
            Host.Run(0.2f);
            Assert.Equal(new[] { 1, -1 }, sides);
        }
        finally { InputManager.OnAttackPressed -= record; }
    }

    [Fact]
    public void Job35_ItemDetectorCollectsRewardsInRadius()
    {
        LoadHome();
        Find<GameMode>().SetMode(false);
        Find<MenuUIController>().Loading(Named("LoadingGroup").GetComponent<CanvasGroup>());
        Host.Run(1.5f);
        var player = GameSystem.gs.player;
        // The scene state is set to a started game, on an object beside the player.
        Place<SceneManagerCustom>(player.transform.parent, c => c.currentState = SceneManagerCustom.State.gameStarted);
        // 1 << 9 is the mask bit of layer 9, the layer every reward below is put on.
        Place<ItemDetector>(player.transform, c => { c.Radius = 2.5f; c.ItemMask = 1 << 9; });
        ItemReward Reward(float x, ItemReward.RewardType type)
        {
            var item = ItemPoolManager.instance.SpawnItem(player.transform.position + new Vector3(x, 0, 0), Item.ItemType.None);
            item.gameObject.layer = 9;
            var reward = item.gameObject.AddComponent<ItemReward>();
            reward._rewardType = type;
            return reward;
        }
        // At exactly 2.5 units the shield reward lies on the radius, so the boundary counts as
        // inside; the soul at -2.5 checks the other side and the one at 6 is out of reach.
        var shield = Reward(2.5f, ItemReward.RewardType.Shield);
        var soul = Reward(-2.5f, ItemReward.RewardType.Soul);
        // The soul reward carries 3 souls, so collecting it raises Soul_Collected by 3.
        soul.SetSoulsReward(new NpcAttributes { SoulsSpawn = 3 });
        var far = Reward(6f, ItemReward.RewardType.Soul);
        int souls = GameStats.Soul_Collected;
        Host.Run(0.1f);
        Assert.True(player.ShieldActivated);
        Assert.Equal(souls + 3, GameStats.Soul_Collected);
        Assert.True(shield.IsActivated && soul.IsActivated && !far.IsActivated);
        // Collected rewards are moved to x 9999, while the far one stays 6 units right of the
        // player.
        Assert.Equal((9999, 9999, 6), (shield.transform.position.x, soul.transform.position.x, far.transform.position.x - player.transform.position.x));
    }
}
