// The rules the jobs rest on: BigDate arithmetic, the gold label, the day count, the ball and paddle
// growth tables, and the big ball's colour thresholds and split HP.
using System;
using System.Linq;
using System.Numerics;
using UnityEngine;
using Xunit;

public class RulesTests
{
    /// <summary>
    /// Builds a BigDate from an integer as 27 comma-joined groups of three decimal digits, most
    /// significant first, so 3140 becomes groups[25] = "3" and groups[26] = "140", with every other
    /// group "0".
    /// </summary>
    static BigDate Big(BigInteger v)
    {
        string[] groups = new string[27];
        // Fills the groups from index 26 upward, taking v % 1000 and then dividing by 1000, so
        // each step moves one group higher.
        for (int i = 26; i >= 0; i--, v /= 1000) groups[i] = (v % 1000).ToString();
        BigDate b = new BigDate();
        b.SetBigDateBigS(string.Join(",", groups));
        return b;
    }
    /// <summary>
    /// Reverses Big by reading the comma-joined groups back and folding each into v * 1000 + group,
    /// so "…,3,140" gives 3 * 1000 + 140 = 3140.
    /// </summary>
    static BigInteger Num(BigDate b) => b.getbigDateS().Split(',').Aggregate(BigInteger.Zero, (v, g) => v * 1000 + int.Parse(g));
    /// <summary>
    /// Accepts a value within 3% either way (expected 1000 allows 970 to 1030), because the
    /// expected side is a double power of float constants and the game side is BigDate arithmetic.
    /// </summary>
    static void Near(double expected, BigDate got) => Assert.InRange((double)Num(got), expected * 0.97, expected * 1.03);
    /// <summary>
    /// Shorthand for the GameInit singleton, which holds the growth multipliers and the split
    /// factor the expectations below are built from.
    /// </summary>
    static GameInit G => SingleClass<GameInit>.Instance;

    [Theory]
    [InlineData(999, 1, 1000)]
    [InlineData(999999, 1, 1000000)]
    [InlineData(123456789, 876543211, 1000000000)]
    [InlineData(3140, 0, 3140)]
    public void AddCarriesIntoHigherGroups(long a, int b, long sum)
    {
        // Both Add overloads are checked, one taking another BigDate's group dictionary and one
        // taking an int. For 999 + 1 the units group reaches 1000, so it drops to 0 and carries 1
        // into the thousands group.
        BigDate byDate = Big(a);
        byDate.Add(Big(b).bigDate);
        BigDate byInt = Big(a);
        byInt.Add(b);
        Assert.Equal(sum, (long)Num(byDate));
        Assert.Equal(sum, (long)Num(byInt));
    }

    [Theory]
    [InlineData(1000, 1, 999)]
    [InlineData(1000000, 1, 999999)]
    [InlineData(1000000000, 999999999, 1)]
    [InlineData(5000, 5000, 0)]
    [InlineData(3140, 140, 3000)]
    public void JianBorrowsFromHigherGroups(long a, long b, long difference)
    {
        // Jian subtracts in place. For 1000 - 1 the units group borrows from the thousands group,
        // leaving 999; equal operands leave 0.
        BigDate d = Big(a);
        d.Jian(Big(b).bigDate);
        Assert.Equal(difference, (long)Num(d));
    }

    [Theory]
    [InlineData(3140, 1.5f, 4710)]          // K 3 x 1.5 = 4.5: the half goes down as 500
    [InlineData(1000, 0.5f, 500)]
    [InlineData(999, 2f, 1998)]             // carry out of the units group
    [InlineData(3, 0.5f, 2)]                // units round half up
    [InlineData(1000000, 0.17f, 170000)]
    [InlineData(2500000, 0.86f, 2150000)]
    [InlineData(3000, 0.00001f, 0)]         // a product written with an exponent
    public void ChenScalesAcrossGroups(long a, float f, long product)
    {
        // Chen multiplies in place, and the test reads the product back through Num.
        BigDate d = Big(a);
        d.Chen(f);
        Assert.Equal(product, (long)Num(d));
    }

    [Theory]
    [InlineData(1000, 999, 1)]              // the higher group decides, though 0 < 999 below
    [InlineData(999, 1000, -1)]
    [InlineData(2000000, 1999999, 1)]
    [InlineData(1000001, 1000001, 0)]
    public void ChaZhiComparesFromTheTopGroup(long a, long b, int sign)
    {
        // ChaZhi returns 1, -1 or 0 as the receiver is greater than, less than or equal to the
        // argument.
        Assert.Equal(sign, Big(a).ChaZhi(Big(b).bigDate));
    }

