using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as example/ does: a clean engine, an empty PlayerPrefs folder of the test's own,
/// and the start's scenes (build index 0 Loading, 1 Home, 2 GamePlay).
/// </summary>
public abstract class GameTest : IDisposable
{
    // No test reaches an outside address: HTTP (the leaderboard's avatars) goes to a closed port on this machine.
    [ModuleInitializer]
    internal static void NoOutsideAddress() => HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9", true);

    protected readonly string prefsFolder = Directory.CreateTempSubdirectory("prefs").FullName;

    protected GameTest()
    {
        // A new launch starts the game's static values (UserObject, GameStats ...) afresh: their
        // static initializers run again (a call through IL, since reflection runs one only once).
        foreach (var type in typeof(UserObject).Assembly.GetTypes().Where(t => t.Namespace == null && t.TypeInitializer != null && !t.IsGenericTypeDefinition))
        {
            var rerun = new DynamicMethod("rerun", null, null, type.Module, true);
            var il = rerun.GetILGenerator();
            il.Emit(OpCodes.Call, type.TypeInitializer);
            il.Emit(OpCodes.Ret);
            rerun.Invoke(null, null);
        }
        Host.Reset();
        Host.PlayerPrefsFolder = prefsFolder;
        Scenes.Register();
    }

    public void Dispose()
    {
        Host.Reset();
        Directory.Delete(prefsFolder, true);
    }

    /// <summary>Loads a scene by build index and runs the given time.</summary>
    protected static void Load(int index, float seconds = 0.5f)
    {
        SceneManager.LoadScene(index);
        Host.Run(seconds);
    }

    /// <summary>Home as a later launch finds it: Loading's objects kept, the install recorded.</summary>
    protected static void LoadHome(float seconds = 0.5f)
    {
        Load(0, 0.1f);
        UtilsGame.setInstall(true);
        Load(1, seconds);
    }

    /// <summary>The first active component of that type, as the start's `call` takes it.</summary>
    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    /// <summary>The shop row that lists this item.</summary>
    protected static ShopViewRow Row(string id) => UnityEngine.Object.FindObjectsOfType<ShopViewRow>().First(r => r._rowData != null && r._rowData.ID == id);

    /// <summary>The active object of that name.</summary>
    protected static GameObject Named(string name) =>
        UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
}
