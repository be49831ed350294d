// The start: does the Unity player's part and no more. It opens the loading scene (the object with
// LodingMgr), builds Scene_Fight's script-bearing objects when LodingMgr opens it (the scenes and
// prefabs are not in the repository), runs the frames and prints what the screen shows.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Play
{
    public const string TimeURL = "http://localhost:8765/cgi-bin/cgi_svrtime";

    // Usage: Play [seconds of game time, 60 by default]. The save folder is ./save.
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 60f;
        string save = Path.Combine(Environment.CurrentDirectory, "save");
        Debug.unityLogger.logEnabled = false;
        Start(save);
        EngineHost.Run(seconds);
        Console.WriteLine("save folder: " + save);
        Console.WriteLine(ScreenText());
        EngineHost.Quit();
    }

    /// <summary>Starts the game from the loading scene with its save in saveFolder, as the player opens it.</summary>
    public static void Start(string saveFolder)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.persistentDataPath = saveFolder;
        SceneManager.sceneLoaded += BuildScene;
        GameObject loading = new GameObject("LodingMgr");
        Slider slider = new GameObject("Slider").AddComponent<Slider>();
        Text text = new GameObject("Text").AddComponent<Text>();
        slider.transform.SetParent(loading.transform);
        text.transform.SetParent(loading.transform);
        LodingMgr lodingMgr = loading.AddComponent<LodingMgr>();
        SetField(lodingMgr, "slider", slider);
        SetField(lodingMgr, "text", text);
    }

    // Scene_Fight: the objects that carry scripts, named as the scripts find them.
    static void BuildScene(Scene scene, LoadSceneMode mode)
    {
        if (scene.name != "Scene_Fight") return;
        SingleClass<ResourseMgr>.Instance.SetPrefabTable(Prefabs());

        GameObject camera = new GameObject("MainCamera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<CameaScale>();
        new GameObject("TimerCenter").AddComponent<TimerCenter>();
        // The scene's setting for the network time points at this machine; with nothing there the
        // game falls back to the device time after 2 s.
        new GameObject("NoOnLine").AddComponent<NoOnLineMgr>().timeURL = TimeURL;

        Transform canvas = new GameObject("TheCanvas").AddComponent<Canvas>().transform;
        // The list panels: rows are named by their table index, header rows are not.
        Panel(canvas, "PanelBallScroll", 22, 12);
        Panel(canvas, "PanelHuaiKuaiScroll", 5);
        Panel(canvas, "PanelQiangHuaScroll", 12, 4, 8);
        Panel(canvas, "PanelShopScroll", 14, 4, 9);
        Panel(canvas, "PanelSetScroll", 1).GetChild(0).name = "1";

        Transform wall = Child(canvas, "PanelWall");
        foreach (string side in new[] { "Up", "Dwon", "Left", "Right" })
        {
            Transform w = Child(wall, "Wall" + side);
            w.gameObject.AddComponent<WallMgr>();
            Child(w, "HuaKuai" + side).gameObject.AddComponent<HuaKuaiMgr>();
        }
        Child(canvas, "ImageHand").gameObject.AddComponent<ImageHandMgr>();
        Child(GameObject.Find("PanelShopScroll").transform, "ImageDame").gameObject.AddComponent<ImageDameMgr>();

        // FightMgr last, as it finds the others by name in its Start.
        camera.AddComponent<FightMgr>();
    }

    static Transform Panel(Transform canvas, string name, int children, params int[] headers)
    {
        Transform panel = Child(canvas, name);
        panel.gameObject.AddComponent<ButtonSelfMgr>();
        Transform content = panel.Find("ScrollView/Viewport/Content");
        panel.Find("ScrollView").gameObject.AddComponent<ScrollRect>().content = (RectTransform)content;
        content.gameObject.AddComponent<ScrollViewContentSet>();
        int row = 0;
        for (int i = 0; i < children; i++)
        {
            if (Array.IndexOf(headers, i) >= 0)
            {
                Child(content, "Head" + i).Find("Text").gameObject.AddComponent<Text>();
                continue;
            }
            Child(Child(content, (row++).ToString()), "ButtonUpLevel").gameObject.AddComponent<Button>();
        }
        return content;
    }

    // The prefabs whose objects carry a game script or are tapped (layer "Game" with a collider).
    static Hashtable Prefabs()
    {
        Hashtable table = new Hashtable();
        foreach (string ball in new[] { "BigBall1", "BigBallO" })
            table["BigBall/" + ball] = Prefab(ball, null, true);
        table["TeShu/AdsBall"] = Prefab("AdsBall", typeof(AdsBallMgr), true);
        table["TeShu/InAdsBall"] = Prefab("InAdsBall", typeof(AdsBallMgr), true);
        table["TeShu/TeShu"] = Prefab("TeShu", typeof(teShuMgr), false);
        table["TeShu/SpritMiaoSha"] = Prefab("SpritMiaoSha", typeof(MiaoShaMgr), false);
        GameObject hp = Prefab("HP", null, false);
        Child(hp.transform, "TextHp").gameObject.AddComponent<TextHpMgr>();
        table["TeShu/HP"] = hp;
        for (int i = 0; i < 6; i++)
            table["Effects/bigBallClick" + i] = Prefab("bigBallClick" + i, typeof(ClickXiaoGuoMgr), false);
        return table;
    }

    static GameObject Prefab(string name, Type script, bool tapped)
    {
        GameObject go = EngineHost.Asset(new GameObject(name));
        if (tapped)
        {
            go.layer = LayerMask.NameToLayer("Game");
            go.AddComponent<CircleCollider2D>();
        }
        if (script != null) go.AddComponent(script);
        return go;
    }

    static Transform Child(Transform parent, string name)
    {
        Transform t = new GameObject(name).transform;
        t.SetParent(parent, false);
        return t;
    }

    static void SetField(object target, string name, object value) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>What the screen shows: the values and the texts of their labels.</summary>
    public static string ScreenText()
    {
        Player p = SingleClass<Player>.Instance;
        FightMgr fight = GameObject.Find("MainCamera").GetComponent<FightMgr>();
        return "level " + p.Level + " (label " + Label("TopTextLvValue") + ")\n"
            + "gold " + fight.GoldToShowText(p.Gold) + " (label " + Label("TopTextGoldValue") + ")\n"
            + "uncollected gold " + fight.GoldToShowText(p.NoCollectGold) + " (label " + Label("ButtonGold/Text") + ")\n"
            + "DPS " + fight.GoldToShowText(p.Dps) + " (label " + Label("BottomTextDpsValue") + ")\n"
            + "level HP " + fight.GoldToShowText(fight.GkHp) + " (label " + Label("BottomTextHpValue") + ")\n"
            + "diamonds " + p.Diam + " (label " + Label("ImageDiam/Text") + ")";
    }

    static string Label(string path) => GameObject.Find(path).GetComponent<Text>().text;
}
