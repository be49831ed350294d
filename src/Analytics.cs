/*
 * Turns numeric event codes from game code into colon-separated analytics event names and forwards
 * each one to IxlatorIAPSDK.gameAnalyticsEvent through Send. SendEvent picks a category (buttons,
 * progress, ads or purchases). Each category method then takes a name from the constants below and
 * often appends numbers read from the Player singleton, from PlayerPrefs counters, or from a day
 * count since a stored time. Numbers are offset by 10000 or 1000 before they are appended. Day
 * counts compare a stored date string with the time held by the NoOnLineMgr on the scene object
 * named NoOnLine, or with the device UTC time when that string is empty.
 */
using System.Collections.Generic;
using MyFramework;
using UnityEngine;
using IxlaTorGame.Tools.IAP;

/// <summary>
/// 通用型统计代码 随时更新
/// </summary>
public class Analytics : MonoSingleton<Analytics>
{
    /// <summary>
    /// Added to levels, counts, codes and day indices before they go into an event name, so 3
    /// becomes 10003 and every value from 0 to 9999 comes out with five digits.
    /// </summary>
    private const int yiwan = 10000; //10000
    /// <summary>
    /// Smaller offset used for retreat counts, slot numbers and purchase numbers, so 1 becomes
    /// 1001.
    /// </summary>
    private const int yiqian = 1000;//1000


    #region  Button
    /// <summary>
    /// Button names are sent exactly as written, with nothing appended; SendEventButton maps its
    /// two codes onto one of them.
    /// </summary>
    private const string Button_Reward = "Button:Reward";                           //点击每日奖励界面关闭按钮次数
    private const string Button_MiniBall = "Button:MiniBall";                       //左侧小球按钮;
    private const string Button_Slider = "Button:Slider";                           //右侧滚动条按钮的点击次数
    private const string Button_Boosters = "Button:Boosters";                       //右下角换肤按钮的点击次数;
    private const string Button_Shop = "Button:Shop";                               //右下角商店按钮的点击次数;
    private const string Button_Setting = "Button:Setting";                         //设置按钮的点击次数
          
    /// <summary>
    /// SendEventButton sends these four for BoosterUI codes 0 to 3, in this order.
    /// </summary>
    private const string Button_Boosters_Click_Attack = "Button:Boosters:Click_Attack";
    private const string Button_Boosters_Click_Auto = "Button:Boosters:Click_Auto";
    private const string Button_Boosters_Ball_Speed = "Button:Boosters:Ball_Speed";
    private const string Button_Boosters_Reward_Up = "Button:Boosters:Reward_Up";
          
    /// <summary>
    /// Atype 3 sends Sound_Close for BType 0 and Sound_Open for BType 1.
    /// </summary>
    private const string Button_Sound_Close = "Button:Sound_Close";
    private const string Button_Sound_Open = "Button:Sound_Open";
    #endregion  

    #region Event
    #region Unlock_Mini_Unlock_
    /// <summary>
    /// 解锁左侧自定义小球类型
    /// 
    /// Unlock_Mini:Unlock_Mini_%00001小球编号:小球类名
    /// 解锁动画录制入口一共有4种
    /// 左边小球商店（点击在玩按钮） - Action_type 1 
    /// 右边滑块商店（点击在玩按钮） - Action_type 2
    /// 购买升级（小球）（成功界面点击在玩）- Action_type 3
    /// 购买升级（滚动条）（成功界面点击在玩）- Action_type 4
    /// 购买升级（成功界面关闭点击趣喵）- Action_type 5
    /// 当在动画播放期间关闭应用的时候
    /// 网络请求失败，
    /// </summary>
    private const string Process_Unlock_Mini_Unlock_ = "Process_1:Unlock_Mini:Unlock_";
    #endregion

    #region  Unlock_Super
    /// <summary>
    /// 解锁高级滑块（划快）第一个滑块（默认第二个滑块我们没做 这里只.1000）
    /// 
    /// Unlock_Super:Lv1000%1:天数
    /// 100: 是高级滑块编号
    /// Lv  玩家购买标识：0为 没有购买  1为购买
    /// 天数  从安装开始
    /// </summary>
    private const string Process_Unlock_Super = "Process_1:Unlock_Super:";
    #endregion

