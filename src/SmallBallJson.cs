/*
 * Builds per-ball config from the SmallBall JSON and caches each ball's current attack and upgrade
 * cost as BigDate. The caches use the same index as SmallBall.number: below 12 for normal balls,
 * 12 and up for super balls. InitSmallBallJson parses the records, then fills the caches from
 * Player levels through GetSmallBallData. The GetNext methods preview the next level, and
 * UpdateCurSmallBallBigData applies one level step in place. Arrays are sized from
 * GameInit.SmallNums when this singleton is created, so GameInit must be available first.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class SmallBallJson : SingleClass<SmallBallJson>
{
    /// <summary>
    /// Sized from GameInit.SmallNums at construction; the JSON must not hold more records than
    /// this, or the fill loop runs past the end.
    /// </summary>
    public SmallBallJsonBig[] smallBallJsonBig = new SmallBallJsonBig[SingleClass<GameInit>.Instance.SmallNums];

    public int maxJ;
    public BigDate[] curSmallBallBigsAtk = new BigDate[SingleClass<GameInit>.Instance.SmallNums];
    public BigDate[] curSmallBallBigsNeedGold = new BigDate[SingleClass<GameInit>.Instance.SmallNums];
    /// <summary>
    /// Offset for ball 0's attack below level 41: level L gives L + 9, so level 5 gives 14.
    /// </summary>
    private int ClickAtk_param = 9;

    public void InitSmallBallJson()
    {
        string json = SingleClass<ResourseMgr>.Instance.LoadJson("SmallBall");
        
        SmallBallDate _JsonData = JsonUtility.FromJson<SmallBallDate>(json);
        

        // Entries are created only when the slot is empty, so a second call overwrites the fields
        // of the existing objects.
        for (var i = 0; i < _JsonData.TheSmallBallDates.Length; i++)
        {
            if (smallBallJsonBig[i] == null)
            {
                smallBallJsonBig[i] = new SmallBallJsonBig();
            }
            smallBallJsonBig[i].Id = _JsonData.TheSmallBallDates[i].Id;
            smallBallJsonBig[i].Type = _JsonData.TheSmallBallDates[i].Type;
            smallBallJsonBig[i].Name = _JsonData.TheSmallBallDates[i].Name;
            string listAtk = _JsonData.TheSmallBallDates [i].Atk;
            BigDate newAtk = new BigDate ();
            smallBallJsonBig[i].Atk = new BigDate ();
            smallBallJsonBig[i].Atk.SetBigDate(newAtk.SetBigDate(listAtk));
            string listNeedGold = _JsonData.TheSmallBallDates [i].NeedGold;
            BigDate newNeedGold = new BigDate ();
            smallBallJsonBig[i].NeedGold = new BigDate ();
            smallBallJsonBig[i].NeedGold.SetBigDate(newNeedGold.SetBigDate(listNeedGold));

            string listUpLockGold = _JsonData.TheSmallBallDates [i].UpLockGold;
            smallBallJsonBig[i].UpLockGold = new BigDate ();
            smallBallJsonBig[i].UpLockGold.SetBigDate(listUpLockGold);
            smallBallJsonBig[i].UpLockLevel = _JsonData.TheSmallBallDates[i].UpLockLevel;
            smallBallJsonBig[i].Speed = _JsonData.TheSmallBallDates[i].Speed;
        }

        // A separate pass, because GetSmallBallData reads the Atk and NeedGold of entries filled
        // by the loop above.
        for (int i = 0; i < _JsonData.TheSmallBallDates.Length; i++)
        {
            int curLevel = 0;
            if (i < 12)
            {
                curLevel = SingleClass<Player>.Instance.SmallBallLevel[i];
            }
            else
            {
                curLevel = SingleClass<Player>.Instance.SuperBallLevel[i - 12];

            }
            curSmallBallBigsAtk[i] = new BigDate();
            curSmallBallBigsAtk[i] = GetSmallBallData(i, curLevel, 0);
            curSmallBallBigsNeedGold[i] = new BigDate();
            curSmallBallBigsNeedGold[i] = GetSmallBallData(i, curLevel, 1);
        }
    }

    /// <summary>
    /// Previews the next upgrade cost from the cached current cost. Ball 0 multiplies once by
    /// ClickUpLevelNeedGoldBeishu and the others by SmallUpLevelNeedGoldBeishu. At level 1 the
    /// current cost comes back unchanged, in line with UpdateCurSmallBallBigData skipping level 1.
    /// </summary>
    public BigDate GetNextSmallBallNeedGoldBigData (int which) {
		BigDate NeedGoldAdd = new BigDate ();
		NeedGoldAdd.SetBigDate(curSmallBallBigsNeedGold [which].bigDate);
		if ((which < 12 ? SingleClass<Player>.Instance.SmallBallLevel [which] : SingleClass<Player>.Instance.SuperBallLevel [which - 12]) == 1) {
			return NeedGoldAdd;
		}
		if (which == 0) {
			NeedGoldAdd.Chen (SingleClass<GameInit>.Instance.ClickUpLevelNeedGoldBeishu);
		} else {
			NeedGoldAdd.Chen (SingleClass<GameInit>.Instance.SmallUpLevelNeedGoldBeishu);
		}
        return NeedGoldAdd;
	}

	/// <summary>
	/// Previews next-level attack from the cached value, using the same step as one level in
	/// GetSmallBallData. Example: ball 0 at level 39 holds 48 and previews 49; at level 40 it holds
	/// 49 and previews 49 times ClickAtkLevelBeishu, which equals GetSmallBallData(0, 41).
	/// </summary>
	public BigDate GetNextSmallBallAtkBigData(int which) {
		BigDate AtkAdd = new BigDate();
		AtkAdd.SetBigDate (curSmallBallBigsAtk [which].bigDate);

	    int curLevel = 0;
	    if (which < 12)
	    {
	        curLevel = SingleClass<Player>.Instance.SmallBallLevel[which];

        }
	    else
	    {
	        curLevel = SingleClass<Player>.Instance.SuperBallLevel[which - 12];

	    }
		// Balls above 1 at level 0 return the current value unchanged; balls 0 and 1 go on to the
		// step even at level 0.
		if (which > 1 && curLevel == 0) {
			return AtkAdd;
		}
		if (which == 0) {
			if (curLevel < 40 ) {
				AtkAdd.Add (1);
			} else {
				AtkAdd.Chen (SingleClass<GameInit>.Instance.ClickAtkLevelBeishu);
			}
		} else if (which == 1) {
			if (curLevel < 50) {
                AtkAdd.Add(SingleClass<GameInit>.Instance.SmallOneUpLevelAtkAdd);
			} else {
                AtkAdd.Chen(SingleClass<GameInit>.Instance.SmallTwoUpLevelAtkBeiShu);
			}
		} else if (which < 12) {
            AtkAdd.Chen(SingleClass<GameInit>.Instance.SmallOtherUpLevelAtkBeiShu);

		}else {
            AtkAdd.Chen(SingleClass<GameInit>.Instance.SuperUpLevelAtkBeiShu);
        }

        return AtkAdd;
	}

	/// <summary>
	/// Advances a cached value one step, where level is the level the entry should now hold. The
	/// additive branches recompute from level, and the multiplying branches assume the entry holds
	/// the value for level - 1. The preview compares the current level with 40 and 50, one below
	/// the 41 and 51 used here.
	/// </summary>
	public void UpdateCurSmallBallBigData(int which,int level,int returnType) {
		// At level 1 these balls keep what the entry holds; GetSmallBallData gives the JSON base
		// for that level.
		if (which > 1 && level == 1) {
			return;
		}
		if (returnType == 0) {
			if (which == 0) {
				if (level < 41 ) {
                    curSmallBallBigsAtk[which].SetBigDate(level + ClickAtk_param);
                } else {
					curSmallBallBigsAtk [which].Chen (SingleClass<GameInit>.Instance.ClickAtkLevelBeishu);
				}
			} else if (which == 1) {
				if (level < 51) {
					curSmallBallBigsAtk [which].SetBigDate(level * SingleClass<GameInit>.Instance.SmallOneUpLevelAtkAdd);
				} else {
					curSmallBallBigsAtk [which].Chen (SingleClass<GameInit>.Instance.SmallTwoUpLevelAtkBeiShu);
				}
			} else if (which < 12) {
				curSmallBallBigsAtk [which].Chen (SingleClass<GameInit>.Instance.SmallOtherUpLevelAtkBeiShu);	
			}else {
				curSmallBallBigsAtk[which].Chen(SingleClass<GameInit>.Instance.SuperUpLevelAtkBeiShu);
			}
		} else if (returnType == 1) {
			if (level == 1) {
				return;
			}
			if (which == 0) {
				curSmallBallBigsNeedGold [which].Chen (SingleClass<GameInit>.Instance.ClickUpLevelNeedGoldBeishu);
			} else {
				curSmallBallBigsNeedGold [which].Chen (SingleClass<GameInit>.Instance.SmallUpLevelNeedGoldBeishu);
			}
		}
	}

	/// <returns>The small ball data.</returns>
	/// <param name="returnType">return数据格式类型</param>
	public BigDate GetSmallBallData (int which, int level, int returnType){//0表示atk的；1表示needGold的
		BigDate bigDate = new BigDate ();
		if (returnType == 0) {
			if (which == 0) {

				// Ball 0 rises by 1 per level up to 49 at level 40, then multiplies once per
				// further level: level 42 gives 49 * f * f, with f = ClickAtkLevelBeishu.
				if (level < 41) {
                    bigDate.SetBigDate(level + ClickAtk_param);
                } else{
					bigDate.SetBigDate (40 +ClickAtk_param);
					for (int i = 0; i < level - 40; i++) {
						bigDate.Chen (SingleClass<GameInit>.Instance.ClickAtkLevelBeishu);
					}
				}
			} else if (which == 1) {
				// Ball 1 is level times SmallOneUpLevelAtkAdd up to level 50; from 51 it starts at
				// 100 and multiplies once per level above 50.
				if (level < 51) {
					bigDate.SetBigDate(level * SingleClass<GameInit>.Instance.SmallOneUpLevelAtkAdd);
				} else {
					bigDate.SetBigDate (100);
					for (int i = 0; i < level - 50; i++) {
						bigDate.Chen (SingleClass<GameInit>.Instance.SmallTwoUpLevelAtkBeiShu);
					}
				}
			} else if (which < 12) {
				// Other balls take the JSON base at level 1 and multiply once per extra level;
				// level 0 or below also yields the base, since the loop doesn't run.
				bigDate.SetBigDate(SingleClass<SmallBallJson>.Instance.smallBallJsonBig [which].Atk.bigDate);
				for (int i = 0; i < level - 1; i++) {
					bigDate.Chen (SingleClass<GameInit>.Instance.SmallOtherUpLevelAtkBeiShu);
				}
			} else {
				bigDate.SetBigDate(SingleClass<SmallBallJson>.Instance.smallBallJsonBig[which].Atk.bigDate);
				for (int i = 0; i < level - 1; i++)
				{
					bigDate.Chen(SingleClass<GameInit>.Instance.SuperUpLevelAtkBeiShu);
				}
			}
		} else if (returnType == 1) {
			// Cost is the base NeedGold times the factor to the power level - 1; level 3 with
			// factor 1.1 gives base * 1.21.
			bigDate.SetBigDate(SingleClass<SmallBallJson>.Instance.smallBallJsonBig [which].NeedGold.bigDate);
			if (which == 0) {
				for (int i = 0; i < level - 1; i++) {
					bigDate.Chen (SingleClass<GameInit>.Instance.ClickUpLevelNeedGoldBeishu);
				}
			} else {
				for (int i = 0; i < level - 1; i++) {
					bigDate.Chen (SingleClass<GameInit>.Instance.SmallUpLevelNeedGoldBeishu);
				}
			}
		}
		return bigDate;

	}
}

/// <summary>
/// Runtime form of one JSON record, filled by InitSmallBallJson with the string amounts parsed into
/// BigDate.
/// </summary>
public class SmallBallJsonBig
{
    public int Id { get; set; }
    //类型
    public int Type { get; set; }
    //名称
    public string Name { get; set; }
    //等级对应的基础
    public BigDate Atk { get; set; }
    //等级对应金钱	
    public BigDate NeedGold { get; set; }
    //解锁对应金钱
    public BigDate UpLockGold { get; set; }
    public int UpLockLevel { get; set; }
    //小球移动速度
    public float Speed { get; set; }
}

/// <summary>
/// Raw JSON record; Atk, NeedGold and UpLockGold arrive as strings for BigDate to parse.
/// </summary>
[Serializable]
public class TheSmallBallDate
{
    public int Id;

    public int Type;

    public string Name;

    public string Atk;

    public string NeedGold;

    public string UpLockGold;

    public int UpLockLevel;

    public float Speed;
}

/// <summary>
/// Root object for JsonUtility, which cannot parse a top-level array, so the JSON needs a
/// TheSmallBallDates key.
/// </summary>
[Serializable]
public class SmallBallDate
{
    public TheSmallBallDate[] TheSmallBallDates;
}
