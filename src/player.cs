/*
 * Holds the player's saved state as a singleton and rebuilds it from storage. InitPlayer reads the
 * User record from PlayerPrefsMgr as a list of strings at fixed positions and converts each one
 * into an int, an int array or a big-number gold amount, stored in the anti-cheat library's
 * obscured types. Afterwards, ChangeZYQTime counts down the three timed boosts by a given time and
 * sets their effect values from the QiangHua table, and UpdateDps sums the current attack of every
 * owned ball. InitPlayer has to run before HuaKuaiJson, GkJson and these methods read the loaded
 * values.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;

public class Player : SingleClass<Player>
{
    public int id { get; set; }
    //等级-1
    public ObscuredInt Level { get; set; }
    public ObscuredInt Exp { get; set; }
    //当前财富数值
    public BigDate Gold = new BigDate();
    //当今未收集的艾欧尼亚
    public BigDate NoCollectGold = new BigDate();
    //DPS
    public BigDate Dps;
    //数组 全局都会调用到 通过数值去控制小球攻击与等级
    public ObscuredInt Diam { get; set; }
    public ObscuredInt[] SmallBallLevel { get; set; }
    public ObscuredInt[] SuperBallLevel { get; set; }
    public ObscuredInt[] HuaKuaiLevel { get; set; }
    public ObscuredInt ClickTenBeiTime { get; set; }
    public ObscuredInt SmallAddSpeedTime { get; set; }
    public ObscuredInt SmallShouRuTenBeiTime { get; set; }
    public ObscuredInt[] Forever { get; set; }
    public ObscuredInt[] ShuttleTime { get; set; }
    public ObscuredInt IsHaveAd { get; set; }
    public ObscuredInt IsHvaeMusic { get; set; }
    public string LastDate { get; set; }
    public ObscuredInt AllBeishu { get; set; }
    //第x球 x=表内数字
    public ObscuredInt IsFirst { get; set; }
    //还剩几刀
    public ObscuredInt RecodeNums { get; set; }
    //头像ID
    public ObscuredInt FaceId { get; set; }
    //死了几次
    public ObscuredInt RelifeTimes { get; set; }
    //金币不够时 看广告无序次数
    public ObscuredInt NoAds { get; set; }
    //强化效果---点击倍数
    public ObscuredFloat QHClickBeiShu { get; set; }
    //强化效果---小球弹道飞行速度
    public ObscuredFloat QHAddSmallSpeed { get; set; }
    //强化效果---收入倍加
    public ObscuredFloat QHShouRuBeiShu { get; set; }
    //buff 攻速倍数
    public ObscuredFloat YunTunTuAtkBeishu { get; set; }
    #region 方法

    //初始化所以倍乘
    public void InitAllBeishu()
    {
        // Sum of all Forever entries, so {2, 0, 3} gives 5 and an empty array gives 0.
        AllBeishu = 0;
        for (int i = 0; i < Forever.Length; i++)
        {
            AllBeishu = AllBeishu + Forever[i];
        }
    }
    /// <summary>
    /// 初始化yuntuntu 倍乘
    /// </summary>
    public void InitYunTunTuBuff()
    {
        // Level 0 means the buff is not owned, so the multiplier stays at the neutral value 1.
        if( HuaKuaiLevel[0] == 0 )
        {
            YunTunTuAtkBeishu = 1;
        }
        else
        {
            // Adds one step for every level, including the first, so a BuffValue of 1.5 at level 2
            // with step 0.10 gives 1.7. Needs HuaKuaiJson loaded first.
            YunTunTuAtkBeishu = SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[0].BuffValue + HuaKuaiLevel[0] * SingleClass<GameInit>.Instance.HuaKuaiYunTunTuUplevelAtkBeishu;
        }
    }
    /// <summary>
    /// 初始化玩家数值
    /// </summary>
    public void InitPlayer()
    {
        Dps = new BigDate();
        // Each value is read by a fixed index from 0 to 21, so the stored record needs all 22
        // entries in this order. int.Parse throws on a non-numeric entry.
        List<string> PlayerDate = SingleClass<PlayerPrefsMgr>.Instance.SelectAll(DatetTableType.User);
        id = int.Parse(PlayerDate[0]);
        Level = int.Parse(PlayerDate[1]);
        Exp = int.Parse(PlayerDate[2]);
        //财富数值解析成对应数组
        string GoldS = PlayerDate[3];
        int[] GoldArray = DrunkerFun.Instance.StringToIntArray(GoldS);
        //存储当前金币数据
        for (int i = 0; i < GoldArray.Length; i++)
        {
            // The i-th saved number goes under the i-th unit key, so index 0 is stored as "O" and
            // index 1 as "I". A saved array longer than the 27 keys would run past danWei.
            Gold.bigDate[danWei[i]] = GoldArray[i];
        }
        //当今未收集的艾欧尼亚
        string NoCollectStr = PlayerDate[4];
        int[] NoCollectArray = DrunkerFun.Instance.StringToIntArray(NoCollectStr);
        //存储当前金币数据
        for (int i = 0; i < NoCollectArray.Length; i++)
        {
            // Uses the same position-to-unit-key mapping as Gold.
            NoCollectGold.bigDate[danWei[i]] = NoCollectArray[i];
        }

        Diam = int.Parse(PlayerDate[5]);
        SmallBallLevel = DrunkerFun.Instance.StringToObIntArray(PlayerDate[6]);
        SuperBallLevel = DrunkerFun.Instance.StringToObIntArray(PlayerDate[7]);
        HuaKuaiLevel = DrunkerFun.Instance.StringToObIntArray(PlayerDate[8]);
        ClickTenBeiTime = int.Parse(PlayerDate[9]);
        //倍数
        if (ClickTenBeiTime == 0)
        {
            // Only the inactive case is set here. A running click boost gets its multiplier when
            // ChangeZYQTime runs.
            QHClickBeiShu = 1;
        }
        SmallAddSpeedTime = int.Parse(PlayerDate[10]);
        SmallShouRuTenBeiTime = int.Parse(PlayerDate[11]);
        Forever = DrunkerFun.Instance.StringToObIntArray(PlayerDate[12]);
        // Forever must already be assigned, because InitAllBeishu iterates over it.
        InitAllBeishu();
        ShuttleTime = DrunkerFun.Instance.StringToObIntArray(PlayerDate[13]);
        IsHaveAd = int.Parse(PlayerDate[14]);
        IsHvaeMusic = int.Parse(PlayerDate[15]);
        LastDate = PlayerDate[16];
        IsFirst = int.Parse(PlayerDate[17]);
        RecodeNums = int.Parse(PlayerDate[18]);
        FaceId = int.Parse(PlayerDate[19]);
        RelifeTimes = int.Parse(PlayerDate[20]);
        NoAds = int.Parse(PlayerDate[21]);
        //初始话 第一个球为几
        SingleClass<GameInit>.Instance.IsFirst = IsFirst;
        // Only 0 and 1 change the music state. Any other saved value leaves MusicMgr as it was.
        if (IsHvaeMusic == 0)
        {
            SingleClass<MusicMgr>.Instance.IsPlay = false;
        }
        else if (IsHvaeMusic == 1)
        {
            SingleClass<MusicMgr>.Instance.IsPlay = true;
        }

    }

    /// <summary>
    /// 读档计时处理
    /// </summary>
    /// <param name="time"></param>
    public void ChangeZYQTime(int time)
    {
        //读档计时处理
        if (ClickTenBeiTime > time)
        {
            // Each timer counts down by time and stops at 0: 100 with time 30 becomes 70, and 20
            // with time 30 becomes 0.
            ClickTenBeiTime = ClickTenBeiTime - time;
        }
        else
        {
            ClickTenBeiTime = 0;
        }
        if (ClickTenBeiTime > 0)
        {
            // A running click boost takes its value from QiangHua entry 0. Once its timer has
            // expired, the multiplier falls back to 1.
            QHClickBeiShu = SingleClass<QiangHuaJson>.Instance.qiangHuaDate.TheQiangHuaDates[0].GiveVale;
        }
        else
        {
            QHClickBeiShu = 1;
        }
        if (SmallAddSpeedTime > time)
        {
            SmallAddSpeedTime = SmallAddSpeedTime - time;
        }
        else
        {
            SmallAddSpeedTime = 0;
        }
        if (SmallAddSpeedTime > 0)
        {
            // The speed boost uses entry 2 and the income boost below uses entry 3. Both fall back
            // to 0, not 1, when their timers reach 0.
            QHAddSmallSpeed = SingleClass<QiangHuaJson>.Instance.qiangHuaDate.TheQiangHuaDates[2].GiveVale;
        }
        else
        {
            QHAddSmallSpeed = 0;
        }
        if (SmallShouRuTenBeiTime > time)
        {
            SmallShouRuTenBeiTime = SmallShouRuTenBeiTime - time;
        }
        else
        {
            SmallShouRuTenBeiTime = 0;
        }
        if (SmallShouRuTenBeiTime > 0)
        {
            QHShouRuBeiShu = SingleClass<QiangHuaJson>.Instance.qiangHuaDate.TheQiangHuaDates[3].GiveVale;
        }
        else
        {
            QHShouRuBeiShu = 0;
        }

    }

    /// <summary>
    /// 实时更新DPS
    /// </summary>
    public void UpdateDps()
    {
        // Reset first so that repeated calls recompute the total instead of adding onto the
        // previous one.
        Dps.SetBigDate(0);
        for (int i = 0; i < SingleClass<SmallBallJson>.Instance.curSmallBallBigsAtk.Length; i++)
        {
            int curLevel = 0;
            // Indices 0 to 11 read SmallBallLevel and the rest read SuperBallLevel shifted by 12,
            // so index 14 uses SuperBallLevel[2]. curSmallBallBigsAtk can therefore be no longer
            // than 12 plus the length of SuperBallLevel.
            if (i < 12)
            {
                curLevel = SmallBallLevel[i];
            }
            else
            {
                curLevel = SuperBallLevel[i - 12];
            }
            // Balls at level 0 are not owned and add nothing to the DPS.
            if (curLevel >0)
            {
                Dps.Add(SingleClass<SmallBallJson>.Instance.curSmallBallBigsAtk[i].bigDate);
            }
        }
    }
    #endregion
    #region 大数单位判断
    /// <summary>
    /// Holds the same 27 keys in the same order as GameInit.danWei. InitPlayer maps the position of
    /// each saved number onto these names, so the order matters.
    /// </summary>
    private string[] danWei = new string[]
    {"O",
    "I",
     "L",
     "D",
     "N",
     "A",
     "X",
     "V",
     "C",
     "Z",
     "H",
     "J",
     "G",
     "F",
     "S",
     "W",
     "R",
     "E",
     "P",
     "U",
     "Y",
     "Q",
     "T",
     "B",
     "M",
     "K",
     "Sleep"
    };
    #endregion
}
