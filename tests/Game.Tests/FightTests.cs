// Jobs 2 (fight start), 3 (tap attack, with the click boost and its countdown), 5 (collect gold) and
// 16 (periodic save and restore), played from the start as a player would. YunTunTu firing after its
// countdown is ListTests' (job 7).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Tests that start a fight through GameRun from a fresh or prepared save, drive it with taps,
/// button clicks and simulated frames or seconds, then check the labels, the player's values, the
/// saved strings and the spawned balls. Each test gets its own instance: the constructor hooks the
/// engine's log, and Dispose unhooks it and fails the test if any error or exception was logged
/// meanwhile. The static helpers at the end turn balls and list rows into strings or numbers. This
/// lets a fight be compared before a quit and after the next start.
/// </summary>
public class FightTests : IDisposable
{
    // An error the engine caught and logged (an exception in a script) fails the test.
    readonly List<string> errors = new List<string>();
    public FightTests() { Application.logMessageReceived += Log; }
    void Log(string message, string stack, LogType type) { if (type == LogType.Exception || type == LogType.Error) errors.Add(message); }
    /// <summary>
    /// The handler is removed before the assertion, so a failing test still leaves the static log
    /// event without it.
    /// </summary>
    public void Dispose() { Application.logMessageReceived -= Log; Assert.Empty(errors); }

    [Fact]
    public void FreshSaveSpawnsLevelZeroBallAndBallOneAndFillsLabels()
    {
        FightMgr fight = GameRun.StartFight();

        Assert.Equal(0, (int)GameRun.Player.Level);
        Assert.Single(fight.BigBallList);
        // Hp gives the ball's HP as a whole number in text, so it can be compared directly with
        // the label.
        Assert.Equal("100", Hp(fight.BigBallList[0]));
        Assert.Equal("100", GameRun.Text("BottomTextHpValue"));
        Assert.Equal("0", GameRun.Text("TopTextLvValue"));
        Assert.Equal("0", GameRun.Text("TopTextGoldValue"));
        Assert.Equal("12", GameRun.Text("BottomTextDpsValue"));
        Assert.Equal(new[] { 1 }, SmallBalls(fight));
        Assert.True(GameObject.Find("NoOnLine").GetComponent<NoOnLineMgr>().IsInvoking("QiTime"));
    }

    [Fact]
    public void SavedLevelSpawnsBallWithOnePointFiveTimesHpPerLevelAndEveryOwnedBallAndPaddleComesBack()
    {
        string save = GameRun.PlayedSave(3, "SmallLevel=1,1,1,0,0,0,0,0,0,0,0,0", "SuperLevel=1,0,0,0,0,0,0,0,0", "HuaKuaiLevel=1,1,0,0,0");
        FightMgr fight = GameRun.StartFight(save);

        // The test expects 100 x 1.5^3 = 337.5 to appear as 338, both on the ball and on the
        // label.
        Assert.Equal("338", Hp(fight.BigBallList.Single()));   // 100 x 1.5^3
        Assert.Equal("338", GameRun.Text("BottomTextHpValue"));
        Assert.Equal("3", GameRun.Text("TopTextLvValue"));
        Assert.Equal(new[] { 1, 2, 12 }, SmallBalls(fight));
        Assert.True(GameObject.Find("PanelWall").transform.Find("WallDwon/HuaKuaiDwon").gameObject.activeSelf);
        Assert.False(GameObject.Find("PanelWall").transform.Find("WallUp/HuaKuaiUp").gameObject.activeSelf);
        GameRun.Seconds(1);
        Assert.Equal("0:59", Row("PanelHuaiKuaiScroll", "0/ImageTeShu/TextTeShuTimer"));   // YunTunTu counts down
    }