    [Theory]
    [InlineData("3.14K", 3140)]
    [InlineData("3.1K", 3100)]
    [InlineData("3.145K", 3145)]
    [InlineData("12M", 12000000)]
    [InlineData("1.5B", 1500000000)]
    [InlineData("7", 7)]
    [InlineData("5000", 5000)]
    public void SetBigDateReadsTheUnitSuffix(string text, long value)
    {
        BigDate d = new BigDate();
        // SetBigDate parses a number with an optional K, M or B suffix. For "3.14K", 3.14 × 1000 =
        // 3140; for "1.5B", 1.5 × 10^9.
        d.SetBigDate(text);
        Assert.Equal(value, (long)Num(d));
        // Comparing against Big(value) with ChaZhi checks the group dictionary itself, not only
        // the string that Num reads.
        Assert.Equal(0, d.ChaZhi(Big(value).bigDate));
    }

    /// <summary>
    /// NoInlining keeps the BigDate created inside Groups out of the test method's frame, so only
    /// its dictionary is still referenced once Groups returns.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static System.Collections.Generic.Dictionary<string, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt> Groups(long v) => Big(v).bigDate;

    [Fact]
    public void GroupsHandedOutOutliveTheirBigDate()
    {
        var groups = Groups(3140);
        // Forces a collection and waits for finalizers, so whatever happens when the owning
        // BigDate is collected has already happened before its dictionary is used again.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        BigDate d = new BigDate();
        // This overload of SetBigDate takes a group dictionary rather than text.
        d.SetBigDate(groups);
        Assert.Equal(3140, (long)Num(d));
    }

    [Theory]
    [InlineData(0, -1, false, "0")]
    [InlineData(999, -1, false, "999")]
    [InlineData(1000, -1, false, "1.00K")]
    [InlineData(3140, -1, false, "3.14K")]
    [InlineData(12345, -1, false, "12.3K")]
    [InlineData(123456, -1, false, "123K")]
    [InlineData(1234567, -1, false, "1.23M")]
    [InlineData(3140, 0, true, "3.14<color=#FFFFFF><size=40>K</size></color>")]
    [InlineData(1234567, 1, false, "1.23<color=#FFD700>M</color>")]
    public void GoldToShowTextShowsThreeDigitsAndTheTopUnit(long gold, int colour, bool size, string text)
    {
        // FightMgr is a component, so it is created with AddComponent on a new GameObject.
        FightMgr fight = new GameObject("Rules").AddComponent<FightMgr>();
        // Values below 1000 print as they are, and larger values show three significant digits and
        // the top unit: 12345 gives "12.3K" and 123456 gives "123K". A colour index wraps the unit
        // in a color tag, and the size flag adds a size tag.
        Assert.Equal(text, fight.GoldToShowText(Big(gold), colour, size));
    }

    [Theory]
    [InlineData(2024, 1, 31, 2024, 2, 1, 1)]    // month end
    [InlineData(2024, 2, 28, 2024, 3, 1, 2)]    // leap February
    [InlineData(2023, 2, 28, 2023, 3, 1, 1)]
    [InlineData(2024, 1, 15, 2024, 4, 10, 86)]
    [InlineData(2023, 12, 31, 2024, 1, 1, 1)]   // year end
    [InlineData(2023, 11, 30, 2024, 1, 1, 32)]
    [InlineData(2023, 5, 10, 2024, 3, 2, 297)]
    [InlineData(2024, 2, 10, 2025, 1, 5, 330)]  // leap February in the first year
    [InlineData(2022, 6, 1, 2025, 6, 1, 1096)]  // a leap year between
    public void DayCountCrossesMonthAndYearEnds(int y1, int m1, int d1, int y2, int m2, int d2, int days)
    {
        // Worked case: from 2024-01-15 to 2024-04-10 the count is 16 days left in January, plus 29
        // in February, 31 in March and 10 in April, giving 86.
        Assert.Equal(days, SingleClass<DrunkerFun>.Instance.GetDifferentYearDays(y1, m1, d1, y2, m2, d2));
    }

