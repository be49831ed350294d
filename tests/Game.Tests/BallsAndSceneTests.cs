// Jobs 4 (small balls and paddle buffs), 13 (offline earnings), 14 (ad bubbles), 15 (tutorial) and
// 20 (the scene scripts and the DOTween samples).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BallsAndSceneTests : IDisposable
{
    // The host's network setting outlives a start: put back the stand-in's default after each test.
    public void Dispose() => Application.internetReachability = NetworkReachability.NotReachable;

    // A save that a first start made, the tutorial ended (IsFirst 1) and the given User columns
    // ("column=value") written; then the player starts again.
    static FightMgr StartWithSave(out string save, params string[] columns) => GameRun.StartFight(save = GameRun.PlayedSave(0, columns));
    static FightMgr StartWithSave(params string[] columns) => StartWithSave(out _, columns);

    static long Hp(GameObject big) => GameRun.Number(big.GetComponent<BigBallMgr>().bigBall.Hp);
    static string Gold(int n) => string.Join(",", Enumerable.Repeat("0", 26)) + "," + n;

    // The host delivers a collision of the small ball with another object, then a frame runs.
    static void Hit(GameObject ball, GameObject other)
    {
        Vector3 point = other.name.Contains("BigBall") ? other.transform.position : ball.transform.position;
        ball.SendMessage("OnCollisionEnter2D", new Collision2D(other, point));
        GameRun.Frames(1);
    }

    static Vector3 Step(GameObject ball)
    {
        Vector3 a = ball.transform.position;
        GameRun.Frames(3);
        return ball.transform.position - a;
    }

    static bool RunUntil(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 30 && !done(); i++) GameRun.Frames(1);
        return done();
    }

    // ---- job 4: small balls ----

    [Fact]
    public void SmallBallFliesEachPhysicsStepAndBouncesOffWalls()
    {
        FightMgr fight = GameRun.StartFight();
        GameObject ball = fight.SmallBallList[0];
        Vector3 d = Step(ball);
        // 3 frames at 30 fps are 5 physics steps of SmallMoveSpeed 0.2
        Assert.Equal(1f, d.magnitude, 3);

        Transform walls = fight.PanelWall.transform;
        GameObject side = walls.Find(d.x > 0 ? "WallRight" : "WallLeft").gameObject;
        Hit(ball, side);
        ball.SendMessage("OnCollisionStay2D", new Collision2D(side, ball.transform.position));   // still touching it a step later
        Hit(ball, walls.Find(d.y > 0 ? "WallUp" : "WallDwon").gameObject);
        Vector3 e = Step(ball);
        Assert.Equal(-d.x, e.x, 3);
        Assert.Equal(-d.y, e.y, 3);

        // a paddle on the side wall turns it back as well
        Hit(ball, walls.Find(e.x > 0 ? "WallRight/HuaKuaiRight" : "WallLeft/HuaKuaiLeft").gameObject);
        Assert.Equal(d.x, Step(ball).x, 3);
    }

    [Fact]
    public void BigBallHitDealsAttackAndPaddleBuffsMultiplyIt()
    {
        FightMgr fight = StartWithSave("HuaKuaiLevel=0,1,1,1,1");
        GameObject ball = fight.SmallBallList[0], big = fight.BigBallList[0];
        Transform walls = fight.PanelWall.transform;
        long hp = Hp(big);

        Hit(ball, big);   // ball 1: attack 2, as uncollected gold
        Assert.Equal(hp - 2, Hp(big));
        Assert.Equal(2, GameRun.Number(GameRun.Player.NoCollectGold));

        // right paddle: attack x (2 + level 1 x 0.1), its icon on for RightBuffTime (5 s, TimerCenter)
        Hit(ball, walls.Find("WallRight/HuaKuaiRight").gameObject);
        GameObject icon = ball.transform.Find("SmallBallBuff3").gameObject;
        Assert.True(icon.activeSelf);
        Hit(ball, big);
        Assert.Equal(hp - 6, Hp(big));
        GameRun.Seconds(5);
        Assert.False(icon.activeSelf);

        // up paddle: income x 2 (the attack is back to 2)
        Hit(ball, walls.Find("WallUp/HuaKuaiUp").gameObject);
        Hit(ball, big);
        Assert.Equal(hp - 8, Hp(big));
        Assert.Equal(2 + 4 + 4, GameRun.Number(GameRun.Player.NoCollectGold));

        // the right buff ended, so the next right paddle contact starts it again
        Hit(ball, walls.Find("WallRight/HuaKuaiRight").gameObject);
        Assert.True(icon.activeSelf);
    }

    [Fact]
    public void LeftPaddleGivesAreaDamageAndDownPaddleBrothers()
    {
        FightMgr fight = StartWithSave("HuaKuaiLevel=0,1,1,1,1");
        GameObject ball = fight.SmallBallList[0];
        Transform walls = fight.PanelWall.transform;
        // taps split the level's ball into two that lie side by side
        for (int i = 0; i < 50 && fight.BigBallList.Count(b => !b.GetComponent<BigBallMgr>().IsDeaded) < 2; i++)
            GameRun.Tap(fight.BigBallList.First(b => !b.GetComponent<BigBallMgr>().IsDeaded).transform.position);
        GameObject[] bigs = fight.BigBallList.Where(b => !b.GetComponent<BigBallMgr>().IsDeaded).ToArray();
        long hp0 = Hp(bigs[0]), hp1 = Hp(bigs[1]);

        // left paddle: the hit ball takes 2, the one beside it 2 x (1.5 + 0.1)
        Hit(ball, walls.Find("WallLeft/HuaKuaiLeft").gameObject);
        Hit(ball, bigs[0]);
        Assert.Equal(hp0 - 2, Hp(bigs[0]));
        Assert.Equal(hp1 - 3, Hp(bigs[1]));

        // down paddle: BrotherNums brothers fly from the ball; one hits for 2 x 0.5 and goes back to the pool
        Hit(ball, walls.Find("WallDwon/HuaKuaiDwon").gameObject);
        GameRun.Frames(4);
        Assert.Equal(4, fight.BroTherSmallBallList.Count);
        GameObject brother = fight.BroTherSmallBallList[0];
        Assert.NotEqual(Vector3.zero, Step(brother));
        Hit(brother, bigs[1]);
        Assert.Equal(hp1 - 4, Hp(bigs[1]));
        Assert.False(brother.activeSelf);
        Assert.Contains(brother, fight.BrotherSmallBallObjList);
    }

    [Fact]
    public void BrotherRecycledForASuperBallComesBackWithOneManager()
    {
        FightMgr fight = StartWithSave("HuaKuaiLevel=0,1,0,0,0", "SuperLevel=1,0,0,0,0,0,0,0,0");
        GameObject ball = fight.SmallBallList.First(b => b.GetComponent<SmallBallMgr>().Typetype == 0);
        GameObject super = fight.SmallBallList.First(b => b.GetComponent<SmallBallMgr>().Typetype == 1);
        GameObject down = fight.PanelWall.transform.Find("WallDwon/HuaKuaiDwon").gameObject;
        for (int k = 0; k < 6; k++) { Hit(ball, down); GameRun.Frames(4); }
        Assert.Equal(24, fight.BroTherSmallBallList.Count);
        Hit(super, down);   // over 20: a brother of ball 1 goes back to the pool
        GameRun.Frames(4);
        foreach (GameObject brother in fight.BroTherSmallBallList.Take(4).ToArray()) Hit(brother, fight.BigBallList[0]);
        Hit(ball, down);
        GameRun.Frames(4);
        Assert.All(fight.BroTherSmallBallList, b => Assert.Single(b.GetComponents<SmallBallMgr>()));
    }

    // ---- job 13: offline earnings ----

    static string Ago(double minutes) => DateTime.UtcNow.AddMinutes(-minutes).ToString("yyyy-MM-dd HH:mm:ss");

    [Fact]
    public void TwoHoursAwayShowOfflinePanelAndCollectAddsTheGold()
    {
        FightMgr fight = StartWithSave(out string save, "LastDate=" + Ago(120), "ClickTenBeiTime=10000");
        Transform panel = fight.NoOnlinePanel.transform;
        NoOnLineMgr noOnLine = GameObject.Find("NoOnLine").GetComponent<NoOnLineMgr>();
        Assert.True(RunUntil(() => panel.gameObject.activeSelf, 3));
        BigDate offline = GameRun.Get<BigDate>(noOnLine, "noOnlineGold");
        string full = fight.GoldToShowText(offline);
        // the time away ran the boost down: 10000 s - (120 - 1) min, less the seconds it has run since
        Assert.InRange((int)GameRun.Player.ClickTenBeiTime, 10000 - 119 * 60 - 3, 10000 - 119 * 60);

        // the label counts up; Collect shows when it is done
        GameRun.Seconds(0.2f);
        Assert.NotEqual(full, panel.Find("TextGold").GetComponent<Text>().text);
        Assert.False(panel.Find("ButtonYes").gameObject.activeSelf);
        GameRun.Seconds(2);
        Assert.Equal(full, panel.Find("TextGold").GetComponent<Text>().text);
        Assert.True(panel.Find("ButtonYes").gameObject.activeSelf);

        long gold = GameRun.Number(GameRun.Player.Gold);
        GameRun.Click("NoOnlinePanel/ButtonYes");
        Assert.Equal(gold + GameRun.Number(offline), GameRun.Number(GameRun.Player.Gold));
        Assert.False(panel.gameObject.activeSelf);
        GameRun.Seconds(60);   // the minute tick saves LastDate again
        Assert.True(DateTime.Parse(GameRun.Saved("LastDate")) > DateTime.UtcNow.AddMinutes(-5));
        GameRun.StartFight(save);
        Assert.Equal(gold + GameRun.Number(offline), GameRun.Number(GameRun.Player.Gold));
    }

    [Fact]
    public void DoubleAddsTwiceTheOfflineGoldAfterTheVideo()
    {
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        FightMgr fight = StartWithSave("LastDate=" + Ago(120));
        Assert.True(RunUntil(() => fight.NoOnlinePanel.activeSelf, 3));
        GameRun.Seconds(2);
        long offline = GameRun.Number(GameRun.Get<BigDate>(GameObject.Find("NoOnLine").GetComponent<NoOnLineMgr>(), "noOnlineGold"));
        long gold = GameRun.Number(GameRun.Player.Gold);

        GameRun.Click("NoOnlinePanel/ButtonYesDouble");
        Assert.True(fight.NoOnlinePanel.activeSelf);   // the video plays first
        GameRun.Frames(2);
        Assert.Equal(gold + 2 * offline, GameRun.Number(GameRun.Player.Gold));
        Assert.Equal(GameRun.Player.Gold.getbigDateS(), GameRun.Saved("Gold"));
        Assert.False(fight.NoOnlinePanel.activeSelf);
    }

    [Theory]
    [InlineData(3, 0)]            // 3 minutes or less: nothing
    [InlineData(3 * 24 * 60, 1440)] // more than a day counts as one day
    public void OfflineMinutesCountFromThreeAndUpToADay(int minutesAway, int minutesPaid)
    {
        FightMgr fight = StartWithSave("LastDate=" + Ago(minutesAway));
        GameRun.Seconds(3);
        Assert.Equal(minutesPaid > 0, fight.NoOnlinePanel.activeSelf);
        NoOnLineMgr noOnLine = GameObject.Find("NoOnLine").GetComponent<NoOnLineMgr>();
        Assert.Equal(minutesPaid, GameRun.Get<int>(noOnLine, "NoOnOnlineGoldMin"));
    }

    // ---- job 14: ad bubbles ----

    [Fact]
    public void TappedAdBubblesShowTheirAdAndTheRewardFliesToGold()
    {
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        FightMgr fight = StartWithSave("Level=15");
        // the scene's spawn points are not built here (all at the origin, with the level's ball and the
        // other bubble): each tapped bubble is put where nothing else lies
        BigDate gk = SingleClass<GkJson>.Instance.CurGkHpBig;
        double baseGold = GameRun.Number(gk) * 0.083 + GameRun.Number(GameRun.Player.Dps) * 200;

        // the interstitial bubble (from level 14) pays 6-11 x, the video bubble (from level 15) 20-29 x
        foreach (var (shown, obj, min, max) in new[] { ("IsHaveInAdsBall", "InAdsBallObj", 6, 11), ("IsHaveAdsBall", "AdsBallObj", 20, 29) })
        {
            Assert.True(RunUntil(() => GameRun.Get<bool>(fight, shown), 81));
            long gold = GameRun.Number(GameRun.Player.Gold);
            Transform bubble = GameRun.Get<GameObject>(fight, obj).transform;
            bubble.position = new Vector3(0, 8, 0);
            GameRun.Tap(bubble.position);
            Assert.True(GameObject.Find("PanelAdsBall").activeSelf);
            Assert.False(GameRun.Get<bool>(fight, shown));
            GameRun.Seconds(2);
            Assert.InRange((GameRun.Number(GameRun.Player.Gold) - gold) / baseGold, min - 0.01, max + 0.01);
            Assert.Equal(GameRun.Player.Gold.getbigDateS(), GameRun.Saved("Gold"));
            Assert.False(GameObject.Find("PanelAdsBall").activeSelf);
        }
    }

    [Theory]
    [InlineData(13, -1, false, false)]
    [InlineData(14, -1, true, false)]
    [InlineData(26, 0, true, true)]   // after a relife: two thirds of SuperBallUnlockLevel[0] (40)
    public void AdBubblesAppearFromTheirLevel(int level, int relifeTimes, bool inAds, bool videoAds)
    {
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        FightMgr fight = StartWithSave("Level=" + level, "RelifeTimes=" + relifeTimes);
        GameRun.Seconds(81);
        Assert.Equal(inAds, GameRun.Get<GameObject>(fight, "InAdsBallObj") != null);
        Assert.Equal(videoAds, GameRun.Get<GameObject>(fight, "AdsBallObj") != null);
    }

    // ---- job 15: tutorial ----

    [Fact]
    public void TutorialFollowsThePlayerAndEndsWithTheFirstBallUpgrade()
    {
        string save = GameRun.NewSave();
        FightMgr fight = GameRun.StartFight(save);
        Button ballTab = GameObject.Find("ButtonBall").GetComponent<Button>();
        GameObject big = fight.BigBallList[0];
        Assert.True(big.transform.Find("taphere").gameObject.activeSelf);
        Assert.False(ballTab.interactable);

        GameRun.Tap(big.transform.position);
        Assert.False(big.transform.Find("taphere").gameObject.activeSelf);
        // at the level's end the hint points at the gold button
        for (int i = 0; i < 100 && (int)GameRun.Player.Level == 0; i++)
        {
            GameObject alive = fight.BigBallList.FirstOrDefault(b => b != null && !b.GetComponent<BigBallMgr>().IsDeaded);
            if (alive != null) GameRun.Tap(alive.transform.position); else GameRun.Frames(1);
        }
        GameRun.Seconds(0.5f);
        Assert.True(GameObject.Find("taphere2").activeSelf);

        GameRun.Click("ButtonGold");
        Assert.False(GameObject.Find("taphere2").activeSelf);
        Assert.True(fight.taphere3.activeSelf);
        Assert.True(ballTab.interactable);
        Assert.False(GameObject.Find("ButtonHuaKuai").GetComponent<Button>().interactable);

        GameRun.Click("ButtonBall");
        Assert.False(fight.taphere3.activeSelf);
        Assert.True(fight.taphere4.activeSelf);

        GameRun.PressRow("PanelBallScroll", "1");
        Assert.False(fight.taphere4.activeSelf);
        Assert.Equal(2, (int)GameRun.Player.SmallBallLevel[1]);
        Assert.True(GameObject.Find("ButtonHuaKuai").GetComponent<Button>().interactable);

        // saved: the next start keeps the save and shows no tutorial
        fight = GameRun.StartFight(save);
        Assert.Equal("1", GameRun.Saved("IsFirst"));
        Assert.Equal(1, (int)GameRun.Player.Level);
        Assert.Equal(-1, fight.teachStep);
        Assert.Null(fight.BigBallList[0].transform.Cast<Transform>().FirstOrDefault(t => t.name == "taphere"));
    }

    // ---- job 20: scene scripts ----

    [Fact]
    public void SceneLayoutScriptsSetCameraWidthsAndWalls()
    {
        FightMgr fight = StartWithSave();
        Assert.Equal(12.12f, Camera.main.orthographicSize);

        // list rows and their three parents take the screen's width at the 1920 design height
        Transform content = GameObject.Find("PanelBallScroll").transform.Find("ScrollView/Viewport/Content");
        Assert.All(content.Cast<Transform>().Append(content).Append(content.parent).Append(content.parent.parent),
            t => Assert.Equal(1080f, ((RectTransform)t).sizeDelta.x));
        ((RectTransform)content.GetChild(0)).sizeDelta = new Vector2(50, 100);
        GameRun.Click("ButtonBall");   // shown again: widths set again
        Assert.Equal(1080f, ((RectTransform)content.GetChild(0)).sizeDelta.x);

        Assert.Equal(1, GameRun.Get<int>(fight.PanelWall.transform.Find("WallDwon").GetComponent<WallMgr>(), "dir"));
    }

    [Fact]
    public void EffectsAndLabelsGoAwayWhenTheirAnimationEnds()
    {
        FightMgr fight = GameRun.StartFight();
        GameObject big = fight.BigBallList[0];
        Hit(fight.SmallBallList[0], big);

        // the click effect stays while its particles play, ClickXiaoGuoMgr removes it once they stopped
        GameObject effect = big.transform.Find("ClickXiaoGuoParent").GetChild(0).gameObject;
        GameRun.Seconds(3.1f);
        Assert.True(effect != null);
        effect.GetComponent<ParticleSystem>().Stop();
        GameRun.Seconds(3);
        Assert.True(effect == null);

        // the damage label's animation ends with TextHpMgr.DestroySelf: pooled, and the next hit reuses it
        GameObject label = UnityEngine.Object.FindObjectsOfType<TextHpMgr>().Single().transform.parent.gameObject;
        label.transform.Find("TextHp").gameObject.SendMessage("DestroySelf");
        Assert.False(label.activeSelf);
        Assert.Contains(label, fight.TextHpList);
        Hit(fight.SmallBallList[0], big);
        Assert.True(label.activeSelf);
        Assert.Empty(fight.TextHpList);

        // a killing blow shows the MiaoSha sprite; its animation ends with DestroyMiaoSha, removing its holder
        for (int i = 0; i < 100 && UnityEngine.Object.FindObjectsOfType<MiaoShaMgr>().Length == 0; i++)
            GameRun.Tap(fight.BigBallList.First(b => !b.GetComponent<BigBallMgr>().IsDeaded).transform.position);
        MiaoShaMgr miaoSha = UnityEngine.Object.FindObjectsOfType<MiaoShaMgr>().First();
        GameObject holder = miaoSha.transform.parent.gameObject;
        miaoSha.gameObject.SendMessage("DestroyMiaoSha");
        GameRun.Frames(1);
        Assert.True(holder == null && miaoSha == null);
    }

    [Fact]
    public void HintImagesFollowTheTutorial()
    {
        // ImageHand points at the down paddle while its hint is on (the paddle drifts, the hand follows)
        FightMgr fight = StartWithSave("HuaKuaiLevel=0,1,0,0,0");
        Transform hand = GameObject.Find("TheCanvas").transform.Find("ImageHand");
        Transform paddle = fight.PanelWall.transform.Find("WallDwon/HuaKuaiDwon");
        Assert.True(fight.IsWiillShowImageHand && hand.gameObject.activeSelf);
        Vector3 start = paddle.position;
        GameRun.Seconds(1);
        Assert.NotEqual(start, paddle.position);
        Assert.Equal(paddle.position, hand.position);
        GameRun.Click("ButtonBall");   // a list over it hides it
        Assert.False(hand.gameObject.activeSelf);

        // ImageDame hides once the shop is open while taphere3 points at the ball tab (ball 2 can be unlocked)
        fight = StartWithSave("Level=2", "Gold=" + Gold(200));
        GameObject dame = fight.PanelShopScroll.transform.Find("ImageDame").gameObject;
        Assert.True(fight.taphere3.activeSelf);
        GameRun.Frames(2);
        Assert.True(dame.activeSelf);
        GameRun.Click("ButtonShop");
        GameRun.Frames(2);
        Assert.False(dame.activeSelf);
    }

    [Fact]
    public void PushScriptsPushTheirBodies()
    {
        GameRun.StartFight();
        // teShuMgr: up at start
        GameObject teShu = SingleClass<ResourseMgr>.Instance.LoadResource(ResourseType.TeShu, "TeShu");
        GameRun.Frames(1);
        Assert.Equal(new Vector2(0, 800), teShu.GetComponent<Rigidbody2D>().forces.Single());

        // AdsBallMgr: pushed off walls and paddles only; normal size again when hidden
        GameObject bubble = SingleClass<ResourseMgr>.Instance.LoadResource(ResourseType.TeShu, "AdsBall");
        bubble.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("WallLeft"), new Vector2(-3, 4)));
        bubble.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("MainCamera"), new Vector2(-3, 4)));
        Near(new Vector2(120, -160), bubble.GetComponent<Rigidbody2D>().forces.Single());
        bubble.transform.localScale = new Vector3(1.5f, 1.5f, 1);
        bubble.SetActive(false);
        Assert.Equal(new Vector3(1, 1, 0), bubble.transform.localScale);

        // test: down at start, asleep when the mouse button is released
        Rigidbody2D body = new GameObject("test").AddComponent<test>().GetComponent<Rigidbody2D>();
        GameRun.Frames(1);
        Assert.Equal(new Vector2(0, -100), body.forces.Single());
        Input.SetMouse(true, Vector2.zero);
        GameRun.Frames(1);
        Assert.False(body.IsSleeping());
        Input.SetMouse(false, Vector2.zero);
        GameRun.Frames(1);
        Assert.True(body.IsSleeping());
    }

    [Fact]
    public void DOTweenSamplesMoveTheirObjectsOverFramesAndLoop()
    {
        GameRun.StartFight();
        Basics basics = new GameObject("Basics").AddComponent<Basics>();
        basics.cubeA = new GameObject("cubeA").transform;
        basics.cubeB = new GameObject("cubeB").transform;
        basics.cubeA.position = new Vector3(1, 0, 0);
        Sequences sequences = new GameObject("Sequences").AddComponent<Sequences>();
        Transform target = sequences.target = new GameObject("target").transform;
        GameRun.Frames(1);

        // Basics: both cubes go 2 left and 2 up in 1 s and back, forever (within a frame's step)
        // Sequences: up 2 while turning 135 in 1 s, then flattened in 1 s, moving 4 right all along; 4 yoyo loops
        GameRun.Seconds(1);
        Near(new Vector3(-1, 2, 0), basics.cubeA.position);
        Near(new Vector3(-2, 2, 0), basics.cubeB.position);
        Near(new Vector3(2, 2, 0), target.position);
        GameRun.Seconds(1);
        Near(new Vector3(1, 0, 0), basics.cubeA.position);
        Near(Vector3.zero, basics.cubeB.position);
        Near(new Vector3(4, 2, 0), target.position);
        Assert.Equal(0.2f, target.localScale.y, 1);
        Assert.Equal(135f, target.eulerAngles.y, 0);
        GameRun.Seconds(2);
        Near(Vector3.zero, target.position);
        Assert.Equal(1f, target.localScale.y, 1);
        GameRun.Seconds(2);
        Near(new Vector3(4, 2, 0), target.position);
        GameRun.Seconds(3);
        Near(new Vector3(-1, 2, 0), basics.cubeA.position);
        Near(Vector3.zero, target.position);
        GameRun.Seconds(1);
        Near(Vector3.zero, target.position);
    }

    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.15f, expected + " vs " + actual);
}
