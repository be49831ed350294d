using System.Linq;
using UnityEngine;
using Xunit;

public class FightStartTests
{
    [Fact]
    public void FreshSaveSpawnsLevelZeroBallAndBallOne()
    {
        FightMgr fight = GameRun.StartFight();
        Assert.Equal(0, (int)GameRun.Player.Level);
        Assert.Single(fight.BigBallList);
        Assert.Equal(SingleClass<GkJson>.Instance.CurGkHpBig.getbigDateS(), fight.GkHp.getbigDateS());
        Assert.Contains(fight.SmallBallList, b => b.GetComponent<SmallBallMgr>().smallBall.number == 1);
    }
}