    #region  Unlock_Slider
    /// <summary>
    /// 岩浆滑块(滑块4 ？ 1001)
    /// 
    /// Unlock_Slider:Lv1001%0
    /// 1001: 是岩浆滑块编号
    /// 1    1 为    已购买
    ///      0 为    未购买
    /// </summary>
    private const string Process_Unlock_Slider_Lv10011 = "Process_1:Unlock_Slider:Lv10011:";

    /// <summary>
    /// 水泥滑块(滑块5 ？1005)
    ///
    /// Unlock_Slider:Lv1005%0
    /// 1005: 是水泥滑块编号
    /// 1    1 为    已购买
    ///      0 为    未购买
    /// </summary>
    private const string Process_Unlock_Slider_Lv10015 = "Process_1:Unlock_Slider:Lv10015:";

    /// <summary>
    /// 高级滑块（划快）
    /// Unlock_Slider:Day%1:天数
    /// Day：高级滑块解锁操作次数
    /// 天数  从安装开始
    /// </summary>
    private const string Process_Slider_Day = "Process_1:Slider:Day";
    #endregion

    #region Re
    /// <summary>
    /// 撤离次数
    /// </summary>
    private const string Process_Re = "Process_1:Re";

    /// <summary>
    /// 精灵关卡撤离次数
    /// </summary>
    private const string Process_Level_Re = "Process_1:Level:Re";

    /// <summary>
    /// 首次精灵关卡撤离次数
    /// </summary>
    private const string Process_First_Play = "Process_1:First_Play_1:Re";

    /// <summary>
    /// 每关首次撤离统计
    /// </summary>
    private const string Process_First_Re = "Process_1:First_Re:";

    /// <summary>
    /// 游戏重来次数
    /// </summary>
    private const string Process_Re_Try_Re = "Process_1:Re_Try:Re";//1

    /// <summary>
    /// 游戏放弃撤离后重来
    /// </summary>
    private const string Process_Re_Try_Cancle_Re = "Process_1:Re_Try_Cancle:Re";//2
    #endregion

    #region Player
    /// <summary>
    /// 用户第一次点击
    /// </summary>
    private const string Process_Player_First_Tap = "Process_1:Player:First_Tap";
    #endregion
    #endregion

    #region Ads
    /// <summary>
    /// 广告
    /// </summary>
    /// 
    /// <summary>
    /// 正常游戏胜利界面（无在线时间），不算成功广告  Ads:Interstitial:Reward
    /// 点击（币）按钮到广告成功后统计。               Ads:Interstitial:Reward
    /// 
    /// 离线弹出成功广告视频    Ads:Interstitial:Reward_Offline  
    /// 
    /// 视频广告               Ads:Video:Double_Coins  
    /// 撤离 3 倍           Ads:Video:Double_Coins  
    /// 胜利界面点击画卡提一级   Ads:Video:Boosters:Click_Attack  
    /// 胜利界面点击画卡提一级   Ads:Video:Boosters:Click_Auto  
    /// 胜利界面点击画卡提一级   Ads:Video:Boosters:Ball_Speed  
    /// 胜利界面点击画卡提一级   Ads:Video:Boosters:Reward_Up   
    /// 喵包 、提级                            Ads:Day_Interstitial:Day1:  
    ///  
    /// 离线成功界面点击广告按钮                   Ads:Day_Video:Day1  
    /// 离线成功界面点击两倍按钮                   Ads:Day_Video:Day1  
    /// 
    /// 撤离失败  
    /// 点击成功界面广告按钮   Ads:Pull_Failed:Reward  
    /// 离线失败界面广告按钮   Ads:Pull_Failed:Offline  
    /// 离线双倍按钮         Ads:Pull_Failed:Double
    /// 
    /// 用户生命周期 播放广告次数     
    /// 每次插屏广告播放成功            Ads:User_Lif
    /// 
    /// 平均每次广告周期   播放广告次数
    /// 
    /// 每次视频广告成功                 Ads:User_Life:0
    /// 
    /// 广告数据
    /// 直接从广告接口统计里面获取
    ///  
    /// Ads:Video:Boosters:Ads_Box
    /// Ads:Interstitial:Boosters:InAds_Box
    /// Ads:Show:VideoAdsBox
    /// Ads:Show:InAdsBox
    ///
    /// 用户生命周期 播放广告次数
    /// 每次插屏广告播放成功            Ads:User_Lif
    ///
    /// 平均每次广告周期   播放广告次数
    ///
    /// 每次视频广告成功                 Ads:User_Life:0
    ///
    /// 广告数据
    /// 直接从广告接口统计里面获取
    /// </summary>

