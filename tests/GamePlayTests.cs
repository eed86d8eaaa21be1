using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : GameTest
{
    static void W(string s) => System.IO.File.AppendAllText("/tmp/gp/out.txt", s + "\n");

    static void Play(bool endless)
    {
        LoadHome();
        Find<GameMode>().SetMode(endless);
        Find<MenuUIController>().Loading(Named("LoadingGroup").GetComponent<CanvasGroup>());
        Host.Run(1f);
    }

    static void Fight(float seconds)
    {
        var p = GameSystem.gs.player;
        for (int f = 0; f < seconds * 60; f++)
        {
            var e = GameSystem.gs.EnemyPoolSystem.pools.FirstOrDefault(x => x.gameObject.activeInHierarchy && x.MarkedForKill && x.state != StickManEnemy.State.Die);
            if (e != null && f % 6 == 0) Host.Click(new Vector3(e.transform.position.x > p.transform.position.x ? 1500 : 400, 500, 0));
            Host.Step();
        }
    }

    [Fact]
    public void Probe()
    {
        Play(false);
        var s = Find<SpawnSystem>();
        var ui = Find<UIController>();
        var p = GameSystem.gs.player;
        W($"range={p.GetAttackRange()} dmg={p.stats.damage} crit={p.GetCrit()} en={p.stats.energy} steal={p.stats.energySteal}");
        for (int t = 0; t < 40; t++)
        {
            Fight(0.5f);
            W($"{Time.time:F1} ts={Time.timeScale} state={GameSystem.gs.State} p={p.transform.position.x:F1} enemies={s.Enemies.Count} " + string.Join(",", s.Enemies.Select(e => $"{e.transform.position.x:F1}:{e.state}")) +
              $" lvl={ui.TextComponent._levelText.text} kill={ui.TextComponent._killedText.text} en={ui.TextComponent._energyText.text} combo={Find<ComboCount>().Count} power={p.powerManager.Power} player={p.status} win={ui.WinDialog.alpha} " +
              $" items={Find<ItemPoolManager>().pools.Count(i => i.gameObject.activeSelf)} prefs={PlayerPrefs.GetInt("CURRENT_LEVEL", -1)} star={PlayerPrefs.GetInt("StarGot", -1)} ld={PlayerPrefs.GetInt("LevelDiamondGot", -1)} dtext={ui.TextComponent._diamondBonusWinnerText.text} dia={UtilsGame.GetDiamondUser()}");
        }
    }
}