    [Fact]
    public void SmallBallAttackAndPriceFollowTheGrowthConstants()
    {
        // The test reads the SmallBallJson tables and GameRun.Player only after StartFight has
        // run.
        GameRun.StartFight();
        SmallBallJson json = SingleClass<SmallBallJson>.Instance;
        Func<int, double> atk = w => (double)Num(json.smallBallJsonBig[w].Atk);
        Func<int, double> gold = w => (double)Num(json.smallBallJsonBig[w].NeedGold);

        // In GetSmallBallData the third argument selects attack (0) or price (1), matching the
        // caches that hold each.
        Assert.Equal(5 + 9, (int)Num(json.GetSmallBallData(0, 5, 0)));
        Near(49 * Math.Pow(G.ClickAtkLevelBeishu, 5), json.GetSmallBallData(0, 45, 0));
        Assert.Equal(30 * G.SmallOneUpLevelAtkAdd, (int)Num(json.GetSmallBallData(1, 30, 0)));
        Near(100 * Math.Pow(G.SmallTwoUpLevelAtkBeiShu, 5), json.GetSmallBallData(1, 55, 0));
        // For ball 6, the level-30 attack is its table attack times SmallOtherUpLevelAtkBeiShu
        // once for each of the 29 levels above 1. The super ball at index 12 uses
        // SuperUpLevelAtkBeiShu in the same way.
        Near(atk(6) * Math.Pow(G.SmallOtherUpLevelAtkBeiShu, 29), json.GetSmallBallData(6, 30, 0));
        Near(atk(12) * Math.Pow(G.SuperUpLevelAtkBeiShu, 9), json.GetSmallBallData(12, 10, 0));
        // Ball 0's price grows by ClickUpLevelNeedGoldBeishu per level, so level 31 is level 21
        // times ten factors. Other balls grow from their table price by
        // SmallUpLevelNeedGoldBeishu^(level - 1).
        Near((double)Num(json.GetSmallBallData(0, 21, 1)) * Math.Pow(G.ClickUpLevelNeedGoldBeishu, 10), json.GetSmallBallData(0, 31, 1));
        Near(gold(5) * Math.Pow(G.SmallUpLevelNeedGoldBeishu, 19), json.GetSmallBallData(5, 20, 1));
        Near(gold(13) * Math.Pow(G.SmallUpLevelNeedGoldBeishu, 2), json.GetSmallBallData(13, 3, 1));

        // Upgrading one level at a time (as the ball list does) gives what a load computes, and the
        // "next attack" shown before each upgrade is what the upgrade gives.
        foreach (int w in new[] { 0, 1, 5, 13 })
        {
            // The caches are seeded with the level-1 values so that the updates in the loop can
            // build on them.
            json.curSmallBallBigsAtk[w] = json.GetSmallBallData(w, 1, 0);
            json.curSmallBallBigsNeedGold[w] = json.GetSmallBallData(w, 1, 1);
            for (int level = 2; level <= 60; level++)
            {
                // GetNextSmallBallAtkBigData takes the ball's level from the Player, so the level
                // is set one below the level under test.
                SetBallLevel(w, level - 1);
                Assert.Equal(Num(json.GetSmallBallData(w, level, 0)), Num(json.GetNextSmallBallAtkBigData(w)));
                SetBallLevel(w, level);
                // After the level is raised, both caches are updated. Their values must equal a
                // direct computation exactly, not within Near's tolerance.
                json.UpdateCurSmallBallBigData(w, level, 0);
                json.UpdateCurSmallBallBigData(w, level, 1);
                Assert.Equal(Num(json.GetSmallBallData(w, level, 0)), Num(json.curSmallBallBigsAtk[w]));
                Assert.Equal(Num(json.GetSmallBallData(w, level, 1)), Num(json.curSmallBallBigsNeedGold[w]));
            }
        }
    }
    /// <summary>
    /// Indices 0 to 11 are small balls and 12 onward are super balls, so index 13 writes
    /// SuperBallLevel[1].
    /// </summary>
    static void SetBallLevel(int which, int level)
    {
        if (which < 12) GameRun.Player.SmallBallLevel[which] = level;
        else GameRun.Player.SuperBallLevel[which - 12] = level;
    }

