/*
 * Holds the game's global settings as one shared singleton: store prices and product IDs, feature
 * switches, localized labels, ad-ball timing and the tuning numbers for levels, balls, HuaKuai and
 * idle rewards. Other singletons read these values directly. GkJson scales level HP by GkHpBeishu,
 * and HuaKuaiJson sizes its arrays by HuaKuaiNums and takes its per-level multipliers from here.
 * Player.InitPlayer writes IsFirst back into this object, so that field holds the saved value only
 * after the player has been loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
//游戏初始化
public class GameInit : SingleClass<GameInit>
{
    /// <summary>
    /// Four prices, the same count as the four product IDs listed in ShopLieBiao.
    /// </summary>
    public float[] USD = new float[4] { 1.99f, 3.99f, 17.99f, 49.99f };
    //当前是否是boss
    public ObscuredBool IsBoss = false;
    public ObscuredBool IsClear = false;
    public bool IsChangeUIBecauseIphone = true;
    //比例变化(与屏幕的宽高比例有关)
    public bool IsChangeUIBecauseBanner = true;
    //中文表
    string[] CnS = new string[9]{ "伤害:", "收入:", "范围伤害:", "分身伤害:", "钻石:","倍数:","时间:","增益","延长"};
    /// <summary>
    /// English labels for the same nine positions as CnS, so index 0 is the damage label and index
    /// 4 the gems label in both arrays. Keep the two arrays in the same order and length.
    /// </summary>
    public string[] EnS = new string[9] { "Atk:", "InCome:", "Area damage:", "Busy damage:", "Gems:", "Multiplier:", "Time:", "Boost" ,"Extend"};
    public string timeDanWeiCn = "分钟";
    public string timeDanWeiEn = "Min";

    //当前语言
    public LanguageType CurLange = LanguageType.En;


    /// <summary>
    /// 充值
    /// </summary>
    public string[] ShopLieBiao = new string[4] { "idle.balls.brick.breaker.ballz.bubbles.free.noads", "idle.balls.brick.breaker.ballz.bubbles.free.spack", "idle.balls.brick.breaker.ballz.bubbles.free.lpack", "idle.balls.brick.breaker.ballz.bubbles.free.xlpack" };
    /// <summary>
    /// 是否开启数据统计
    /// </summary>
    public ObscuredBool IsOpenAnalytics = true;
    /// <summary>
    ///  是否开启充值
    /// </summary>
    public ObscuredBool IsOpenBuy = true;

    /// <summary>
    ///  是否开启转盘
    /// </summary>
    public ObscuredBool IsOpenTenJin = true;
    /// <summary>
    /// 当前分离步骤
    /// </summary>
    public FenLiStepType CurFenLiStepType = FenLiStepType.four;
    public float BannerH = 150f;
    public int DeSigH = 1920;
    // 装所有微信头像的文件夹
    public Dictionary<string, Texture2D> FaceDictionary = new Dictionary<string, Texture2D>();
    //最小出现间隔
    public int AdsBallShowTimeMin = 50;
    //最大出现间隔
    public int AdsBallShowTimeMax = 80;
    //出现之后的隐藏时间
    public int AdsBallHidTIme = 13;
    public int InAdsBallShowTimeMin = 20;
    public int InAdsBallShowTimeMax = 40;

    //从那个关卡开始点击无广告有金币
    public int WhichLevelClickNoCollectGoldHaveAds = 16;

    #region 大数单位判断
    /// <summary>
    /// Twenty-seven unit keys in a fixed order, identical to the private list in Player that
    /// InitPlayer uses to name each position of a saved amount. Changing the order here without
    /// changing that list would make the two disagree.
    /// </summary>
    public string[] danWei = new string[27]{"O","I","L","D","N","A","X","V","C", "Z","H","J","G","F","S","W","R","E","P","U","Y","Q","T","B","M","K","Sleep"};
    #endregion

    //小球解锁
    public int[] SuperBallUnlockLevel = new int[9] { 40, 60, 80, 100, 120, 160, 180, 200, 200};
    /// <summary>
    /// Player.InitPlayer overwrites this with the saved value, so the 1 here only holds until the
    /// player data is loaded.
    /// </summary>
    public int IsFirst = 1;
    //5分钟为当前关卡奖励金币数量 (限定视频 除以10)
    public int FiveMinConnlectGoldTime = 180;

    #region Gk数据变化
    public int jiechenMax = 12;
    public int GkNums = 448;
    /// <summary>
    /// GkJson multiplies the level HP by this factor once per player level, so level 10 starts at
    /// 1.5^10, about 57.7 times the base HP from the Gk table.
    /// </summary>
    public float GkHpBeishu = 1.5f;
    public float BigBallFenlieHpBeishu = 0.86f;
    #endregion

    #region 小球数据变化
    /// <summary>
    /// 21 equals the 12 small-ball slots that Player.UpdateDps reads from SmallBallLevel plus the
    /// nine entries in SuperBallUnlockLevel.
    /// </summary>
    public int SmallNums = 21;
    public int SmallLevelMax = 1000;
    //小球初始攻击力
    public float SmallBallAtkBeiInit = 6.5f;
    //初始小球收入倍数
    public float SmallBallGoldBeiInit = 11f;
    //小球等级1---2,3---11的攻击力提升倍数
    public int SmallOneUpLevelAtkAdd = 2;
    public float SmallTwoUpLevelAtkBeiShu = 1.08f;
    public float SmallOtherUpLevelAtkBeiShu = 1.08f;
    public int SmallXLevel = 500;
    public float SmallXUpLevelAtkBeiShu = 1.08f;
    //超级球(当前等级除以1000)
    public float SuperUpLevelAtkBeiShu = 1.09f;
    //小球金币消耗提升倍数
    public float SmallUpLevelNeedGoldBeishu = 1.1f;
    //小球范围
    public float SmallAre = 4.5f;
    //小球飞行速度
    public float SmallMoveSpeed = 0.2f;
    //超级弹道飞行速度
    public float SuperMoveSpeed = 0.22f;
    //强化效果---小球弹道飞行速度(叠加 拉开差距)
    public float QiangHuaAddSmallMoveSpeed = 0.15f;
    #endregion

    #region 点击数据变化
    //点击等级每提升级 增益倍加 减少40
    public int ClickAtkLevelFenJie = 40;
    //点击等级的倍数
    public float ClickAtkLevelBeishu = 1.13f;
    //点击术语等级提升所需金币的倍数
    public float ClickUpLevelNeedGoldBeishu = 1.15f;
    #endregion

    #region 花块数据变化
    /// <summary>
    /// Sizes HuaKuaiJson's two arrays when that singleton is created. The switch statements there
    /// map only indices 0 to 4 to their multipliers, so a different count needs matching cases and
    /// matching table rows.
    /// </summary>
    public int HuaKuaiNums = 5;
    public int HuaKuaiLevelMax = 1000;
    //等级提升---上上升攻击力(乘于原来的)
    public float HuaKuaiYunTunTuUplevelAtkBeishu = 0.10f;
    /// <summary>
    /// These are additive steps. HuaKuaiJson.GetBuffValue adds one step for each level above 1, so
    /// a HuaKuai at level 3 gets its table BuffValue plus 0.20.
    /// </summary>
    public float HuaKuaiDwonUplevelAtkBeishu = 0.10f;
    public float HuaKuaiRightUplevelAtkBeishu = 0.10f;
    public float HuaKuaiUpUplevelAtkBeishu = 0.10f;
    public float HuaKuaiLeftUplevelAtkBeishu = 0.10f;
    //等级提升---升级后花块升级所需金币倍数
    public float HuaKuaiYunTunTuUplevelGoldBeishu = 1.5f;
    /// <summary>
    /// These are cost factors. HuaKuaiJson.GetNeedGold multiplies the table cost by the factor once
    /// for each level above 1, so level 3 costs 1.5 × 1.5 = 2.25 times the base.
    /// </summary>
    public float HuaKuaiDwonUplevelGoldBeishu = 1.5f;
    public float HuaKuaiRightUplevelGoldBeishu = 1.5f;
    public float HuaKuaiUpUplevelGoldBeishu = 1.5f;
    public float HuaKuaiLeftUplevelGoldBeishu = 1.5f;
    //buff持续时间
    public int LeftBuffTime = 5;
    public int UpBuffTime = 10;
    public int RightBuffTime = 5;
    //boss弱点复制数
    public int BrotherNums = 4;
    //花块最大移动速度
    public float HuakuaiMoveSpeedMin = 1f;
    public float HuakuaiMoveSpeedMax = 10f;
    #endregion

    #region 挂机奖励
    public float GuaJiDpsBiLi = 200f;
    public float GuaJiBiLi = 83f / 1000;
    public int GuaJiTimeMax = 1440;

    #endregion

    #region UI
    //场景出现最大个数
    public int BigBallMaxNum = 32;
    public int BrotherMaxNum = 50;
    public int FreeCollectGoldTimes = 5;
    public bool IsPlayeAds;
    public bool IsQiangHuaCanPlayAds = true;
    public bool IsFirstTure;
    #endregion

    #region 网络相关
    public int NoOnLinePuTonAddGoldTime = 30;
    public int NoOnLinePuTonAddGoldJiShiQi;
    public bool IsNoCollectGoldCanPlayAds;
    public int NoCollectGoldJiShiQi;
    public int NoCollectGoldTime = 30;
    #endregion
    public string connectionString { get; set; }
}
