// Test helper: starts the game as examples/Play does (Play.Start) on a new save, and gives input as a
// player would: taps through Input, buttons through onClick or pointer events, game time passing.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using IxlaTorGame.Tools.IAP;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class GameRun
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public static string NewSave() => Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    /// <summary>A new start of the player (a new process in real life): engine, singletons and plugins forgotten.</summary>
    public static void Start(string save)
    {
        EngineHost.Reset();
        UnityEngine.Random.InitState(0);   // each test draws the same numbers, whatever ran before it
        Assembly game = typeof(FightMgr).Assembly;
        foreach (Type t in game.GetTypes())
            for (Type b = t.BaseType; b != null; b = b.BaseType)
                if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(SingleClass<>))
                    b.GetField("mInstance", All).SetValue(null, null);
        ((IList)typeof(TimerCenter).GetField("timers", All).GetValue(null)).Clear();
        ((IList)typeof(DG.Tweening.DOTween).GetField("tweens", All).GetValue(null)).Clear();
        foreach (FieldInfo f in typeof(IxlatorIAPSDK).GetFields(All))
            if (f.GetValue(null) is IList list) list.Clear();
            else if (f.GetValue(null) is IDictionary dict) dict.Clear();
        typeof(IxlatorIAPSDK).GetField("nextPurchasePaid", All).SetValue(null, false);
        Play.Start(save);
    }

    /// <summary>Starts on the given save (a new one when null) and runs until Scene_Fight has started.</summary>
    public static FightMgr StartFight(string save = null)
    {
        Start(save ?? NewSave());
        for (int i = 0; i < 300 && !Fight(out _); i++) EngineHost.RunFrame();
        EngineHost.RunFrame();
        Fight(out FightMgr fight);
        return fight;
    }
    static bool Fight(out FightMgr fight)
    {
        fight = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Scene_Fight" ? GameObject.Find("MainCamera").GetComponent<FightMgr>() : null;
        return fight != null && (bool)typeof(MonoBehaviour).GetField("started", All).GetValue(fight);
    }

    public static void Seconds(float s) => EngineHost.Run(s);
    public static void Frames(int n) => EngineHost.RunFrames(n);

    /// <summary>A tap at a world point: pressed for one frame, then released.</summary>
    public static void Tap(Vector3 world)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(world);
        Input.SetMouse(true, screen);
        EngineHost.RunFrame();
        Input.SetMouse(false, screen);
        EngineHost.RunFrame();
    }

    public static void Click(string path) => GameObject.Find(path).GetComponent<Button>().onClick.Invoke();

    /// <summary>Presses a list row's button, holds it for the given frames, and releases it.</summary>
    public static void PressRow(string panel, string row, int holdFrames = 1)
    {
        GameObject button = GameObject.Find(panel).transform.Find("ScrollView/Viewport/Content/" + row + "/ButtonUpLevel").gameObject;
        ExecuteEvents.Execute(button, new PointerEventData(null), ExecuteEvents.pointerDownHandler);
        EngineHost.RunFrames(holdFrames);
        ExecuteEvents.Execute(button, new PointerEventData(null), ExecuteEvents.pointerUpHandler);
        EngineHost.RunFrame();
    }

    /// <summary>A save a previous run left: made by a first start, then the tutorial done (IsFirst 1), the level and these User columns ("column=value") written.</summary>
    public static string PlayedSave(int level, params string[] columns)
    {
        string save = NewSave();
        StartFight(save);
        PlayerPrefsMgr prefs = SingleClass<PlayerPrefsMgr>.Instance;
        prefs.UpdateWhichString("User", "IsFirst", "0", "1");
        prefs.UpdateWhichString("User", "Level", "0", level.ToString());
        foreach (string c in columns)
            prefs.UpdateWhichString("User", c.Substring(0, c.IndexOf('=')), "0", c.Substring(c.IndexOf('=') + 1));
        return save;
    }

    /// <summary>A BigDate as a number (groups of three digits, the last one lowest).</summary>
    public static long Number(BigDate d) => d.getbigDateS().Split(',').Aggregate(0L, (n, g) => n * 1000 + long.Parse(g));

    public static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, All).GetValue(o);
    public static object Call(object o, string method, params object[] args) => o.GetType().GetMethod(method, All).Invoke(o, args);
    public static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;
    public static Player Player => SingleClass<Player>.Instance;
    public static string Saved(string column) => SingleClass<PlayerPrefsMgr>.Instance.SelectStringValue("User", column, "0");
}