    [Fact]
    public void PaddlePriceAndBuffFollowTheGrowthConstants()
    {
        GameRun.StartFight();
        HuaKuaiJson json = SingleClass<HuaKuaiJson>.Instance;
        // Both arrays are indexed by paddle number 0 to 4, in the same order as huaKuaiJsonBig.
        float[] goldBeishu = { G.HuaKuaiYunTunTuUplevelGoldBeishu, G.HuaKuaiDwonUplevelGoldBeishu, G.HuaKuaiRightUplevelGoldBeishu, G.HuaKuaiUpUplevelGoldBeishu, G.HuaKuaiLeftUplevelGoldBeishu };
        float[] atkBeishu = { G.HuaKuaiYunTunTuUplevelAtkBeishu, G.HuaKuaiDwonUplevelAtkBeishu, G.HuaKuaiRightUplevelAtkBeishu, G.HuaKuaiUpUplevelAtkBeishu, G.HuaKuaiLeftUplevelAtkBeishu };

        for (int w = 0; w < 5; w++)
        {
            double baseGold = (double)Num(json.huaKuaiJsonBig[w].NeedGold);
            // The price is the table price times the multiplier once for each level above 1: once
            // at level 1 nothing is applied, at level 3 two factors, and at level 10 nine.
            Assert.Equal(Num(json.huaKuaiJsonBig[w].NeedGold), Num(json.GetNeedGold(w, 1)));
            Near(baseGold * goldBeishu[w] * goldBeishu[w], json.GetNeedGold(w, 3));
            Near(baseGold * Math.Pow(goldBeishu[w], 9), json.GetNeedGold(w, 10));

            // The buff is 0 at level 0 and the table value at level 1, then rises linearly by the
            // attack multiplier per level, so level 11 adds 10 steps. The comparisons use 4
            // decimal places.
            Assert.Equal(0f, json.GetBuffValue(w, 0));
            Assert.Equal(json.huaKuaiJsonBig[w].BuffValue, json.GetBuffValue(w, 1), 4);
            Assert.Equal(json.huaKuaiJsonBig[w].BuffValue + 10 * atkBeishu[w], json.GetBuffValue(w, 11), 4);

            // Each upgrade raises the cached price once, matching the price computed for that level.
            json.curHuakuaiNeedGolds[w] = json.GetNeedGold(w, 1);
            for (int level = 1; level <= 12; level++)
            {
                GameRun.Player.HuaKuaiLevel[w] = level;
                json.UpdateCurHuaKuaiNeedGolds(w);
                Assert.Equal(Num(json.GetNeedGold(w, level)), Num(json.curHuakuaiNeedGolds[w]));
            }
        }
    }

    [Fact]
    public void BigBallColourThresholdsAndSplitHp()
    {
        // A whole ball: FenlieHp = Hp x 0.86, five colour steps of 0.17 x (Hp - FenlieHp), then FenlieHp.
        Assert.Equal(0.86f, G.BigBallFenlieHpBeishu);
        BigBall ball = new BigBall();
        ball.InitBigBall(Big(1000000), 0);
        Assert.Equal(1000000, (long)Num(ball.Hp));
        Assert.Equal(860000, (long)Num(ball.FenlieHp));
        // Worked case: Hp - FenlieHp = 1,000,000 - 860,000 = 140,000, and the step is 0.17 ×
        // 140,000 = 23,800, giving 976,200, then 952,400 and so on down to 881,000. The sixth
        // threshold is FenlieHp itself.
        Assert.Equal(new long[] { 976200, 952400, 928600, 904800, 881000, 860000 }, ball.ColorHps.Select(c => (long)Num(c)));
        // getChaZhiBigDate returns the gap between Hp and FenlieHp.
        Assert.Equal(140000, (long)Num(ball.getChaZhiBigDate()));

        // A split child gets half the parent's last threshold.
        BigBall child = new BigBall();
        child.InitBigBall(ball.ColorHps[5], 1);
        Assert.Equal(430000, (long)Num(child.Hp));
        Assert.Equal(369800, (long)Num(child.FenlieHp));
        // The child's Hp is 860,000 / 2 = 430,000 and its FenlieHp is 430,000 × 0.86 = 369,800.
        // The step is 0.17 × 60,200 = 10,234, so the first threshold is 419,766.
        Assert.Equal(new long[] { 419766, 409532, 399298, 389064, 378830, 369800 }, child.ColorHps.Select(c => (long)Num(c)));
        // The parent's threshold must be left unchanged, even though the child was initialised
        // from that same BigDate.
        Assert.Equal(860000, (long)Num(ball.ColorHps[5]));

        // The last split steps down by 0.17 x Hp and ends at zero (the explosion).
        BigBall last = new BigBall();
        last.InitBigBall(Big(1000), 5);
        // With 5 as the second argument the input is still halved, to 500. The step is 0.17 × 500
        // = 85, giving 415, 330, 245, 160 and 75, then 0.
        Assert.Equal(new long[] { 415, 330, 245, 160, 75, 0 }, last.ColorHps.Select(c => (long)Num(c)));

        // A half that comes to zero is bumped to 1, and so is a zero damage cap.
        BigBall tiny = new BigBall();
        tiny.InitBigBall(new BigDate(), 2);
        Assert.Equal(1, (long)Num(tiny.Hp));
        Assert.Equal(1, (long)Num(tiny.getChaZhiBigDate()));
    }
}