    private const string Ads_Interstitial_Reward = "Ads:Interstitial:Reward";
    private const string Ads_Interstitial_Reward_Offline = "Ads:Interstitial:Reward_Offline";
    private const string Ads_Video_Double_Coins = "Ads:Video:Double_Coins";
    private const string Ads_Video_Boosters_Click_Attack = "Ads:Video:Boosters:Click_Attack";
    private const string Ads_Video_Boosters_Click_Auto = "Ads:Video:Boosters:Click_Auto";
    private const string Ads_Video_Boosters_Ball_Speed = "Ads:Video:Boosters:Ball_Speed";
    private const string Ads_Video_Boosters_Reward_Up = "Ads:Video:Boosters:Reward_Up";
    /// <summary>
    /// The day index and a suffix are appended straight after Day with no colon, as SendeventAds
    /// cases 4 and 5 build them.
    /// </summary>
    private const string Ads_Day_Interstitial_Day = "Ads:Day_Interstitial:Day";
    private const string Ads_Day_Video_Day = "Ads:Day_Video:Day";
    private const string Ads_Pull_Failed_Reward = "Ads:Pull_Failed:Reward";
    private const string Ads_Pull_Failed_Offline = "Ads:Pull_Failed:Offline";
    private const string Ads_Pull_Failed_Double = "Ads:Pull_Failed:Double";
    /// <summary>
    /// Ends in a colon because SendeventAds appends 10000 plus a lifetime count stored in
    /// PlayerPrefs; the video name below works the same way.
    /// </summary>
    private const string Ads_User_Life_Interstitial = "Ads:User_Life:Interstitial:";
    private const string Ads_Video_Boosters_Ads_Box = "Ads:Video:Boosters:Ads_Box";
    private const string Ads_Interstitial_Boosters_InAds_Box = "Ads:Interstitial:Boosters:InAds_Box";
    private const string Ads_Show_VideoAdsBox = "Ads:Show:VideoAdsBox";
    private const string Ads_Show_InAdsBox = "Ads:Show:InAdsBox";
    private const string Ads_User_Life_Video = "Ads:User_Life:Video:";

    #endregion
    #region IAP
    /// <summary>
    /// View Content
    /// 玩家点击购买钻石总数
    /// IAP：D%00001:分类：编号:
    /// </summary>
    private const string IAP_D = "IAP:D";
    /// <summary>
    /// 第一次支付统计  IAP:First_pay:0
    /// </summary>
    private const string IAP_First_pay = "IAP:First_pay:";

    /// <summary>
    /// 第3次以上的支付统计
    /// IAP:Repeat_Pay:次数
    /// </summary>
    private const string IAP_Repeat_Pay = "IAP:Repeat_Pay:";


    #endregion

    private void Start()
    {
        // Keeps this object alive across scene loads, so the same instance keeps receiving events
        // after a scene change.
        DontDestroyOnLoad(gameObject);
    }


    /// <summary>
    /// Every event string goes through here. It is logged with the "AnalyTics:" prefix and then
    /// handed unchanged to IxlatorIAPSDK.gameAnalyticsEvent.
    /// </summary>
    private void Send(string S)
    {
        Debug.Log("AnalyTics:" + S);
        IxlatorIAPSDK.gameAnalyticsEvent(S);
    }

