/*
 * Runs a persistent once-a-second loop that fetches a timestamp, works out how long the player was
 * away, grants offline gold and periodically writes player state through PlayerPrefsMgr. GoQiTime
 * starts QiTime, which calls GetNetWorkTime every 60 ticks. That call resets the shared fields
 * Time_s, type and isCheck and starts GetTime along with a two-second WaitWWWTime, and Update then
 * resolves S from the server text or from the UTC device clock. While isCheckAddGold is true,
 * CheckAddGold compares S with the stored LastDate; after more than three minutes away it polls
 * CheckIsHaveVideoAds until AddGold shows the reward. LastDate is rewritten only once
 * IsSaveLastDate is set and no offline gold is pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using IxlaTorGame.Tools.IAP;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
public class NoOnLineMgr : MonoBehaviour
{







    //time

    public string timeURL = "http://cgi.im.qq.com/cgi-bin/cgi_svrtime";





    /// <summary>
    /// Set when a reward is owed for offline minutes and cleared once CheckIsHaveVideoAds calls
    /// AddGold; while it is true, QiTime's 60-tick save skips writing LastDate, so the away span is
    /// kept until it is paid.
    /// </summary>
    bool IsAddNoOnlineGold;
    int NoOnOnlineGoldMin;//不在线多少分钟
    /// <summary>
    /// Counts the once-a-second CheckIsHaveVideoAds ticks; reaching IsAddNoOnlineGoldLastTime
    /// grants the gold whatever the ad check returns.
    /// </summary>
    int IsAddNoOnlineGoldJiShi;
    int IsAddNoOnlineGoldLastTime = 30;//如果签到表不能用则计时30秒进行增长

    /// <summary>
    /// Stays true until WaitWWWTime's two seconds pass; Update treats false as a timeout and falls
    /// back to device time.
    /// </summary>
    bool IsWaitWWWTime = true;
    FightMgr fightMgr { get; set; }
    public bool isCheck;

    public bool IsSaveLastDate;

    public int NoOnLineTime;

    string connectionString;
    string Sql;
    string LastTimeSql;
    void Awake()
    {
        connectionString = "data source=" + Application.persistentDataPath + "/test.db";


    }


    void Start()
    {
        // Keeps the timers and the save loop running across scene loads.
        DontDestroyOnLoad(this);
        // Requires a GameObject named MainCamera with a FightMgr when Start runs; QiTime, AddGold,
        // SaveRecode and SaveLevel all dereference fightMgr.
        fightMgr = GameObject.Find("MainCamera").GetComponent<FightMgr>();

    }
    private string Time_s = string.Empty;
    /// <summary>
    /// While this is -1 the check is unresolved and Update returns early.
    /// </summary>
    private int type = -1; //0 :设备时间  1：网路时间
    /// <summary>
    /// Resolved time in yyyy-MM-dd HH:mm:ss form; it stays empty until the first check resolves,
    /// which keeps ChangeUserLastTime from writing.
    /// </summary>
    public string S = string.Empty;
    void Update()
    {



        if (isCheck)
        {

            // A reply containing "html" is taken as an error page, so device time is used; the
            // same happens when the two-second wait ends with no text.
            if (IsWaitWWWTime == false || Time_s.Contains("html"))
            {
                type = 0;
                isCheck = false;
            }
            // This runs after the timeout branch, so a valid server reply seen in the same frame
            // as the timeout still wins and sets type 1.
            if (Time_s != string.Empty && !Time_s.Contains("html"))
            {
                type = 1;
                isCheck = false;
            }
            if (type == -1) return;
            Debug.Log("type:" + type);
            if (type == 0)
            {
                S = System.DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
                Debug.Log("设备时间type:" + type + " Time:" + S);
                // CheckAddGold runs only while isCheckAddGold stays true; later checks only
                // refresh S.
                if (isCheckAddGold)
                {
                    CheckAddGold();
                    type = -1;
                }
            }
            else if (type == 1)
            {
                System.TimeSpan ts = new System.TimeSpan(8, 0, 0);

                // The server text is parsed and moved back eight hours before formatting, so S
                // ends up in the same layout as in the device branch.
                S = System.DateTime.Parse(Time_s).Subtract(ts).ToString("yyyy-MM-dd HH:mm:ss");
                if (isCheckAddGold)
                {
                    CheckAddGold();
                    type = -1;
                }
            }











        }
    }
    public bool isCheckAddGold = true;
    void CheckAddGold()
    {
        // Returning here leaves isCheckAddGold true, so the next resolved check tries again.
        if(SingleClass<Player>.Instance.IsFirst == 0)
        {
            return;
        }
        isCheckAddGold = false;


        string LastGK = SingleClass<PlayerPrefsMgr>.Instance.SelectStringValue(DatetTableType.User.ToString(), "LastDate", 0.ToString());
        // This sentinel means no visit is stored: the current S is saved as LastDate and ZYQ time
        // is set to 0, with no reward.
        if (LastGK == "0000-00-00 00:00:00")
        {
            IsSaveLastDate = true;
            ChangeUserLastTime();
            SingleClass<Player>.Instance.ChangeZYQTime(0);
            return;
        }
        int QiDaoGK = 0;
        System.DateTime begin = System.DateTime.Parse(S);                                            // 定义一个DateTime变量，放置开始日期
        System.DateTime after = System.DateTime.Parse(LastGK);                   // 定义一个DateTime变量，放置结束日期
        System.TimeSpan span = begin.Subtract(after);       // 计算begin与after之间的时间间隔
        int sDays = span.Days;                              // 返回begin与after之间间隔的天数
        int sHours = span.Hours;
        int sMinutes = span.Minutes;
        // Whole minutes away, with seconds dropped; LastDate 10:00:00 and S 12:30:40 on the same
        // day give 2 h 30 m, which is 150. A clock set earlier than LastDate makes the result
        // negative.
        QiDaoGK = sDays * 24 * 60 + sHours * 60 + sMinutes;

        // With 150 minutes this is (150 - 1) * 60 = 8940; a result of zero or less passes 0 to
        // ChangeZYQTime instead.
        NoOnLineTime = (QiDaoGK - 1) * 60;
        if (NoOnLineTime > 0)
        {
            SingleClass<Player>.Instance.ChangeZYQTime(NoOnLineTime);
        }
        else
        {
            SingleClass<Player>.Instance.ChangeZYQTime(0);
        }


        // Absences of three minutes or less grant nothing. Longer ones are capped at 1440 minutes,
        // so two days away (2880) pays the same as one.
        if (QiDaoGK > 3)
        {
            IsSaveLastDate = true;
            if (QiDaoGK > 24 * 60)
            {
                NoOnOnlineGoldMin = 1440;
                IsAddNoOnlineGold = true;
                GoCheckIsHaveVideoAds();
            }
            else
            {
                NoOnOnlineGoldMin = QiDaoGK;
                IsAddNoOnlineGold = true;
                GoCheckIsHaveVideoAds();
            }

        }
        else
        {
            IsSaveLastDate = true;
        }
    }
    void CheckAddGoldOld()
    {
    }
    BigDate noOnlineGold = new BigDate();
    /// <summary>
    /// Builds the reward from the current level's HP passed through Chen with GuaJiBiLi, plus
    /// player DPS passed through Chen with GuaJiDpsBiLi, then applies Chen with the minutes and
    /// with 0.5. noOnlineGold is a reused field, which is why it is reset to 0 first.
    /// </summary>
    void AddGold(int Min)
    {
        noOnlineGold.SetBigDate(0);

        noOnlineGold.SetBigDate(SingleClass<GkJson>.Instance.CurGkHpBig.bigDate);
        noOnlineGold.Chen(SingleClass<GameInit>.Instance.GuaJiBiLi);

        BigDate dpsGold = new BigDate();
        dpsGold.SetBigDate(SingleClass<Player>.Instance.Dps.bigDate);
        noOnlineGold.Add(dpsGold.Chen(SingleClass<GameInit>.Instance.GuaJiDpsBiLi));

        noOnlineGold.Chen(Min);

        noOnlineGold.Chen(0.5f);

        // A zero reward shows no panel.
        if (noOnlineGold.IsZero())
        {
            return;
        }
        fightMgr.ShowNoOnlineUi(noOnlineGold);


    }



    public void ChanelTimerAndIenumerator()
    {
        // Stops every coroutine on this component, including the network fetch and the two-second
        // wait, and cancels the QiTime repeat; a running CheckIsHaveVideoAds repeat is not
        // cancelled here.
        StopAllCoroutines();
        CancelInvoke("QiTime");

    }

    public void SaveRecode()
    {
        // At most 32 balls are saved, and RecodeNums stores this capped count.
        const int bigBallArrayNum = 32;
        GameObject[] bigBallArray = new GameObject[fightMgr.BigBallList.Count];
        fightMgr.BigBallList.CopyTo(bigBallArray);
        if (bigBallArray.Length > 0)
        {
            int GS = bigBallArray.Length;
            if (GS > bigBallArrayNum)
            {
                GS = bigBallArrayNum;
            }
            SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "RecodeNums", 0.ToString(), GS.ToString());
            for (int i = 0; i < GS; i++)
            {
                if (bigBallArray[i] == null)
                {
                    break;
                }
                // Holds fourteen values per ball, in the order of PlayerPrefsMgr.RecodeKeyS, which
                // must hold at least that many keys: index, HP, x, y, WhichFenLie, FenlieHp,
                // ChaZhiHp, six ColorHps and CurColor as an int.
                List<string> RecodeListS = new List<string>();
                RecodeListS.Clear();
                RecodeListS.Add(i.ToString());
                RecodeListS.Add(bigBallArray[i].GetComponent<BigBallMgr>().bigBall.Hp.getbigDateS());
                RecodeListS.Add(bigBallArray[i].transform.localPosition.x.ToString());
                RecodeListS.Add(bigBallArray[i].transform.localPosition.y.ToString());
                RecodeListS.Add(bigBallArray[i].GetComponent<BigBallMgr>().bigBall.WhichFenLie.ToString());
                RecodeListS.Add(bigBallArray[i].GetComponent<BigBallMgr>().bigBall.FenlieHp.getbigDateS());
                RecodeListS.Add(bigBallArray[i].GetComponent<BigBallMgr>().bigBall.ChaZhiHp.getbigDateS());
                RecodeListS.Add(bigBallArray[i].GetComponent<BigBallMgr>().bigBall.ColorHps[0].getbigDateS());
                RecodeListS.Add(bigBallArray[i].GetComponent<BigBallMgr>().bigBall.ColorHps[1].getbigDateS());
                RecodeListS.Add(bigBallArray[i].GetComponent<BigBallMgr>().bigBall.ColorHps[2].getbigDateS());
                RecodeListS.Add(bigBallArray[i].GetComponent<BigBallMgr>().bigBall.ColorHps[3].getbigDateS());
                RecodeListS.Add(bigBallArray[i].GetComponent<BigBallMgr>().bigBall.ColorHps[4].getbigDateS());
                RecodeListS.Add(bigBallArray[i].GetComponent<BigBallMgr>().bigBall.ColorHps[5].getbigDateS());
                RecodeListS.Add(((int)bigBallArray[i].GetComponent<BigBallMgr>().bigBall.CurColor).ToString());

                for (int z = 0; z < RecodeListS.Count; z++)
                {
                    // Each value goes to the Recode column named by RecodeKeyS[z], in the row
                    // keyed by the ball's index i.
                    SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.Recode.ToString(), SingleClass<PlayerPrefsMgr>.Instance.RecodeKeyS[z], i.ToString(), RecodeListS[z]);
                }
            }
        }




    }




    public void GetNetWorkTime()
    {
        // All shared check state is reset before the coroutines start, so Update cannot resolve
        // from an earlier reply or timeout.
        IsWaitWWWTime = true;
        Time_s = string.Empty;
        type = -1;
        isCheck = true;
        StartCoroutine(WaitWWWTime());
        StartCoroutine(GetTime());
    }
    IEnumerator GetTime()
    {
        WWW www = new WWW(timeURL);
        while (!www.isDone)
        {
            // Yielding the request waits for it; the loop repeats only if the request is still not
            // done when the coroutine resumes.
            yield return www;
        }



        // An empty reply leaves Time_s empty, so Update waits for the two-second timeout and then
        // uses device time.
        Time_s = www.text;


    }

    IEnumerator WaitWWWTime()
    {
        yield return new WaitForSeconds(2f);
        IsWaitWWWTime = false;
    }
    int HowLongTImeCheckVIdeoIsOkJishi = 0;
    int HowLongTimeCheckVideoIsOk = 30;


	void GoCheckIsHaveVideoAds()
	{
		// Polls once a second, starting immediately.
		InvokeRepeating("CheckIsHaveVideoAds", 0, 1);
	}
	void CheckIsHaveVideoAds()
	{
		IsAddNoOnlineGoldJiShi++;
		// A result of 1, while gold is still pending, grants the gold early; otherwise the counter
		// reaching 30 grants it.
		int Has = IxlatorIAPSDK.ifSucFetchIncentivizedVideoWithPlacement("VideoAdsName");
		// Either path grants gold and clears IsAddNoOnlineGold, so QiTime saves LastDate again.
		if (IsAddNoOnlineGoldJiShi == IsAddNoOnlineGoldLastTime)
		{
			AddGold(NoOnOnlineGoldMin);
			CancelInvoke("CheckIsHaveVideoAds");
			IsAddNoOnlineGold = false;
		}
		else
		{
			if (Has == 1 && IsAddNoOnlineGold == true)
			{
				AddGold(NoOnOnlineGoldMin);
				CancelInvoke("CheckIsHaveVideoAds");
				IsAddNoOnlineGold = false;
	
			}
	
		}
	}

	int HowTimes = 0;
	public void GoQiTime()
	{
		InvokeRepeating("QiTime", 0, 1);
	}
	int SaveJiShi;
	/// <summary>
	/// With HowTimes and SaveJiShi both starting at 0, network time is fetched at ticks 0, 60, 120 and so
	/// on. Within each 31-tick SaveJiShi cycle, levels save at step 10, timers at 25, and gold plus asset
	/// unloading at 30.
	/// </summary>
	void QiTime()
	{
		// While the offline-gold panel is open, its double button switches to the ad sprite
		// whenever the placement check returns 1.
		if (fightMgr.NoOnlinePanel.activeSelf)
		{
			int Has = IxlatorIAPSDK.ifSucFetchIncentivizedVideoWithPlacement("VideoAdsName");
			if (Has == 1)
			{
				fightMgr.NoOnlinePanel.transform.Find("ButtonYesDouble").GetComponent<Image>().sprite = fightMgr.texture2d["YesAdsDouble"];
			}
		}

		HowLongTImeCheckVIdeoIsOkJishi++;
		// Every 30 ticks, ShowQiangHuaScroll(1) runs and this counter restarts.
		if (HowLongTImeCheckVIdeoIsOkJishi == HowLongTimeCheckVideoIsOk)
		{
			HowLongTImeCheckVIdeoIsOkJishi = 0;
			fightMgr.ShowQiangHuaScroll(1);
		}
		SingleClass<GameInit>.Instance.NoOnLinePuTonAddGoldJiShiQi++;
		SingleClass<GameInit>.Instance.NoCollectGoldJiShiQi++;
		// Because the test is for exact equality, the flag is raised once, when the counter hits
		// NoCollectGoldTime; nothing here lowers it.
		if (SingleClass<GameInit>.Instance.NoCollectGoldJiShiQi == SingleClass<GameInit>.Instance.NoCollectGoldTime)
		{
			SingleClass<GameInit>.Instance.IsNoCollectGoldCanPlayAds = true;
		}


		if (HowTimes == 0)
		{
			GetNetWorkTime();
		}
		if (SaveJiShi == 25)
		{
			SaveTimer();
		}
		if (SaveJiShi == 10)
		{
			System.GC.Collect();
			SaveLevel();

		}
		if (SaveJiShi == 30)
		{
			Resources.UnloadUnusedAssets();
			SaveNoclloctGold();
			// Resetting to 0 before the increment below means the next tick sees 1, so after the
			// first pass steps 10, 25 and 30 recur every 30 ticks.
			SaveJiShi = 0;
		}

		HowTimes++;
		SaveJiShi++;
		// HowTimes goes back to 0 here, and the next tick's GetNetWorkTime refreshes S, so
		// LastDate is written with S from the previous fetch.
		if (HowTimes == 60)
		{
			if (IsSaveLastDate == true)
			{

				if (IsAddNoOnlineGold == false)
				{
					ChangeUserLastTime();
				}
			}


			HowTimes = 0;
			//如果接近很低了就退出游戏
			if (GetBatteryLevel() >= 1 && GetBatteryLevel() < 2)
			{
				Debug.Log("电量1%太低，游戏提前关闭！");
				SaveRecode();
				SaveTimer();
				SaveLevel();
				Application.Quit();
			}

			

		}












	}

	public void ChangeUserLastTime()
	{
        // Nothing is written until a time check has filled S and CheckAddGold has set
        // IsSaveLastDate.
        if (S == string.Empty)
        {
            return;
        }
        Debug.Log("in ChangeUserLastTime:" + IsSaveLastDate);
        if (IsSaveLastDate == false)
        {
            return;
        }
        SingleClass<Player>.Instance.LastDate = S;
        SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString
							 (DatetTableType.User.ToString(), "LastDate", 0.ToString(), SingleClass<Player>.Instance.LastDate);



    }
    /// <summary>
    /// Writes the uncollected gold, the gold and the three level arrays to row 0 of the User table
    /// every time, unlike SaveLevel, which writes only what sqlTypeList lists.
    /// </summary>
    public void SaveNoclloctGold()
    {
        SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString
            (DatetTableType.User.ToString(), "NoCollectGold", 0.ToString(), SingleClass<Player>.Instance.NoCollectGold.getbigDateS());


        SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString
            (DatetTableType.User.ToString(), "Gold", 0.ToString(), SingleClass<Player>.Instance.Gold.getbigDateS());

        SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString
            (DatetTableType.User.ToString(), "SmallLevel", 0.ToString(), SingleClass<DrunkerFun>.Instance.IntArrayToString(SingleClass<Player>.Instance.SmallBallLevel));

        SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString
            (DatetTableType.User.ToString(), "SuperLevel", 0.ToString(), SingleClass<DrunkerFun>.Instance.IntArrayToString(SingleClass<Player>.Instance.SuperBallLevel));

        SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString
            (DatetTableType.User.ToString(), "HuaKuaiLevel", 0.ToString(), SingleClass<DrunkerFun>.Instance.IntArrayToString(SingleClass<Player>.Instance.HuaKuaiLevel));

    }


    /// <summary>
    /// Splits a "yyyy-MM-dd HH:mm:ss" string on "-", space and ":" into its numbers in order;
    /// "12:30:05" alone would give 12, 30, 5. Any non-numeric part makes int.Parse throw.
    /// </summary>
    List<int> StringTimeToMin(string dateTime)
    {

        List<int> IntT = new List<int>();
        IntT.Clear();
        dateTime = dateTime.Replace("-", "|");
        dateTime = dateTime.Replace(" ", "|");
        dateTime = dateTime.Replace(":", "|");
        string[] timeParts = dateTime.Split('|');

        for (int i = 0; i < timeParts.Length; i++)
        {
            IntT.Add(int.Parse(timeParts[i]));
        }
        return IntT;
    }
    List<int> cur_timeList = new List<int>();
    List<int> date_timeList = new List<int>();
    int Thedate_Minutes = -1;



    public void SaveTimer()
    {
        // Negative timers are set to 0 before saving, both in memory and in the stored values.
        if (SingleClass<Player>.Instance.ClickTenBeiTime < 0)//全部又大于0
        {
            SingleClass<Player>.Instance.ClickTenBeiTime = 0;
        }
        if (SingleClass<Player>.Instance.SmallAddSpeedTime < 0)//全部又大于0
        {
            SingleClass<Player>.Instance.SmallAddSpeedTime = 0;
        }
        if (SingleClass<Player>.Instance.SmallShouRuTenBeiTime < 0)//全部又大于0
        {
            SingleClass<Player>.Instance.SmallShouRuTenBeiTime = 0;
        }
        SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString
                            (DatetTableType.User.ToString(), "ClickTenBeiTime", 0.ToString(), SingleClass<Player>.Instance.ClickTenBeiTime.ToString());
        SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString
       (DatetTableType.User.ToString(), "SmallAddSpeedTime", 0.ToString(), SingleClass<Player>.Instance.SmallAddSpeedTime.ToString());
        SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString
       (DatetTableType.User.ToString(), "SmallShouRuTenBeiTime", 0.ToString(), SingleClass<Player>.Instance.SmallShouRuTenBeiTime.ToString());

    }
    public void SaveLevel()
    {
        // Only the categories listed in fightMgr.sqlTypeList are written; codes outside 0-3 are
        // ignored, and a repeated code writes again.
        for (int i = 0; i < fightMgr.sqlTypeList.Count; i++)
        {
            switch (fightMgr.sqlTypeList[i])
            {

                case 0:
                    SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString
 (DatetTableType.User.ToString(), "Gold", 0.ToString(), SingleClass<Player>.Instance.Gold.getbigDateS());
                    break;

                case 1:
                    SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString
            (DatetTableType.User.ToString(), "SmallLevel", 0.ToString(), SingleClass<DrunkerFun>.Instance.IntArrayToString(SingleClass<Player>.Instance.SmallBallLevel));
                    break;

                case 2:
                    SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString
            (DatetTableType.User.ToString(), "SuperLevel", 0.ToString(), SingleClass<DrunkerFun>.Instance.IntArrayToString(SingleClass<Player>.Instance.SuperBallLevel));
                    break;

                case 3:
                    SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString
            (DatetTableType.User.ToString(), "HuaKuaiLevel", 0.ToString(), SingleClass<DrunkerFun>.Instance.IntArrayToString(SingleClass<Player>.Instance.HuaKuaiLevel));
                    break;
            }
        }


    }
    int GetBatteryLevel()
    {
        // Unity reports batteryLevel from 0 to 1, or -1 when the level is unknown; 0.015 becomes 1
        // after truncation, while -1 becomes -100 and never triggers the low-battery exit.
        string BatteryLevel = SystemInfo.batteryLevel.ToString();
        return (int)(100 * float.Parse(BatteryLevel));
    }

}