    [Fact]
    public void TapsHitSplitAndClearTheLevelWhichIsSavedAndTheNextBallHasMoreHp()
    {
        FightMgr fight = GameRun.StartFight();
        GameObject ball = fight.BigBallList[0];

        // One tap takes 10 from 100, and those 10 become uncollected gold shown on the gold
        // button.
        GameRun.Tap(ball.transform.position);
        Assert.Equal("90", GameRun.Text("BottomTextHpValue"));
        Assert.Equal("10", GameRun.Text("ButtonGold/Text"));
        Assert.Contains(Object.FindObjectsOfType<TextHpMgr>(), t => t.GetComponent<TextMesh>().text == "-10");
        Assert.NotEqual(ColorType.purple, ball.GetComponent<BigBallMgr>().bigBall.CurColor);

        // After this second tap the list holds two balls, each at split depth 1.
        GameRun.Tap(ball.transform.position);   // the last colour tier ends: two balls, one split deeper
        Assert.Equal(new[] { 1, 1 }, fight.BigBallList.Select(b => b.GetComponent<BigBallMgr>().bigBall.WhichFenLie));

        ClearLevel(fight);
        Assert.NotEmpty(fight.baoZhangObjList);   // the balls of split 5 exploded
        Assert.Equal("1", GameRun.Saved("Level"));
        Assert.Equal("1", GameRun.Text("TopTextLvValue"));
        Assert.Equal("150", Hp(fight.BigBallList.Single()));
        Assert.Equal("150", GameRun.Text("BottomTextHpValue"));
    }

    [Fact]
    public void ClickBoostMultipliesTapsUntilItsCountdownEnds()
    {
        string save = GameRun.PlayedSave(6, "ClickTenBeiTime=4");
        FightMgr fight = GameRun.StartFight(save);
        GameObject ball = fight.BigBallList[0];
        // HP is read as a number so the tap damage can be checked by subtraction.
        long hp = GameRun.Number(fight.GkHp);

        GameRun.Tap(ball.transform.position);
        // With the boost on, a tap of 10 is multiplied by 10.
        Assert.Equal(hp - 10 * 10, GameRun.Number(fight.GkHp));
        GameRun.Seconds(1);
        // One second of the 4 s boost has passed, so its row shows 0:03.
        Assert.Equal("0:03", Row("PanelQiangHuaScroll", "0/TextBallShangHaiValue"));

        // 1 + 3.5 = 4.5 s is past the 4 s boost, so the multiplier is back to 1 and the next tap
        // removes only 10, for 110 in all.
        GameRun.Seconds(3.5f);
        Assert.Equal(0, (int)GameRun.Player.ClickTenBeiTime);
        Assert.Equal(1f, (float)GameRun.Player.QHClickBeiShu);
        GameRun.Tap(ball.transform.position);
        Assert.Equal(hp - 100 - 10, GameRun.Number(fight.GkHp));
    }

    [Fact]
    public void GoldButtonCollectsTheUncollectedGoldAndSavesIt()
    {
        FightMgr fight = GameRun.StartFight();
        Button gold = GameObject.Find("ButtonGold").GetComponent<Button>();
        // The button stays off while there is no uncollected gold.
        Assert.False(gold.interactable);
        GameRun.Tap(fight.BigBallList[0].transform.position);
        Assert.True(gold.interactable);

        GameRun.Click("ButtonGold");
        Assert.Equal("10", GameRun.Text("TopTextGoldValue"));
        Assert.Equal("0", GameRun.Text("ButtonGold/Text"));
        Assert.Equal(GameRun.Player.Gold.getbigDateS(), GameRun.Saved("Gold"));
        // Gold is saved as comma-separated fields; after collecting, the last field is 10.
        Assert.EndsWith(",10", GameRun.Saved("Gold"));
        Assert.True(GameRun.Player.NoCollectGold.IsZero());
        Assert.Equal(GameRun.Player.NoCollectGold.getbigDateS(), GameRun.Saved("NoCollectGold"));
        Assert.False(gold.interactable);
    }

