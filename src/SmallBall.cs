/*
 * Holds one ball's attack and its four block buff values, built from SmallBallJson caches, Player
 * levels and GameInit factors. A number below 12 is a normal ball (Type 0) read from
 * SmallBallLevel; from 12 up it is a super ball (Type 1) read from SuperBallLevel at number - 12.
 * The first InitSmallBall takes the cached current attack; the second clones another ball's attack
 * and, for brotherType 0, multiplies it by the bottom block buff. The Change methods then set or
 * clear one buff each.
 */
using UnityEngine;
using System;

public class SmallBall {

	public BigDate atk { get; set; }

	public int number { get; set;}

	public int Type { get; set; }
	public float RightKuaiAtkBeiShu { get; set; }
	public float TopKuaiShouRuBeiShu { get; set; }
	public float LeftKuaiAreAtk { get; set; }
	public float BottomKuaiFenShenAtk { get; set; }

	/// <summary>
	/// which is the combined index; number keeps the unshifted value while the local which is
	/// reduced by 12 for super balls.
	/// </summary>
	public void InitSmallBall(int which)
	{
		number = which;
	    int curLevel = 0;
	    if (which < 12)
	    {
	        curLevel = SingleClass<Player>.Instance.SmallBallLevel[which];
	        Type = 0;
	    }
	    else
	    {
	        which -= 12;
	        curLevel = SingleClass<Player>.Instance.SuperBallLevel[which];
	        Type = 1;
        }
	   
		atk = new BigDate ();
	    // On a missing config entry or Atk this returns with atk left as a fresh BigDate and the
	    // four buff values unchanged from before.
	    if (SingleClass<SmallBallJson>.Instance.smallBallJsonBig[number] == null)
	    {
	        return;
	    }

		if (SingleClass<SmallBallJson>.Instance.smallBallJsonBig [number].Atk == null) {
			return;
		}
		// Copies the level-scaled value cached in curSmallBallBigsAtk, so InitSmallBallJson must
		// have run first; the JSON base Atk is only checked, not used.
		atk.SetBigDate (SingleClass<SmallBallJson> .Instance.curSmallBallBigsAtk [number].bigDate);

        RightKuaiAtkBeiShu = 0;
        TopKuaiShouRuBeiShu = 0;
        LeftKuaiAreAtk = 0;
        BottomKuaiFenShenAtk = 0;
    }

    /// <summary>
    /// Copies benTiSmallBall's number and attack; the source's buffs are not carried over, and all
    /// four are reset to 0 at the end.
    /// </summary>
    public void InitSmallBall(SmallBall benTiSmallBall, int brotherType)
    {
        number = benTiSmallBall.number;
        int which = number;
        int curLevel = 0;
        if (which < 12)
        {
            curLevel = SingleClass<Player>.Instance.SmallBallLevel[which];
            Type = 0;
        }
        else
        {
            which -= 12;
            curLevel = SingleClass<Player>.Instance.SuperBallLevel[which];
            Type = 1;
        }

        atk = new BigDate();
        atk.SetBigDate(benTiSmallBall.atk.bigDate);

        if (brotherType == 0)
        {
            // Bottom block buff scaled by levels above 1: Clamp with minimum 0 turns a negative
            // level - 1 into 0. Example: BuffValue 1.5, level 3, factor 0.2 gives 1.5 + 2*0.2 =
            // 1.9, while ChangeBottomKuaiBuff uses the full level and gives 2.1.
            float hkBuffValue = SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[1].BuffValue + Mathf.Clamp(SingleClass<Player>.Instance.HuaKuaiLevel[1]-1, 0, SingleClass<Player>.Instance.HuaKuaiLevel[1] - 1) * SingleClass<GameInit>.Instance.HuaKuaiDwonUplevelAtkBeishu;
            atk.Chen(hkBuffValue);
        }
        
        RightKuaiAtkBeiShu = 0;
        TopKuaiShouRuBeiShu = 0;
        LeftKuaiAreAtk = 0;
        BottomKuaiFenShenAtk = 0;
    }

    /// <summary>
    /// Type 0 clears the buff, and type 1 sets it to block entry 2's BuffValue plus its level times
    /// the factor. Any other type leaves the value as it is. The next three methods follow the same
    /// rule with entries 3, 4 and 1.
    /// </summary>
    public void ChangeRightKuaiBuff(int type)
	{
        if (type == 0)
        {
            RightKuaiAtkBeiShu = 0;

        }
        else if (type == 1)
        {
            RightKuaiAtkBeiShu = SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[2].BuffValue + SingleClass<Player>.Instance.HuaKuaiLevel[2] * SingleClass<GameInit>.Instance.HuaKuaiRightUplevelAtkBeishu;
        }
	}

	public void ChangeTopKuaiBuff(int type)
	{
        if (type == 0)
        {
            TopKuaiShouRuBeiShu = 0;

        }
        else if (type == 1)
        {
            TopKuaiShouRuBeiShu = SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[3].BuffValue + SingleClass<Player>.Instance.HuaKuaiLevel[3] * SingleClass<GameInit>.Instance.HuaKuaiUpUplevelAtkBeishu;
        }
    }
	public void ChangeLeftKuaiBuff(int type)
	{
        if (type == 0)
        {
            LeftKuaiAreAtk = 0;
        }
        else if (type == 1)
        {
            LeftKuaiAreAtk = SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[4].BuffValue + SingleClass<Player>.Instance.HuaKuaiLevel[4] * SingleClass<GameInit>.Instance.HuaKuaiLeftUplevelAtkBeishu;
        }
    }
    public void ChangeBottomKuaiBuff(int type)
	{
        if (type == 0)
        {
            BottomKuaiFenShenAtk = 0;

        }
        else if (type == 1)
        {
            BottomKuaiFenShenAtk = SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[1].BuffValue + SingleClass<Player>.Instance.HuaKuaiLevel[1] * SingleClass<GameInit>.Instance.HuaKuaiDwonUplevelAtkBeishu;
        }

    }
}
