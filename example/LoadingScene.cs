// Build index 0: the objects kept across scenes, the loading bar and the intro pages.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Loading()
    {
        MainCamera();
        Add<EventSystem>("EventSystem");

        var db = ScriptableObject.CreateInstance<DatabaseGame>();
        db.name = "DataBaseGame";
        var json = Data<JsonElement>("DataBaseGame.json");
        db.ItemsColor = json.GetProperty("ItemsColor").Deserialize<Color[]>(Json);
        db.Games = json.GetProperty("Games").Deserialize<List<ItemDataGame>>(Json);
        foreach (var item in db.Games)
        {
            item.sprite ??= Blank();
            item.sprite_shop ??= Blank();
        }
        Add<ConnectedDatabase>("ConnectedDatabase").databaseGame = db;
        Fill(Add<AudioManager>("AudioManager"));
        Fill(Add<AdsManager>("AdsManager"));
        Add<PluginController>("PluginController");

        var canvas = Add<Canvas>("Canvas").transform;
        var loading = Add<LoadSceneManager>("LoadingScreen", canvas);
        loading.Logo = Obj("Logo", loading.transform);
        loading.rootLoading = Add<Slider>("LoadingBar", loading.transform);
        loading.txtLoading = Add<CanvasGroup>("LoadingText", loading.transform);
        loading.rootPage = Group("Intro", canvas);

        var intro = loading.rootPage.gameObject.AddComponent<IntroManager>();
        intro.root_Intro = loading.rootPage;
        intro.mPage = new Image[3];
        for (int i = 0; i < 3; i++)
            intro.mPage[i] = Add<Image>("Page" + (i + 1), intro.transform);
        intro.btn_next = Add<Button>("Next", intro.transform);
        intro.btn_skip = Add<Button>("Skip", intro.transform);
        intro.loadingScene = Group("LoadingOverlay", canvas);
    }
}