    /// <summary>
    /// 见函数调用
    /// </summary>
    /// <param name="type"></param>
    /// <param name="Atype"></param>
    /// <param name="Btype"></param>
    public void SendEvent(int type, int Atype, int Btype = -1)
    {
        // type picks the category: 0 buttons, 1 progress, 2 ads, 3 purchases, and any other value
        // sends nothing. Atype and Btype are passed on unchanged, so Btype arrives as -1 when the
        // caller leaves it out.
        switch (type)
        {
            case 0:
                SendEventButton(Atype, Btype);
                break;
            case 1:
                SendeventProcess(Atype, Btype);
                break;
            case 2:
                SendeventAds(Atype, Btype);
                break;
            case 3:
                SendeventAip(Atype, Btype);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Button
    /// </summary>
    /// <param name="Atype"></param>
    /// <param name="BType"></param>
    private void SendEventButton(int Atype, int BType = 0)
    {
        // Atype picks the screen and BType the control on it; any pair not listed below sends
        // nothing.
        switch (Atype)
        {
            case 0://UI界面

                switch (BType)
                {
                    // Screen code 0 has a single control, the daily reward close button.
                    case 0:
                        Send(Button_Reward);
                        break;
                    default:
                        break;
                }
                break;
            case 1:  // MainUI
                switch (BType)
                {
                    // EButtonType members are used as case labels in a switch on an int, so they
                    // must be int constants.
                    case EButtonType.EButtonBall:
                        Send(Button_MiniBall);
                        break;
                    case EButtonType.EButtonHuaKuai:
                        Send(Button_Slider);
                        break;
                    case EButtonType.EButtonQiangHua:
                        Send(Button_Boosters);
                        break;
                    case EButtonType.EButtonShop:
                        Send(Button_Shop);
                        break;
                    case EButtonType.EButtonSet:
                        Send(Button_Setting);
                        break;
                    default:
                        break;
                }
                break;
            case 2://BoosterUI
                switch (BType)
                {
                    case 0:
                        Send(Button_Boosters_Click_Attack);
                        break;
                    case 1:
                        Send(Button_Boosters_Click_Auto);
                        break;
                    case 2:
                        Send(Button_Boosters_Ball_Speed);
                        break;
                    case 3:
                        Send(Button_Boosters_Reward_Up);
                        break;
                    default:
                        break;
                }
                break;
            case 3://声音开关
                switch (BType)
                {
                    case 0:
                        Send(Button_Sound_Close);
                        break;
                    case 1:
                        Send(Button_Sound_Open);
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// 流程和事件
    /// </summary>
    /// <param name="Atype"></param>
    /// <param name="BType"></param>
    private void SendeventProcess(int Atype, int BType = -1)
    {
        switch (Atype)
        {
            // Sends one event per small ball slot whose level is above zero, each built from the
            // same prefix and entry code.
            case 0://Game Unlock_Mini_编号:小球类名                             
                // BType is the entry point code, so BType 2 gives the prefix
                // Process_1:Unlock_Mini:Unlock_10002.
                string S0 = Process_Unlock_Mini_Unlock_ + (yiwan + BType);//当前动画类型编号
                for (int i = 0; i < SingleClass<Player>.Instance.SmallBallLevel.Length; i++)//玩家编号
                {
                    string S01 = S0;
                    if (SingleClass<Player>.Instance.SmallBallLevel[i] > 0)
                    {
                        // Slot 0 uses a Click segment and the other slots carry their own index.
                        // With BType 2 and levels {3,0,5}, this sends ...Unlock_10002:Click:10003
                        // and ...Unlock_10002:Ball_10002:10005; slot 1 sends nothing because its
                        // level is 0, and a call where every level is 0 sends no event.
                        if (i == 0)
                        {
                            S01 = S01 + ":Click:" + (yiwan + SingleClass<Player>.Instance.SmallBallLevel[i]);//点击小球
                        }
                        else
                        {
                            S01 = S01 + ":Ball_" + (yiwan + i) + ":" + (yiwan + SingleClass<Player>.Instance.SmallBallLevel[i]);//其他小球
                        }
                        Send(S01);
                    }
                }
                break;
            case 1://Game    Unlock_Super
                string FirstInTime = PlayerPrefs.GetString("FirstInTime");//首次开机时间
                // Needs an active scene object named NoOnLine that carries a NoOnLineMgr.
                // Otherwise GameObject.Find returns null and the GetComponent call throws a
                // NullReferenceException.
                string NowTime = GameObject.Find("NoOnLine").GetComponent<NoOnLineMgr>().S;//当前时间
                // An empty time string falls back to device UTC time, formatted as yyyy-MM-dd
                // HH:mm:ss.
                if (NowTime == string.Empty)
                {
                    NowTime = System.DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
                }
                // Both strings are parsed by StringTimeToMin, and the first three entries of each
                // list go to GetDifferentYearDays as the date parts.
                List<int> FirstInDate = SingleClass<DrunkerFun>.Instance.StringTimeToMin(FirstInTime);
                List<int> NowDate = SingleClass<DrunkerFun>.Instance.StringTimeToMin(NowTime);
                int DeltaDay = SingleClass<DrunkerFun>.Instance.GetDifferentYearDays(FirstInDate[0], FirstInDate[1], FirstInDate[2],
                        NowDate[0], NowDate[1], NowDate[2]);
                // Adding 1 numbers the day of FirstInTime as Day10001, so BType 0 on that day
                // gives Process_1:Unlock_Super:10000:Day10001.
                string S11 = Process_Unlock_Super + (yiwan + BType) + ":Day" + (yiwan + DeltaDay + 1);
                Send(S11);
                break;
            case 2://Game    Unlock_Slider_Lv10011 //第一个滑块（10010）Lv10011
                string S2 = Process_Unlock_Slider_Lv10011;
                // Appends 1 when HuaKuaiLevel[1] is above zero and 0 otherwise, giving
                // Process_1:Unlock_Slider:Lv10011:1 or :0.
                if (SingleClass<Player>.Instance.HuaKuaiLevel[1] > 0)
                {
                    S2 += 1.ToString();
                }
                else
                {
                    S2 += 0.ToString();
                }
                Send(S2);
                break;
            case 3://Game    Unlock_Slider_Lv10015   //水泧滑块（10010）Lv10015
                // Gives Process_1:Unlock_Slider:Lv10015:1 or :0, depending on HuaKuaiLevel[1].
                string S3 = Process_Unlock_Slider_Lv10015;
                if (SingleClass<Player>.Instance.HuaKuaiLevel[1] > 0)
                {
                    S3 += 1.ToString();
                }
                else
                {
                    S3 += 0.ToString();
                }
                Send(S3);
                break;
            case 4://Game    Unlock_Slider_Day 皇宫猫酱解锁的按钮index
                string S40 = Process_Slider_Day;
                // Same day count as Atype 1, but measured from the UnLockDownHuakTime entry.
                // PlayerPrefs.GetString returns an empty string when that key was never saved.
                string UnLockTime = PlayerPrefs.GetString("UnLockDownHuakTime");
                string NowTime1 = GameObject.Find("NoOnLine").GetComponent<NoOnLineMgr>().S;//当前时间
                if (NowTime1 == string.Empty)
                {
                    NowTime1 = System.DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
                }
                List<int> UnLockDate = SingleClass<DrunkerFun>.Instance.StringTimeToMin(UnLockTime);
                List<int> NowDate1 = SingleClass<DrunkerFun>.Instance.StringTimeToMin(NowTime1);
                int DeltaDay1 = SingleClass<DrunkerFun>.Instance.GetDifferentYearDays(UnLockDate[0], UnLockDate[1], UnLockDate[2],
                        NowDate1[0], NowDate1[1], NowDate1[2]);
                // No colon before the number, so the unlock day itself gives
                // Process_1:Slider:Day10001.
                S40 += (yiwan + DeltaDay1 + 1);
                Send(S40);
                break;
            case 5://Game    Re 撤退次数 BType 1开始
                string S5 = Process_Re;
                // BType is appended with the 1000 offset, so BType 1 gives Process_1:Re1001.
                S5 += (yiqian + BType);

                // Sends one event per owned small ball and then one per owned slider, each
                // starting from the same Re prefix; a slot at level 0 is skipped.
                for (int i = 0; i < SingleClass<Player>.Instance.SmallBallLevel.Length; i++)//玩家编号
                {
                    if (SingleClass<Player>.Instance.SmallBallLevel[i] == 0)
                    {
                        continue;
                    }
                    string S01 = S5;
                    if (i == 0)
                    {
                        S01 = S01 + ":Click:" + (yiwan + SingleClass<Player>.Instance.SmallBallLevel[i]);//点击小球
                    }
                    else
                    {
                        // Balls other than slot 0 use a Mini segment with the 1000 offset, so slot
                        // 2 at level 4 gives Process_1:Re1001:Mini1002:10004.
                        S01 = S01 + ":Mini" + (yiqian + i) + ":" + (yiwan + SingleClass<Player>.Instance.SmallBallLevel[i]);//其他小球
                    }
                    Send(S01);
                }


                for (int i = 0; i < SingleClass<Player>.Instance.HuaKuaiLevel.Length; i++)//玩家编号
                {
                    if (SingleClass<Player>.Instance.HuaKuaiLevel[i] == 0)
                    {
                        continue;
                    }
                    string S01 = S5;
                    // Slider slots are numbered from 1, so HuaKuaiLevel[0] at level 2 gives
                    // Process_1:Re1001:Slider1001:10002.
                    S01 = S01 + ":Slider" + (yiqian + i + 1) + ":" + (yiwan + SingleClass<Player>.Instance.HuaKuaiLevel[i]);//其他小球

                    Send(S01);
                }
                break;
            case 6://精灵关卡撤离次数           
                // RelifeTimes is counted from 1. Zero retreats at level 12 gives
                // "Process_1:Level:Re1001:10012".
                string S6 = Process_Level_Re + (yiqian + SingleClass<Player>.Instance.RelifeTimes + 1) + ":" + (yiwan + SingleClass<Player>.Instance.Level);//当前关卡
                Send(S6);
                break;
            case 7://每关首次撤离统计 
                // Only the current level is appended, so level 12 gives Process_1:First_Re:10012.
                string S7 = Process_First_Re + (yiwan + SingleClass<Player>.Instance.Level);//当前关卡
                Send(S7);
                break;
            case 8://首次精灵关卡撤离次数     
                // Same layout as Atype 6 under the First_Play prefix.
                string S8 = Process_First_Play + (yiqian + SingleClass<Player>.Instance.RelifeTimes + 1) + ":" + (yiwan + SingleClass<Player>.Instance.Level);//当前关卡
                Send(S8);
                break;
            case 9://游戏重来次数
                // GetInt returns 0 when the key was never saved, which gives a trailing 10000.
                int RelifeChanelTimes = PlayerPrefs.GetInt("RelifeChanelTimes");//尝试撤离次数
                // RelifeTimes 2 and RelifeChanelTimes 3 give Process_1:Re_Try:Re1003:10003.
                string S9 = Process_Re_Try_Re + (yiqian + SingleClass<Player>.Instance.RelifeTimes + 1) + ":" + (yiwan + RelifeChanelTimes);//(jq0（精灵关卡）：jq1反复等待撤离
                Send(S9);
                break;
            case 10://游戏放弃撤离后重来
                int RelifeChanelTimes1 = PlayerPrefs.GetInt("RelifeChanelTimes");//尝试撤离次数
                // Same numbers as Atype 9, under the Re_Try_Cancle prefix.
                string S10 = Process_Re_Try_Cancle_Re + (yiqian + SingleClass<Player>.Instance.RelifeTimes + 1) + ":" + (yiwan + RelifeChanelTimes1);//(jq0（精灵关卡）：jq1反复等待撤离
                Send(S10);
                break;
            case 11://用户第一次点击
                // Sent with nothing appended.
                string S61 = Process_Player_First_Tap;
                Send(S61);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// 广告
    /// </summary>
    /// <param name="Atype"></param>
    /// <param name="BType"></param>
    private void SendeventAds(int Atype, int Btype = -1)
    {
        // Atype 0 to 13 select an ad event. Code 6 has no case, so it sends nothing, like any
        // other unknown code.
        switch (Atype)
        {
            case 0://正常游戏胜利界面（无在线时间），不算成功广告  Ads:Interstitial:Reward
                // Atype 0, 1, 2, 7, 8, 9, 12 and 13 each send a fixed name with no numbers.
                string S0 = Ads_Interstitial_Reward;
                Send(S0);
                break;
            case 1://离线弹出成功广告视频    Ads:Interstitial:Reward_Offline
                string S1 = Ads_Interstitial_Reward_Offline;
                Send(S1);
                break;
            case 2://视频广告:2.离线成功界面点击两倍按钮                Ads:Video:Double_Coins
                string S2 = Ads_Video_Double_Coins;
                Send(S2);
                break;
            case 3://视频广告：胜利界面点击画卡和喵包提级                  Ads:Day_Interstitial:Day1
                // If Btype is outside 0 to 5 the name stays empty, and Send still forwards the
                // empty string.
                string S31 = string.Empty;

                switch (Btype)//点击动画类型
                {
                    case 0:
                        S31 = Ads_Video_Boosters_Click_Attack;
                        break;
                    case 1:
                        S31 = Ads_Video_Boosters_Click_Auto;
                        break;
                    case 2:
                        S31 = Ads_Video_Boosters_Ball_Speed;
                        break;
                    case 3:
                        S31 = Ads_Video_Boosters_Reward_Up;
                        break;
                    case  4:
                        S31 = Ads_Video_Boosters_Ads_Box;
                        break;
                    case  5:
                        S31 = Ads_Interstitial_Boosters_InAds_Box;
                        break;
                    default:
                        break;
                }
                Send(S31);
                break;
            case 4://插屏广告：1.喵包、提级   4.离线成功界面点击广告按钮                 Ads:Day_Interstitial:Day1
                string S41 = string.Empty;
                // Day index counted from FirstInTime in the same way as SendeventProcess Atype 1.
                string FirstInTime1 = PlayerPrefs.GetString("FirstInTime");//首次开机时间
                string NowTime1 = GameObject.Find("NoOnLine").GetComponent<NoOnLineMgr>().S;//当前时间
                if (NowTime1 == string.Empty)
                {
                    NowTime1 = System.DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
                }
                List<int> FirstInDate1 = SingleClass<DrunkerFun>.Instance.StringTimeToMin(FirstInTime1);
                List<int> NowDate1 = SingleClass<DrunkerFun>.Instance.StringTimeToMin(NowTime1);
                int DeltaDay1 = SingleClass<DrunkerFun>.Instance.GetDifferentYearDays(FirstInDate1[0], FirstInDate1[1], FirstInDate1[2],
                        NowDate1[0], NowDate1[1], NowDate1[2]);
                switch (Btype)//点击动画类型
                {
                    case 0://点击成功界面广告按钮
                        // On the day of FirstInTime, Btype 0 gives
                        // Ads:Day_Interstitial:Day10001:Reward; any other Btype outside 0 to 2
                        // leaves S41 empty.
                        S41 = Ads_Day_Interstitial_Day + (yiwan + DeltaDay1 + 1) + ":Reward";
                        break;
                    case 1://离线弹出成功广告
                        S41 = Ads_Day_Interstitial_Day + (yiwan + DeltaDay1 + 1) + ":Reward_Offline";
                        break;
                    case 2://离线弹出成功广告
                        S41 = Ads_Day_Interstitial_Day + (yiwan + DeltaDay1 + 1) + ":In_AdsBox";
                        break;
                    default:
                        break;
                }

                Send(S41);
                break;
            case 5://视频广告：1.喵包、提级   4.离线成功界面点击广告按钮                 Ads:Day_Video:Day1
                // The day part is built as in Atype 4, and Btype 0 to 5 picks the suffix. Two days
                // after FirstInTime, Btype 4 gives Ads:Day_Video:Day10003:Double_Coins.
                string S51 = string.Empty;
                string FirstInTime2 = PlayerPrefs.GetString("FirstInTime");//首次开机时间
                string NowTime2 = GameObject.Find("NoOnLine").GetComponent<NoOnLineMgr>().S;//当前时间
                if (NowTime2 == string.Empty)
                {
                    NowTime2 = System.DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
                }
                List<int> FirstInDate2 = SingleClass<DrunkerFun>.Instance.StringTimeToMin(FirstInTime2);
                List<int> NowDate2 = SingleClass<DrunkerFun>.Instance.StringTimeToMin(NowTime2);
                int DeltaDay2 = SingleClass<DrunkerFun>.Instance.GetDifferentYearDays(FirstInDate2[0], FirstInDate2[1], FirstInDate2[2],
                        NowDate2[0], NowDate2[1], NowDate2[2]);

                switch (Btype)//点击动画类型
                {
                    case 0:
                        S51 = Ads_Day_Video_Day + (yiwan + DeltaDay2 + 1) + ":Click_Attack";                               
                        break;
                    case 1:
                        S51 = Ads_Day_Video_Day + (yiwan + DeltaDay2 + 1) + ":Click_Auto";
                        break;
                    case 2:
                        S51 = Ads_Day_Video_Day + (yiwan + DeltaDay2 + 1) + ":Ball_Speed";
                        break;
                    case 3:
                        S51 = Ads_Day_Video_Day + (yiwan + DeltaDay2 + 1) + ":Reward_Up";
                        break;
                    case 4:
                        S51 = Ads_Day_Video_Day + (yiwan + DeltaDay2 + 1) + ":Double_Coins";
                        break;
                    case 5:
                        S51 = Ads_Day_Video_Day + (yiwan + DeltaDay2 + 1) + ":Ads_Box";
                        break;
                    default:
                        break;
                }                
                // An unmatched Btype sends an empty name here as well.
                Send(S51);
                break;
            case 7://撤离失败点击成功界面广告按钮   Ads:Pull_Failed:Reward
                string S7 = Ads_Pull_Failed_Reward;
                Send(S7);
                break;
            case 8://离线失败界面广告按钮   Ads:Pull_Failed:Offline
                string S8 = Ads_Pull_Failed_Offline;
                Send(S8);
                break;
            case 9://离线双倍按钮         Ads:Pull_Failed:Double
                string S9 = Ads_Pull_Failed_Double;
                Send(S9);
                break;
            case 10://插屏广告 Ads:User_Life:Interstitial:   
                // The counter is only read here, not updated. Seven stored plays give
                // Ads:User_Life:Interstitial:10007.
                int InterstitialAdsTimes = PlayerPrefs.GetInt("InterstitialAdsTimes");
                string S10 = Ads_User_Life_Interstitial + (yiwan + InterstitialAdsTimes);
                Send(S10);
                break;
            case 11://视频广告      Ads:User_Life:Video:    
                // Video counterpart of Atype 10, read from the VideoAdsTimes key.
                int VideoAdsTimes = PlayerPrefs.GetInt("VideoAdsTimes");
                string S11 = Ads_User_Life_Video + (yiwan + VideoAdsTimes);
                Send(S11);
                break;
            case 12://插屏广告集锦      Ads:Show:InAdsBox
                string S12 = Ads_Show_InAdsBox;
                Send(S12);
                break;
            case 13://视频广告集锦      Ads:Show:VideoAdsBox   
                string S13 = Ads_Show_VideoAdsBox;
                Send(S13);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Purchase events: Atype 0 names the product viewed, 1 the day of the first payment, and 2 the
    /// running payment count; any other Atype sends nothing.
    /// </summary>
    private void SendeventAip(int Atype, int Btype = -1)
    {
        switch (Atype)
        {
            case 0://玩家购买钻石总数

                // The product group number comes from PlayerPrefs and gets the 1000 offset.
                int BuyDiamWhich = PlayerPrefs.GetInt("BuyDiamWhich");
                string S01 = IAP_D + (yiqian + BuyDiamWhich);


                // Btype 0 to 3 add an Attack code and 4 to 7 a Coins code, each numbered 10001 to
                // 10004. BuyDiamWhich 2 with Btype 5 gives IAP:D1002:Coins:10002. Any other Btype
                // adds no suffix.
                switch (Btype)//点击动画类型
                {
                    case 0:
                        S01 += ":Attack:10001";
                        break;
                    case 1:
                        S01 += ":Attack:10002";
                        break;
                    case 2:
                        S01 += ":Attack:10003";
                        break;
                    case 3:
                        S01 += ":Attack:10004";
                        break;
                    case 4:
                        S01 += ":Coins:10001";
                        break;
                    case 5:
                        S01 += ":Coins:10002";
                        break;
                    case 6:
                        S01 += ":Coins:10003";
                        break;
                    case 7:
                        S01 += ":Coins:10004";
                        break;
                    default:
                        break;
                }
                Send(S01);
                break;
            case 1://第一次支付统计   
                string FirstInTime1 = PlayerPrefs.GetString("FirstInTime");//首次开机时间
                string NowTime1 = GameObject.Find("NoOnLine").GetComponent<NoOnLineMgr>().S;//当前时间
                if (NowTime1 == string.Empty)
                {
                    NowTime1 = System.DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
                }
                List<int> FirstInDate1 = SingleClass<DrunkerFun>.Instance.StringTimeToMin(FirstInTime1);
                List<int> NowDate1 = SingleClass<DrunkerFun>.Instance.StringTimeToMin(NowTime1);
                int DeltaDay1 = SingleClass<DrunkerFun>.Instance.GetDifferentYearDays(FirstInDate1[0], FirstInDate1[1], FirstInDate1[2],
                        NowDate1[0], NowDate1[1], NowDate1[2]);


                // Uses the 1000 offset rather than the 10000 used for day numbers elsewhere, so a
                // first payment on the day of FirstInTime gives IAP:First_pay:1001.
                string SM1 = IAP_First_pay + (yiqian + DeltaDay1 + 1);
                Send(SM1);
                break;
            case 2://第3次以上的支付统计
                int PayTimes = PlayerPrefs.GetInt("PayTimes");//支付次数
                // PayTimes 4 gives IAP:Repeat_Pay:1004; a missing key reads as 0 and gives 1000.
                string S2 = IAP_Repeat_Pay + (yiqian + PayTimes);
                Send(S2);
                break;
            default:
                break;
        }
    }
}
