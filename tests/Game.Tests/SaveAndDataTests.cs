// Issue 3: the PlayerPrefs table store, the Timer, and the data tables through the game's loaders.
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveAndDataTests
{
    /// <summary>
    /// Shorthand for the PlayerPrefsMgr singleton that stores each table as keyed rows.
    /// </summary>
    static PlayerPrefsMgr Db => SingleClass<PlayerPrefsMgr>.Instance;

    [Fact]
    public void UserAndRecodeRowsComeBackAfterReloadAndCreateTableKeepsThem()
    {
        string save = GameRun.NewSave();
        // Pointing persistentDataPath at a fresh save gives CreateTable an empty store, so it
        // writes the default rows.
        Application.persistentDataPath = save;
        Db.CreateTable("User");
        Db.CreateTable("Recode");
        // The new User row: the array lengths the code indexes, and the first-run marks.
        string[] user = Db.SelectAll(DatetTableType.User).ToArray();
        // Fields 3, 4, 6, 7, 8 and 12 are comma-joined arrays of the lengths checked here. Field 3
        // has 27 groups, the same layout Big builds, and it later holds "0,0,5".
        Assert.Equal(22, user.Length);
        Assert.Equal(new[] { 27, 27, 12, 9, 5, 4 }, new[] { 3, 4, 6, 7, 8, 12 }.Select(i => user[i].Split(',').Length));
        Assert.StartsWith("1,1,0", user[6]);
        Assert.Equal(new[] { "1", "0000-00-00 00:00:00", "0", "-1" }, new[] { user[15], user[16], user[17], user[20] });

        // The third argument is the row, "0" or "1". Recode gets two rows of 14 values, one for
        // each key in RecodeKeyS order.
        Db.UpdateWhichString("User", "Level", "0", "7");
        Db.UpdateWhichString("User", "Gold", "0", "0,0,5");
        string[] ball1 = Enumerable.Range(0, 14).Select(i => "a" + i).ToArray();
        string[] ball2 = Enumerable.Range(0, 14).Select(i => "b" + i).ToArray();
        for (int i = 0; i < 14; i++)
        {
            Db.UpdateWhichString("Recode", Db.RecodeKeyS[i], "0", ball1[i]);
            Db.UpdateWhichString("Recode", Db.RecodeKeyS[i], "1", ball2[i]);
        }

        Application.persistentDataPath = save;   // PlayerPrefs read again from its file
        // Calling CreateTable again after the reload must keep the rows already saved rather than
        // writing the defaults over them.
        Db.CreateTable("User");
        Db.CreateTable("Recode");
        user = Db.SelectAll(DatetTableType.User).ToArray();
        Assert.Equal(22, user.Length);
        Assert.Equal(("7", "0,0,5"), (user[1], user[3]));
        Assert.Equal("7", Db.SelectStringValue("User", "Level", "0"));
        // SelectAll on Recode returns row 0 in key order followed by row 1.
        Assert.Equal(ball1.Concat(ball2), Db.SelectAll(DatetTableType.Recode));
    }

    [Fact]
    public void TimerEndsAfterItsSecondsOfFramesAndNotAfterCancel()
    {
        GameRun.StartFight();   // Scene_Fight runs its TimerCenter
        int started = 0, ended = 0, cancelledEnded = 0;
        // Start calls OnStart at once, and OnEnd runs when the timer's one second of frames has
        // passed.
        Timer timer = new Timer(1) { OnStart = () => started++, OnEnd = () => ended++ };
        Timer cancelled = new Timer(1) { OnEnd = () => cancelledEnded++ };
        timer.Start();
        cancelled.Start();
        Assert.Equal(1, started);

        GameRun.Frames(29);
        // The timer that is not cancelled has not ended after 29 frames and ends on the 30th.
        // Cancelling the other timer keeps its OnEnd from ever running.
        cancelled.Cancel();
        Assert.Equal(0, ended);
        GameRun.Frames(1);
        Assert.Equal(1, ended);
        // Sixty more frames leave the counts unchanged, so a timer ends only once.
        GameRun.Frames(60);
        Assert.Equal((1, 0), (ended, cancelledEnded));
    }

    [Theory]
    [InlineData(LanguageType.Cn, "去除广告")]
    [InlineData(LanguageType.En, "Remove Ads")]
    public void EveryTableLoadsInBothLanguagesWithTheRowsTheCodeIndexes(LanguageType language, string noAdsName)
    {
        GameRun.Start(GameRun.NewSave());
        EngineHost.RunFrame();   // LodingMgr prepares the save and the Player
        SingleClass<GameInit>.Instance.CurLange = language;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");   // a phone that writes 1,5
        SingleClass<GkJson>.Instance.InitGk();
        SingleClass<SmallBallJson>.Instance.InitSmallBallJson();
        SingleClass<HuaKuaiJson>.Instance.InitHuaKuaiJson();
        SingleClass<QiangHuaJson>.Instance.InitQiangHuaJson();
        SingleClass<ShopJson>.Instance.InitShopJson();
        // The invariant culture is restored before the assertions, so that later tests do not
        // inherit the German culture.
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        Assert.Equal(1.5f, SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[4].BuffValue);

        Assert.False(SingleClass<GkJson>.Instance.CurGkHpBig.IsZero());
        // The Ids run 0 to 20 in order, so a ball's index is also its Id.
        Assert.Equal(Enumerable.Range(0, 21), SingleClass<SmallBallJson>.Instance.smallBallJsonBig.Select(b => b.Id));
        Assert.Equal(Enumerable.Range(0, 5), SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig.Select(h => h.Id));
        // Boosts: 0-3 videos (1 auto-click), 6-9 Forever[which-6]; no row gives gems (BuyType 1) for nothing.
        TheQiangHuaDate[] qiangHua = SingleClass<QiangHuaJson>.Instance.qiangHuaDate.TheQiangHuaDates;
        Assert.Equal(10, qiangHua.Length);
        // The first four boosts have BuyType 0, row 1 gives type 6, and rows 6 to 9 all give type
        // 4.
        Assert.Equal(new[] { 0, 0, 0, 0 }, qiangHua.Take(4).Select(q => q.BuyType));
        Assert.Equal(6, qiangHua[1].GiveType);
        Assert.All(qiangHua.Skip(6), q => Assert.Equal(4, q.GiveType));
        Assert.DoesNotContain(qiangHua, q => q.BuyType == 1);
        // Shop: 0-3 the IAP products (0 no-ads), 4-7 Forever[which-4], 8-11 time travel.
        TheShopDate[] shop = SingleClass<ShopJson>.Instance.shopDate.TheShopDates;
        Assert.Equal(new[] { 7, 3, 3, 3, 4, 4, 4, 4, 5, 5, 5, 5 }, shop.Select(s => s.GiveType));
        // Row 0's name follows CurLange, which was set before the tables were loaded.
        Assert.Equal(noAdsName, shop[0].Name);
    }
}
