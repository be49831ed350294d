/*
 * Loads the HuaKuai table and turns each row into a HuaKuaiJsonBig, with the buff value parsed to
 * a float and the costs parsed to big numbers. It then fills curHuakuaiNeedGolds with each
 * HuaKuai's upgrade cost for the player's saved level. GetBuffValue and GetNeedGold derive
 * per-level values from a row plus GameInit's per-index multipliers for indices 0 to 4.
 * UpdateCurHuaKuaiNeedGolds keeps the cached cost current by multiplying it once per call.
 * InitHuaKuaiJson needs Player.HuaKuaiLevel loaded and must run before the other methods read the
 * rows.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;

/// <summary>
/// Raw row as JsonUtility reads it. BuffValue and the two gold amounts stay strings until
/// InitHuaKuaiJson parses them.
/// </summary>
[Serializable]
public class TheHuaKuaiDate
{
    public int Id;
    public string Name;
    public int BuffType;
    public string BuffValue;
    public string NeedGold;
    public string UpLockGold;
    public int UpLockLevel;
}

[Serializable]
public class HuaKuaiDate
{
    /// <summary>
    /// JsonUtility cannot read a top-level JSON array, so the rows are wrapped in this object's
    /// field.
    /// </summary>
    public TheHuaKuaiDate[] TheHuaKuaiDates;
}

public class HuaKuaiJson : SingleClass<HuaKuaiJson>
{
    /// <summary>
    /// Both arrays are sized from GameInit.HuaKuaiNums when this singleton is constructed, so
    /// GameInit must be reachable at that point. Their entries start as null until InitHuaKuaiJson
    /// fills them.
    /// </summary>
    public HuaKuaiJsonBig[] huaKuaiJsonBig = new HuaKuaiJsonBig[SingleClass<GameInit>.Instance.HuaKuaiNums];
    public int maxJ = 0;
    //搞个数组记住升级所需金币 创建时初始化
    public BigDate[] curHuakuaiNeedGolds = new BigDate[SingleClass<GameInit>.Instance.HuaKuaiNums];

    /// <summary>
    /// 初始化花块
    /// </summary>
    public void InitHuaKuaiJson()
    {
        string date = SingleClass<ResourseMgr>.Instance.LoadJson("HuaKuai");
        // The table needs exactly HuaKuaiNums rows. Row i is written to huaKuaiJsonBig[i], and the
        // cost loop below reads every slot of that array.
        HuaKuaiDate dateHuaKuaiJson = JsonUtility.FromJson<HuaKuaiDate>(date);
        // 取数据
        for (int i = 0; i < dateHuaKuaiJson.TheHuaKuaiDates.Length; i++)
        {
            // On a second call the existing row objects are kept and their fields are overwritten,
            // so references to them held elsewhere stay valid.
            if (huaKuaiJsonBig[i] == null)
            {
                huaKuaiJsonBig[i] = new HuaKuaiJsonBig();
            }

            huaKuaiJsonBig[i].Id = dateHuaKuaiJson.TheHuaKuaiDates[i].Id;
            huaKuaiJsonBig[i].Name = dateHuaKuaiJson.TheHuaKuaiDates[i].Name;
            huaKuaiJsonBig[i].BuffType = dateHuaKuaiJson.TheHuaKuaiDates[i].BuffType;
            string buffValue = dateHuaKuaiJson.TheHuaKuaiDates[i].BuffValue;
            // The table writes "1.5" with a point whatever the device's culture.
            huaKuaiJsonBig[i].BuffValue = float.Parse(buffValue, System.Globalization.CultureInfo.InvariantCulture);
            string needGold = dateHuaKuaiJson.TheHuaKuaiDates[i].NeedGold;
            BigDate newNeedGold = new BigDate();
            huaKuaiJsonBig[i].NeedGold = new BigDate();
            huaKuaiJsonBig[i].NeedGold.SetBigDate( newNeedGold.SetBigDate(needGold));
            string lockGold = dateHuaKuaiJson.TheHuaKuaiDates[i].UpLockGold;
            huaKuaiJsonBig[i].UpLockGold.SetBigDate(lockGold);
            huaKuaiJsonBig[i].UpLockLevel = dateHuaKuaiJson.TheHuaKuaiDates[i].UpLockLevel;
        }
        #region 计算当前花块所需金币
        float BeiShu = 0;
        for (int i = 0; i < huaKuaiJsonBig.Length; i++)
        {
            // Relies on Player.HuaKuaiLevel having at least HuaKuaiNums entries, so InitPlayer
            // must run first.
            int level = SingleClass<Player>.Instance.HuaKuaiLevel[i];
            //设置升级所需金币倍数
            switch (i)
            {
                case 0:
                    BeiShu = SingleClass<GameInit>.Instance.HuaKuaiYunTunTuUplevelGoldBeishu;
                    break;
                case 1:
                    BeiShu = SingleClass<GameInit>.Instance.HuaKuaiDwonUplevelGoldBeishu;
                    break;
                case 2:
                    BeiShu = SingleClass<GameInit>.Instance.HuaKuaiRightUplevelGoldBeishu;
                    break;
                case 3:
                    BeiShu = SingleClass<GameInit>.Instance.HuaKuaiUpUplevelGoldBeishu;
                    break;
                case 4:
                    BeiShu = SingleClass<GameInit>.Instance.HuaKuaiLeftUplevelGoldBeishu;
                    break;
                default:
                    break;
            }
            curHuakuaiNeedGolds[i] = new BigDate();
            // Caches the cost for the saved level, computed the same way GetNeedGold computes it
            // on demand.
            curHuakuaiNeedGolds[i] = GetNeedGold(i, level);
        }
        #endregion
    }

    public float GetBuffValue(int which,int level)
    {
        // Level 0 means no buff at all, so it returns 0 rather than the table value.
        if (level == 0)
        {
            return 0;
        }
        float beishu = 0;

        switch (which)
        {
            case 0:
                beishu = SingleClass<GameInit>.Instance.HuaKuaiYunTunTuUplevelAtkBeishu;
                break;
            case 1:
                beishu = SingleClass<GameInit>.Instance.HuaKuaiDwonUplevelAtkBeishu;
                break;
            case 2:
                beishu = SingleClass<GameInit>.Instance.HuaKuaiRightUplevelAtkBeishu;
                break;
            case 3:
                beishu = SingleClass<GameInit>.Instance.HuaKuaiUpUplevelAtkBeishu;
                break;
            case 4:
                beishu = SingleClass<GameInit>.Instance.HuaKuaiLeftUplevelAtkBeishu;
                break;
            default:
                break;
        }
       
        // The table value counts for level 1, and each further level adds one step. A BuffValue of
        // 1.5 at level 3 with step 0.10 gives 1.5 + 2 × 0.10 = 1.7.
        return SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[which].BuffValue + (level - 1) * beishu;
    }

    /// <summary>
    /// 升级所用金币
    /// </summary>
    /// <param name="which"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public BigDate GetNeedGold(int which, int level)
    {
        BigDate bigDate = new BigDate();
        float beishu = 0;
        switch (which)
        {
            case 0:
                beishu = SingleClass<GameInit>.Instance.HuaKuaiYunTunTuUplevelGoldBeishu;
                break;
            case 1:
                beishu = SingleClass<GameInit>.Instance.HuaKuaiDwonUplevelGoldBeishu;
                break;
            case 2:
                beishu = SingleClass<GameInit>.Instance.HuaKuaiRightUplevelGoldBeishu;
                break;
            case 3:
                beishu = SingleClass<GameInit>.Instance.HuaKuaiUpUplevelGoldBeishu;
                break;
            case 4:
                beishu = SingleClass<GameInit>.Instance.HuaKuaiLeftUplevelGoldBeishu;
                break;
            default:
                break;
        }
        // Starts from the table cost and multiplies level − 1 times. Levels 0 and 1 both return
        // the table cost, and level 4 with factor 1.5 returns 3.375 times it.
        bigDate.SetBigDate(SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[which].NeedGold.bigDate);
        for (int i = 0; i < level -1; i++)
        {
            bigDate.Chen(beishu);
        }
        return bigDate;
    }
    /// <summary>
    /// 实时更新花块升级所需金币
    /// </summary>
    public void UpdateCurHuaKuaiNeedGolds(int which)
    {
        int level = SingleClass<Player>.Instance.HuaKuaiLevel[which];
        // At level 1 the cached value already equals the table cost, which InitHuaKuaiJson stores
        // for levels 0 and 1 alike, so there is nothing to scale.
        if (level == 1)
        {
            return;
        }
        float beishu = 0;
        //升级之后是 * 后的倍数  不是*前的
        switch (which)
        {
            case 0:
                beishu = SingleClass<GameInit>.Instance.HuaKuaiYunTunTuUplevelGoldBeishu;
                break;
            case 1:
                beishu = SingleClass<GameInit>.Instance.HuaKuaiDwonUplevelGoldBeishu;
                break;
            case 2:
                beishu = SingleClass<GameInit>.Instance.HuaKuaiRightUplevelGoldBeishu;
                break;
            case 3:
                beishu = SingleClass<GameInit>.Instance.HuaKuaiUpUplevelGoldBeishu;
                break;
            case 4:
                beishu = SingleClass<GameInit>.Instance.HuaKuaiLeftUplevelGoldBeishu;
                break;
            default:
                break;
        }
        // Each call multiplies once. The cache matches GetNeedGold(which, level) only if this runs
        // exactly once after each level increase, after Player.HuaKuaiLevel has been raised.
        curHuakuaiNeedGolds[which].Chen(beishu);
    }
}

/// <summary>
/// Parsed form of a row. NeedGold and UpLockGold are created with the object, and InitHuaKuaiJson
/// relies on that when it writes UpLockGold without creating it.
/// </summary>
public class HuaKuaiJsonBig
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int BuffType { get; set; }
    public float BuffValue { get; set; }
    public BigDate NeedGold = new BigDate();
    public BigDate UpLockGold = new BigDate();
    public int UpLockLevel;
}