    [Fact]
    public void TickSavesGoldTimersAndDateAndQuittingKeepsTheBallsForTheNextStart()
    {
        string save = GameRun.PlayedSave(0, "SmallAddSpeedTime=60");
        FightMgr fight = GameRun.StartFight(save);
        for (int k = 0; k < 3; k++) GameRun.Tap(fight.BigBallList.Last().transform.position);
        // 31 s lets the periodic save run, and it moves SmallAddSpeedTime from 60 to somewhere
        // between 1 and 59.
        GameRun.Seconds(31);

        Assert.Equal(GameRun.Player.NoCollectGold.getbigDateS(), GameRun.Saved("NoCollectGold"));
        Assert.False(GameRun.Player.NoCollectGold.IsZero());
        Assert.InRange(int.Parse(GameRun.Saved("SmallAddSpeedTime")), 1, 59);
        Assert.NotEqual("0000-00-00 00:00:00", GameRun.Saved("LastDate"));

        // These values are snapshotted before quitting and must match after the next start from
        // the same save.
        var balls = Balls(fight);
        string noCollect = GameRun.Text("ButtonGold/Text");
        int speedTime = GameRun.Player.SmallAddSpeedTime;
        Assert.True(balls.Length > 2);
        EngineHost.Quit();
        fight = GameRun.StartFight(save);

        Assert.Equal(balls, Balls(fight));
        Assert.Equal(noCollect, GameRun.Text("ButtonGold/Text"));
        Assert.Equal(speedTime, (int)GameRun.Player.SmallAddSpeedTime);
        GameRun.Tap(fight.BigBallList[0].transform.position);   // a restored ball is hit as any other
        Assert.NotEqual(noCollect, GameRun.Text("ButtonGold/Text"));
    }

    [Fact]
    public void ASavedBallWithNoHpIsSkippedAndTheNextOneComesBack()
    {
        string save = GameRun.PlayedSave(0);
        FightMgr fight = GameRun.StartFight(save);
        for (int k = 0; k < 2; k++) GameRun.Tap(fight.BigBallList.Last().transform.position);   // split in two
        EngineHost.Quit();
        PlayerPrefsMgr prefs = SingleClass<PlayerPrefsMgr>.Instance;
        // Overwrites the first saved ball's Hp with 27 zero fields, the same comma form as a saved
        // number.
        prefs.UpdateWhichString("Recode", "Hp", "0", string.Join(",", Enumerable.Repeat("0", 27)));
        // The second ball's saved HP is read now, so the restored single ball can be matched
        // against it.
        string second = prefs.SelectStringValue("Recode", "Hp", "1");

        fight = GameRun.StartFight(save);
        Assert.Equal(second, fight.BigBallList.Single().GetComponent<BigBallMgr>().bigBall.Hp.getbigDateS());
    }

    /// <summary>Taps live big balls until the level goes up, then lets the explosions end.</summary>
    static void ClearLevel(FightMgr fight)
    {
        int level = GameRun.Player.Level;
        // The loop is capped at 500 turns so a level that never ends cannot hang the test. When no
        // live ball is found, a frame runs so splits and deaths can finish.
        for (int k = 0; k < 500 && GameRun.Player.Level == level; k++)
        {
            GameObject ball = fight.BigBallList.FirstOrDefault(b => b != null && b.activeSelf && !b.GetComponent<BigBallMgr>().IsDeaded);
            if (ball != null) GameRun.Tap(ball.transform.position);
            else GameRun.Frames(1);
        }
        // Waits for the explosions of the last balls to end before the caller checks the next
        // level.
        GameRun.Seconds(1.5f);
    }

    static string Hp(GameObject ball) => GameRun.Number(ball.GetComponent<BigBallMgr>().bigBall.Hp).ToString();

    static string Row(string panel, string path) => GameObject.Find(panel).transform.Find("ScrollView/Viewport/Content/" + path).GetComponent<Text>().text;

    static int[] SmallBalls(FightMgr fight) => fight.SmallBallList.Select(b => b.GetComponent<SmallBallMgr>().smallBall.number).ToArray();

    /// <summary>
    /// Distinct drops an object that is listed twice, and sorting makes the comparison independent
    /// of list order. Each ball is described by its HP, split depth, colour and local position.
    /// </summary>
    static string[] Balls(FightMgr fight) => fight.BigBallList.Distinct().Select(b => Hp(b) + " split " + b.GetComponent<BigBallMgr>().bigBall.WhichFenLie
        + " " + b.GetComponent<BigBallMgr>().bigBall.CurColor + " at " + b.transform.localPosition).OrderBy(s => s).ToArray();
}
