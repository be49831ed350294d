// Jobs 1 (loading), 17 (network time), 18 (analytics), 19 (sound).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using IxlaTorGame.Tools.IAP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LoadingAndServicesTests
{
    static PlayerPrefsMgr Db => SingleClass<PlayerPrefsMgr>.Instance;

    /// <summary>As GameRun.StartFight, but NoOnLineMgr asks timeUrl (see AskTimeAt).</summary>
    static FightMgr StartFight(string timeUrl = null)
    {
        GameRun.Start(GameRun.NewSave());
        AskTimeAt(timeUrl);
        RunToFight();
        GameRun.Frames(3);
        return GameObject.Find("MainCamera").GetComponent<FightMgr>();
    }

    // After GameRun.Start: Scene_Fight's NoOnLineMgr asks timeUrl (by default a closed local port), never the fixed address.
    static void AskTimeAt(string timeUrl = null)
    {
        timeUrl ??= "http://127.0.0.1:" + FreePort() + "/";
        SceneManager.sceneLoaded += (scene, mode) => GameObject.Find("NoOnLine").GetComponent<NoOnLineMgr>().timeURL = timeUrl;
    }

    static void RunToFight()
    {
        for (int i = 0; i < 300 && SceneManager.GetActiveScene().name != "Scene_Fight"; i++) EngineHost.RunFrame();
    }

    static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    static void AssertDeviceTime(string s) =>
        Assert.InRange(DateTime.ParseExact(s, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), DateTime.UtcNow.AddSeconds(-30), DateTime.UtcNow.AddSeconds(1));

    // ---- 1. Loading ----

    [Theory]
    [InlineData(SystemLanguage.ChineseTraditional, LanguageType.Cn, "加载场景中...", "初始化数据中...", "去除广告")]
    [InlineData(SystemLanguage.Unknown, LanguageType.En, "Scene Loading...", "Data Initing...", "Remove Ads")]
    public void LoadingPreparesSaveDataAndPlayerThenOpensTheFight(SystemLanguage system, LanguageType language, string sceneText, string dataText, string noAdsName)
    {
        IxlatorIAPSDK.BannerShown = false;
        GameRun.Start(GameRun.NewSave());
        AskTimeAt();
        Application.systemLanguage = system;
        try
        {
            Transform loading = GameObject.Find("LodingMgr").transform;
            Text text = loading.Find("Text").GetComponent<Text>();
            Slider slider = loading.Find("Slider").GetComponent<Slider>();
            List<string> texts = new List<string>();
            float sceneSlider = 0;
            for (int i = 0; i < 300 && SceneManager.GetActiveScene().name != "Scene_Fight"; i++)
            {
                EngineHost.RunFrame();
                if (text.text == sceneText) sceneSlider = slider.value;
                if (!string.IsNullOrEmpty(text.text) && texts.LastOrDefault() != text.text) texts.Add(text.text);
            }

            Assert.Equal("Scene_Fight", SceneManager.GetActiveScene().name);
            Assert.Equal(language, SingleClass<GameInit>.Instance.CurLange);
            Assert.Equal(new[] { sceneText, dataText }, texts);
            Assert.Equal((1f, 4f, 3f), (sceneSlider, slider.maxValue, slider.value));
            // The save: User row, Recode table, default keys.
            Assert.Equal(22, Db.SelectAll(DatetTableType.User).Count);
            Assert.True(PlayerPrefs.HasKey("Table_Recode"));
            Assert.Equal((-1, true), (PlayerPrefs.GetInt("BuyDiamWhich"), PlayerPrefs.HasKey("FirstInTime")));
            // Tables in the system's language, the Player, the SDK, the face image.
            Assert.Equal(noAdsName, SingleClass<ShopJson>.Instance.shopDate.TheShopDates[0].Name);
            Assert.NotNull(SingleClass<QiangHuaJson>.Instance.qiangHuaDate);
            Assert.False(SingleClass<GkJson>.Instance.CurGkHpBig.IsZero());
            Assert.NotNull(SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[4]);
            Assert.NotNull(SingleClass<SmallBallJson>.Instance.smallBallJsonBig[20]);
            Assert.Equal(-1, (int)GameRun.Player.RelifeTimes);
            Assert.True(IxlatorIAPSDK.BannerShown);
            Assert.True(SingleClass<GameInit>.Instance.FaceDictionary.ContainsKey("face-1.png"));
        }
        finally
        {
            Application.systemLanguage = SystemLanguage.English;
        }
    }

    [Theory]
    [InlineData("1", 6, false)]   // a player past the tutorial: loaded as saved, NoAds keeps the banner off
    [InlineData("0", 0, true)]    // tutorial never finished: the save starts over
    public void LoadingReadsThePlayerFromTheSave(string isFirst, int level, bool banner)
    {
        string save = GameRun.PlayedSave(6, "IsFirst=" + isFirst, "NoAds=1");
        IxlatorIAPSDK.BannerShown = false;
        GameRun.Start(save);
        AskTimeAt();
        RunToFight();
        Assert.Equal("Scene_Fight", SceneManager.GetActiveScene().name);
        Assert.Equal(level, (int)GameRun.Player.Level);
        Assert.Equal(banner, IxlatorIAPSDK.BannerShown);
    }

    // ---- 17. Network time ----

    [Theory]
    [InlineData("2020-05-06 18:30:00", "2020-05-06 10:30:00")]   // server time (UTC+8) taken back to UTC
    [InlineData("<html>502 Bad Gateway</html>", null)]          // a web page: device time at once
    public void NetworkTimeComesFromTimeUrl(string answer, string expected)
    {
        int port = FreePort();
        using HttpListener server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        int asked = 0;
        Task.Run(async () =>
        {
            while (server.IsListening)
            {
                HttpListenerContext c = await server.GetContextAsync();
                asked++;
                c.Response.OutputStream.Write(Encoding.UTF8.GetBytes(answer));
                c.Response.Close();
            }
        });

        StartFight(timeUrl: "http://127.0.0.1:" + port + "/");
        string s = GameObject.Find("NoOnLine").GetComponent<NoOnLineMgr>().S;
        Assert.Equal(1, asked);
        if (expected != null) Assert.Equal(expected, s); else AssertDeviceTime(s);
    }

    [Fact]
    public void NetworkTimeFallsBackToDeviceTimeAfterTwoSeconds()
    {
        StartFight();   // timeURL: nothing listens there
        NoOnLineMgr noOnLine = GameObject.Find("NoOnLine").GetComponent<NoOnLineMgr>();
        GameRun.Seconds(1.5f);
        Assert.Equal("", noOnLine.S);
        GameRun.Seconds(0.6f);
        AssertDeviceTime(noOnLine.S);
    }

    // ---- 18. Analytics ----

    [Fact]
    public void PlayerActionsSendTheirAnalyticsEvents()
    {
        FightMgr fight = GameRun.StartFight(GameRun.PlayedSave(0));
        PlayerPrefs.SetString("FirstInTime", DateTime.UtcNow.AddDays(-3).ToString("yyyy-MM-dd HH:mm:ss"));
        GameRun.Tap(fight.BigBallList[0].transform.position);
        GameRun.Tap(fight.BigBallList[0].transform.position);   // not the first tap any more
        GameRun.Click("ButtonQiangHua");
        GameRun.PressRow("PanelQiangHuaScroll", "0");          // the first click boost of a first life: free
        Assert.Equal(new[] { "Process_1:Player:First_Tap", "Button:Boosters", "Button:Boosters:Click_Attack",
            "Ads:Video:Boosters:Click_Attack", "Ads:Day_Video:Day10004:Click_Attack", "Ads:User_Life:Video:10001" },
            IxlatorIAPSDK.AnalyticsEvents);
    }

    [Theory]
    [InlineData("Dplus", "Dplus")]
    [InlineData("Game", "Game")]
    [InlineData("back", "UmengDemo")]
    public void AnalyticsEntryStartsUmengAndItsButtonsLoadTheirScenes(string label, string scene)
    {
        GameRun.Start(GameRun.NewSave());
        List<string> log = new List<string>();
        Action<string, string, LogType> onLog = (message, stack, type) => log.Add(message);
        Application.logMessageReceived += onLog;
        new GameObject("AnalyticsEntry").AddComponent<AnalyticsEntry>();
        GUI.Click(label);
        EngineHost.RunFrame();
        Application.logMessageReceived -= onLog;
        Assert.Contains("Umeng.Analytics.Start", log);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    // ---- 19. Sound ----

    // The sources PlayMusci played (it sets playOnAwake false before Play).
    static AudioSource[] Played(GameObject go) => go.GetComponents<AudioSource>().Where(a => !a.playOnAwake).ToArray();

    [Fact]
    public void MusicMgrPlaysEffectsOnObjectsUnlessMutedOrDuringAnAd()
    {
        GameRun.StartFight();
        MusicMgr music = SingleClass<MusicMgr>.Instance;
        GameObject ball = new GameObject("ball");
        music.PlayMusci(ball, "bangbangtang");
        Assert.Single(Played(ball));

        GameObject hidden = new GameObject("hidden");
        hidden.SetActive(false);
        int sources = UnityEngine.Object.FindObjectsOfType<AudioSource>().Length;
        music.PlayMusci(hidden, "baozha1");   // an inactive object: played on a new object instead
        Assert.Empty(hidden.GetComponents<AudioSource>());
        Assert.Equal(sources + 1, UnityEngine.Object.FindObjectsOfType<AudioSource>().Length);

        music.PlayEffHa();
        music.PlayEffHa();   // ha1, then ha2
        Assert.Single(Played(GameObject.Find("ha1")));
        Assert.Single(Played(GameObject.Find("ha2")));

        GameObject duringAd = new GameObject("duringAd"), muted = new GameObject("muted");
        SingleClass<GameInit>.Instance.IsPlayeAds = true;
        music.PlayMusci(duringAd, "anniu");
        SingleClass<GameInit>.Instance.IsPlayeAds = false;
        music.IsPlay = false;
        music.PlayMusci(muted, "anniu");
        Assert.Empty(duringAd.GetComponents<AudioSource>());
        Assert.Empty(muted.GetComponents<AudioSource>());
    }

    [Fact]
    public void MusicMgrSwitchesAndChangesTheMainMusic()
    {
        GameRun.StartFight();
        MusicMgr music = SingleClass<MusicMgr>.Instance;
        AudioSource main = Camera.main.GetComponent<AudioSource>();
        music.ChangeMainMusic(1);
        Assert.Equal(("bg", true), (main.clip.name, main.isPlaying));
        music.OnOff();
        Assert.Equal((false, false), (music.IsPlay, main.isPlaying));
        music.ChangeMainMusic(0);   // muted: the clip is set, not played
        Assert.Equal(("bg", false), (main.clip.name, main.isPlaying));
        music.OnOff();
        Assert.Equal((true, true), (music.IsPlay, main.isPlaying));
    }
}
