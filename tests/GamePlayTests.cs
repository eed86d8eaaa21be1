using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

public class GamePlayTests : GameTest
{
    static class o { public static void WriteLine(string s) => System.IO.File.AppendAllText("/tmp/gp/out.txt", s + "\n"); }

    static void Play(bool endless)
    {
        LoadHome();
        Find<GameMode>().SetMode(endless);
        Find<MenuUIController>().Loading(Named("LoadingGroup").GetComponent<CanvasGroup>());
        Host.Run(1f);
    }

    [Fact]
    public void Probe()
    {
        Play(false);
        o.WriteLine(SceneManager.GetActiveScene().name);
        var s = Find<SpawnSystem>();
        var ui = Find<UIController>();
        for (int t = 0; t < 30; t++)
        {
            Host.Run(0.5f);
            o.WriteLine($"{Time.time:F1} state={GameSystem.gs.State} enemies={s.Enemies.Count} " + string.Join(",", s.Enemies.Select(e => $"{e.transform.position.x:F1}:{e.state}")) +
              $" lvl={ui.TextComponent._levelText.text} kill={ui.TextComponent._killedText.text} en={ui.TextComponent._energyText.text} time={ui.TextComponent._timeText.gameObject.activeSelf} player={GameSystem.gs.player.status} fail={ui.FailDialog.alpha}");
        }
    }
}
