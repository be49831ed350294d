/*
 * Runs two timed gold-reward balls for the fight screen and the early tutorial pointers. Each ball
 * has its own once-per-second counter, started with InvokeRepeating. The counter waits a random
 * number of seconds, spawns the ball (one path checks an interstitial ad, the other a rewarded
 * video), then keeps counting until the ball is hidden and the timer restarts. Closing an ad
 * starts a coroutine that shows a multiplied gold amount and tweens it to the top gold text. When
 * that tween ends, the same amount is credited and saved. Tutorial progress is kept in
 * NewTeacherStep, which ShowNewTeacher advances and HidNewTeacher works alongside.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using IxlaTorGame.Tools;
using IxlaTorGame.Tools.IAP;
using MyFramework;

public partial class FightMgr: MonoBehaviour
{
    // 新手指导-----

    public void HidNewTeacher(int which, int type) // 仅调用一次 1 隐藏上标为 -1 的那些点击向上箭头 0：球 1：方块  2：强化渠道
    {
        // 隐藏新手引导1~4
        if (taphere3.activeSelf)
        {
            // taphere3 and taphere9 are the shared pointers for several tutorial steps, so they
            // are cleared on every call, before the RelifeTimes check below.
            taphere3.SetActive(false);
        }
        
        // 隐藏新手引导5
        if (taphere9.activeSelf)
        {
            taphere9.SetActive(false);
        }

        //所有界面的——向上升级标志
        if (SingleClass<Player>.Instance.RelifeTimes > -1)
            return;

        // Only players whose RelifeTimes is still -1 get past the check above. For them, the third
        // child of the upgrade button of list entry `which` is hidden: type 0 uses the ball list,
        // type 1 the block list, and any other type does nothing more. The child is only touched
        // when the button has exactly three children.
        if (type == 0)
        {
            // The path is built from the entry index, so with which = 2 it looks up
            // ScrollView/Viewport/Content/2/ButtonUpLevel.
            Transform upLevelButton = PanelBallScroll.transform.Find("ScrollView/Viewport/Content/" + which.ToString() + "/ButtonUpLevel");
            if (upLevelButton.childCount == 3&& upLevelButton.GetChild(2).gameObject.activeSelf)
            {
                upLevelButton.GetChild(2).gameObject.SetActive(false);
            }
        }
        else if (type == 1)
        {
            Transform upLevelButton = PanelHuaKuaiScroll.transform.Find("ScrollView/Viewport/Content/" + which.ToString() + "/ButtonUpLevel");
            if (upLevelButton.childCount == 3 && upLevelButton.GetChild(2).gameObject.activeSelf)
            {
                upLevelButton.GetChild(2).gameObject.SetActive(false);
            }
        }
        
    }



    // 进入游戏半分钟后 开始出现广告中的金币按钮


    private void GoShowInAdsBallJSQ() // 开始 in广告摄球计时器
    {

        // The IsInvoking guard stops a second repeating invoke from stacking on a running one. A
        // restart therefore only happens after HidInAdsBall has cancelled the old one. Each fresh
        // start picks a new random wait between the configured InAdsBallShowTimeMin and
        // InAdsBallShowTimeMax.
        if (!IsInvoking("ShowInAdsBallJSQ"))
        {
            ShowInAdsBallTimes = 0;
            WillShowInAdsBallTime = UnityEngine.Random.Range(SingleClass<GameInit>.Instance.InAdsBallShowTimeMin, SingleClass<GameInit>.Instance.InAdsBallShowTimeMax);
            InvokeRepeating("ShowInAdsBallJSQ", 0, 1f);
        }
    }

    /// <summary>
    /// Runs once per second. The same counter measures two phases: the wait before the ball
    /// appears, and how long the ball stays visible. It is reset to 0 when the ball is shown.
    /// </summary>
    private void ShowInAdsBallJSQ() // 具体实现功能
    {
        ShowInAdsBallTimes++;
        // While IsCanShowAdsBall is false, the counter is held one tick short of the threshold.
        // With WillShowInAdsBallTime = 30 it rises to 29, drops back to 28, and repeats, so it
        // never passes 30 until the flag turns true. The same flag also holds back the video ball
        // timer.
        if ((!IsCanShowAdsBall) && (ShowInAdsBallTimes == WillShowInAdsBallTime - 1))
        {
            ShowInAdsBallTimes -= 1;
        }

        if (!IsHaveInAdsBall)
        {
            if (ShowInAdsBallTimes > WillShowInAdsBallTime)
            {
                int isopen;
                // Any nonzero result counts as an ad being ready. Having no network forces the
                // not-ready branch, whatever the call returned.
                isopen = IxlatorIAPSDK.isBigAdAvailableWithPlacement("InsertAdsName");
                if (Application.internetReachability == NetworkReachability.NotReachable) isopen = 0;

                // With no ad ready, the counter keeps rising past the threshold. The ball then
                // still appears, but only on the tick where the counter equals exactly 240.
                if (isopen == 0)
                {
                    if (ShowInAdsBallTimes == 240)
                    {
                        ShowInAdsBall();
                        IsHaveInAdsBall = true;
                        ShowInAdsBallTimes = 0;
                    }
                }
                else
                {
                    ShowInAdsBall();
                    IsHaveInAdsBall = true;
                    ShowInAdsBallTimes = 0;
                }

            }
        }
        else
        {
            // In the visible phase, the counter restarted from 0 when the ball appeared. Three
            // ticks before AdsBallHidTIme the animator runs at speed 4. At AdsBallHidTIme the exit
            // coroutine starts. Later ticks pass that value, so the coroutine starts only once per
            // showing.
            if (ShowInAdsBallTimes == (SingleClass<GameInit>.Instance).AdsBallHidTIme)
            {
                StartCoroutine(BeforeHidInAdsBall());
            }
            if (ShowInAdsBallTimes == (SingleClass<GameInit>.Instance).AdsBallHidTIme - 3)
            {
                InAdsBallObj.GetComponent<Animator>().speed = 4;
            }
        }
    }


    /// <summary>
    /// Plays the exit animation at normal speed and waits 1.2 seconds for it. Then HidInAdsBall(0)
    /// hides the ball and restarts the appearance timer.
    /// </summary>
    IEnumerator BeforeHidInAdsBall()
    {
        InAdsBallObj.GetComponent<Animator>().speed = 1;
        InAdsBallObj.GetComponent<Animator>().Play("AdsBallAnimation3");
        yield return new WaitForSeconds(1.2f);
        HidInAdsBall(0); // 调用原函数
    }

    /// <summary>
    /// The ad-closed handler. It bumps the interstitial count kept in PlayerPrefs, sends the
    /// analytics events, and starts the reward animation with type 1, the larger multiplier range.
    /// The panel is activated before the coroutine runs, so the coroutine's own activation branch
    /// is skipped.
    /// </summary>
    private void CloseInAdsBall()
    {
        int TotalAdsTimes = PlayerPrefs.GetInt("InterstitialAdsTimes");
        TotalAdsTimes++;
        PlayerPrefs.SetInt("InterstitialAdsTimes", TotalAdsTimes);

        MonoSingleton<Analytics>.Instance().SendEvent(2, 11);
        MonoSingleton<Analytics>.Instance().SendEvent(2, 3, 5); // public const int INSERT_AD_FINISHED = 5;//In插播广告完成
        MonoSingleton<Analytics>.Instance().SendEvent(2, 4, 2); // public const int INSERT_AD_CLOSED = 2;//In插播广告关闭

        PanelAdsBall.SetActive(true);
        StartCoroutine(InAdsBallGoldsToTop(1));
    }

    /// <summary>
    /// Works out the reward and animates it. The chosen multiplier and the type are stored in
    /// fields because InAdsBallDoTweenOnComplete recomputes the amount itself instead of receiving
    /// it.
    /// </summary>
    IEnumerator InAdsBallGoldsToTop(int type = 0) // 通过广告获得金币 显示涨金币动画
    {
        InAdsBallTimeRandom = 0;
        InAdsBallDoTweenOnCompleteType = type;

        Transform AdsBallGoldsTextObj = PanelAdsBall.transform.Find("TextGold"); // 1.7000  simisize  x736
        Transform InAdsBallImageObj = PanelAdsBall.transform.Find("ImageInAdsBall"); // 1.7000  simisize  x736
        InAdsBallImageObj.gameObject.SetActive(true);
        if (!PanelAdsBall.activeSelf)
        {
            PanelAdsBall.SetActive(true);
            AdsBallGoldsTextObj.localPosition = Vector2.zero;
        }
        // Hiding the ball here also restarts its appearance timer, because HidInAdsBall defaults
        // to type 0.
        HidInAdsBall(); // 隐藏时空门
        yield return new WaitForEndOfFrame();
        // 计算产金值
        BigDate GetGolds = new BigDate();
        // The base reward is CurGkHpBig with Chen applied using GuaJiBiLi, plus Dps with Chen
        // applied using GuaJiDpsBiLi. The multiplier chosen below is then applied with Chen as
        // well.
        GetGolds.SetBigDate(0);
        GetGolds.SetBigDate((SingleClass<GkJson>.Instance).CurGkHpBig.bigDate);
        GetGolds.Chen((SingleClass<GameInit>.Instance).GuaJiBiLi);
        BigDate TempBigS = new BigDate();
        TempBigS.SetBigDate(SingleClass<Player>.Instance.Dps.bigDate);
        GetGolds.Add(TempBigS.Chen((SingleClass<GameInit>.Instance).GuaJiDpsBiLi));
        if (type == 0)
        {
            InAdsBallTimeRandom = UnityEngine.Random.Range(2, 3);
            GetGolds.Chen(InAdsBallTimeRandom);
        }
        else if (type == 1)
        {
            // Unity's integer Random.Range excludes its upper bound, so type 1 draws a multiplier
            // from 6 to 11.
            InAdsBallTimeRandom = UnityEngine.Random.Range(6, 12);
            GetGolds.Chen(InAdsBallTimeRandom);
        }

        // The sequence lasts about 1.8 seconds. The ball image grows to 1.5 over 0.5 s and its
        // alpha is zeroed. After 0.1 s the amount text scales from 0.1 to 1 over 0.5 s. After
        // another 0.6 s the text shrinks to 0.17 while moving to the top gold text over 0.6 s.
        InAdsBallImageObj.DOScale(1.5f, 0.5f);
        yield return new WaitForSeconds(0.5f);
        InAdsBallImageObj.GetComponent<Image>().color = new Color(InAdsBallImageObj.GetComponent<Image>().color.r, InAdsBallImageObj.GetComponent<Image>().color.g, InAdsBallImageObj.GetComponent<Image>().color.b, 0);
        yield return new WaitForSeconds(0.1f);
        AdsBallGoldsTextObj.GetComponent<Text>().text = GoldToShowText(GetGolds);
        AdsBallGoldsTextObj.localScale = new Vector2(0.1f, 0.1f);
        AdsBallGoldsTextObj.DOScale(1f, 0.5f);

        yield return new WaitForSeconds(0.6f);
        AdsBallGoldsTextObj.DOScale(0.17f, 0.5f);
        // The gold is only credited when this move finishes. Nothing here grants gold if the tween
        // never completes.
        AdsBallGoldsTextObj.DOMove(TopTextGoldValue.transform.position, 0.6f).OnComplete(InAdsBallDoTweenOnComplete);

    }

    /// <summary>
    /// Credits the reward and resets the panel for the next use. The amount is rebuilt from the
    /// current level HP and DPS, together with the multiplier stored by InAdsBallGoldsToTop.
    /// </summary>
    void InAdsBallDoTweenOnComplete() // 收集 coinsadd! 动画结束后 做的动作   4.23
    {
        // 计算产金值
        BigDate GetGolds = new BigDate();
        GetGolds.SetBigDate(0); 
        GetGolds.SetBigDate((SingleClass<GkJson>.Instance).CurGkHpBig.bigDate);
        GetGolds.Chen((SingleClass<GameInit>.Instance).GuaJiBiLi);
        BigDate TempBigS = new BigDate();
        TempBigS.SetBigDate(SingleClass<Player>.Instance.Dps.bigDate);
        GetGolds.Add(TempBigS.Chen((SingleClass<GameInit>.Instance).GuaJiDpsBiLi));
        // Both branches apply the same stored multiplier. Any other type value credits the base
        // amount without a multiplier.
        if (InAdsBallDoTweenOnCompleteType == 0)
        {
            GetGolds.Chen(InAdsBallTimeRandom);
        }
        else if (InAdsBallDoTweenOnCompleteType == 1)
        {
            GetGolds.Chen(InAdsBallTimeRandom);
        }

        // 充值
        SingleClass<Player>.Instance.Gold.Add(GetGolds.bigDate);
        // Saves the player's new gold total as a string under User / Gold through PlayerPrefsMgr,
        // so the credit persists.
        SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString("User", "Gold", "0", SingleClass<Player>.Instance.Gold.getbigDateS());
        // 刷新ui
        ChangeTopGoldUi();
        Transform AdsBallGoldsTextObj = PanelAdsBall.transform.Find("TextGold"); // 1.7000  simisize  x736
        Transform InAdsBallImageObj = PanelAdsBall.transform.Find("ImageInAdsBall"); // 1.7000  simisize  x736
        // This undoes the zeroed alpha from the coroutine, and the lines below reset scale,
        // position and text. That lets the next reward animation start from the same layout.
        InAdsBallImageObj.GetComponent<Image>().color = new Color(InAdsBallImageObj.GetComponent<Image>().color.r, InAdsBallImageObj.GetComponent<Image>().color.g, InAdsBallImageObj.GetComponent<Image>().color.b, 255);
        InAdsBallImageObj.gameObject.SetActive(false);
        InAdsBallImageObj.localScale = new Vector3(1, 1, 1);
        AdsBallGoldsTextObj.localPosition = Vector2.zero;
        AdsBallGoldsTextObj.localScale = new Vector3(1, 1, 1);
        PanelAdsBall.SetActive(false);
        AdsBallGoldsTextObj.GetComponent<Text>().text = string.Empty;

    }


    // 大球 摄像机面前 显示出一个 时空门
    void ShowInAdsBall() {
        // The ball is loaded and parented once, at its first showing. Later showings reuse that
        // object: scale, animator speed, the intro animation and the position are reset because
        // hiding only moves it away.
        if (InAdsBallObj == null)
        {
            InAdsBallObj = SingleClass<ResourseMgr>.Instance.LoadResource(ResourseType.TeShu, "InAdsBall", string.Empty);
            InAdsBallObj.transform.parent = BigBallParent;
            // GetBigBallPos(10) sets the spawn point on both branches.
            InAdsBallObj.transform.position = GetBigBallPos(10);
        }
        else
        {
            InAdsBallObj.transform.localScale = new Vector2(1, 1);
            InAdsBallObj.GetComponent<Animator>().speed = 1;
            InAdsBallObj.GetComponent<Animator>().Play("AdsBallAnimation");
            InAdsBallObj.transform.position = GetBigBallPos(10);
            InAdsBallObj.SetActive(true);
        }

        if (SingleClass<GameInit>.Instance.IsOpenAnalytics)
        {
            MonoSingleton<Analytics>.Instance().SendEvent(2, 12); // 出界面	12=in插播广告ui显示+1
        }
    }

    // 观看广告后 计算并发送广告中的金币 调用这个函数
    void HidInAdsBall(int type = 0)
    {
        // Clears IsHaveInAdsBall so the timer returns to its waiting phase. The ball is not
        // deactivated; it is parked at local position (1000, 1000). ShowInAdsBall moves it back
        // later.
        Debug.Log("in RelifeYunTunTu 16 4422");
        IsHaveInAdsBall = false;
        if ((InAdsBallObj != null) && (InAdsBallObj.activeSelf))
        {
            InAdsBallObj.transform.localPosition = new Vector2(1000, 1000);
        }

        // 如果 继续计时 层数变化器
        if (IsInvoking("ShowInAdsBallJSQ"))
        { CancelInvoke("ShowInAdsBallJSQ"); }
        // Type 0 restarts the countdown with a new random wait. Any other type leaves the timer
        // stopped after the cancel above.
        if (type == 0)
        { GoShowInAdsBallJSQ(); } // 重新开启计时 显示时空门
        Debug.Log("in RelifeYunTunTu 16 4440");

    }









    // 进入游戏1分钟后 开始出现广告大球球中的金币

    // 开始金币球计时器
    private void GoShowAdsBallJSQ()
    {

        // Works like the interstitial timer, but draws its wait from AdsBallShowTimeMin to
        // AdsBallShowTimeMax and drives the video ball.
        if (!IsInvoking("ShowAdsBallJSQ"))
        {
            ShowAdsBallTimes = 0;
            WillShowAdsBallTime = UnityEngine.Random.Range(SingleClass<GameInit>.Instance.AdsBallShowTimeMin, SingleClass<GameInit>.Instance.AdsBallShowTimeMax);
            InvokeRepeating("ShowAdsBallJSQ", 0, 1f);
        }
    }

    /// <summary>
    /// Runs once per second with the same two phases as ShowInAdsBallJSQ. It shares
    /// IsCanShowAdsBall and AdsBallHidTIme with that method but keeps its own counter.
    /// </summary>
    private void ShowAdsBallJSQ()
    {
        ShowAdsBallTimes++;
        if ((!IsCanShowAdsBall) && (ShowAdsBallTimes == WillShowAdsBallTime - 1))
        {
            ShowAdsBallTimes -= 1;
        }

        if (!IsHaveAdsBall)
        {
            if (ShowAdsBallTimes > WillShowAdsBallTime)
            {
                int VideoIsOk;
                // Any nonzero result counts as a video being ready. Having no network forces the
                // not-ready branch.
                VideoIsOk = IxlatorIAPSDK.ifSucFetchIncentivizedVideoWithPlacement("VideoAdsName");
                if (Application.internetReachability == NetworkReachability.NotReachable) VideoIsOk = 0;
                if (VideoIsOk == 0)
                { 
                        // With no video ready, the ball only appears on the tick where the counter
                        // equals exactly 300.
                        if (ShowAdsBallTimes == 300)
                        {
                            ShowAdsBall();
                            ShowAdsBallTimes = 0;
                            IsHaveAdsBall = true;
                        }
                }
                else
                {
                    ShowAdsBall();
                    ShowAdsBallTimes = 0;
                    IsHaveAdsBall = true;
                }
            }
        }
        else
        {
            // Three ticks before AdsBallHidTIme the animator speeds up to 4. At AdsBallHidTIme the
            // exit coroutine runs once.
            if (ShowAdsBallTimes == (SingleClass<GameInit>.Instance).AdsBallHidTIme)
            {
                StartCoroutine(BeforeHidAdsBall());
            }
            if (ShowAdsBallTimes == (SingleClass<GameInit>.Instance).AdsBallHidTIme - 3)
            {
                AdsBallObj.GetComponent<Animator>().speed = 4;
            }
        }
    }

    /// <summary>
    /// Plays the exit animation and waits 1.2 seconds. Then HidAdsBall(0) hides the ball and
    /// restarts its timer.
    /// </summary>
    IEnumerator BeforeHidAdsBall()
    {
        AdsBallObj.GetComponent<Animator>().speed = 1;
        AdsBallObj.GetComponent<Animator>().Play("AdsBallAnimation3");
        yield return new WaitForSeconds(1.2f);
        HidAdsBall(0); // 调用原函数
    }

    /// <summary>
    /// Marks the video as watched to the end. CloseAdsBall checks this flag, so the finish event
    /// must arrive before the close event or no gold is granted.
    /// </summary>
    private void FinishAdsBall()
    {
        IsFinishAdsBall = true;
    }

    /// <summary>
    /// Only pays out when FinishAdsBall ran first. The flag is cleared after use, so one finished
    /// video pays once even if the close handler fires again.
    /// </summary>
    private void CloseAdsBall()
    {
        if (!IsFinishAdsBall)
        {
            return;
        }

        if (IsFinishAdsBall) // 发钱动画
        {

            int TotalAdsTimes = PlayerPrefs.GetInt("VideoAdsTimes");
            TotalAdsTimes++;
            PlayerPrefs.SetInt("VideoAdsTimes", TotalAdsTimes);

            MonoSingleton<Analytics>.Instance().SendEvent(2, 11);
            MonoSingleton<Analytics>.Instance().SendEvent(2, 3, 4); // public const int VIDEO_AD_FINISHED = 4; //视频广告最终看完
            MonoSingleton<Analytics>.Instance().SendEvent(2, 5, 5); // public const int VIDEO_DIALOG_FINISHED = 5;//视频对话框广告完成

            IsFinishAdsBall = false;

            PanelAdsBall.SetActive(true);
            // Type 1 selects the larger video multiplier range.
            StartCoroutine(AdsBallGoldsToTop(1));
        }
    }

    /// <summary>
    /// Follows the same steps and timings as InAdsBallGoldsToTop, with video multipliers of 4 to 5
    /// for type 0 and 20 to 29 for type 1. The multiplier and type are stored for
    /// AdsBallDoTweenOnComplete.
    /// </summary>
    IEnumerator AdsBallGoldsToTop(int type = 0) // 通过广告获得金币 显示涨金币动画  4.28 4.18
    {
        AdsBallTimeRandom = 0;
        AdsBallDoTweenOnCompleteType = type;
        Transform AdsBallGoldsTextObj = PanelAdsBall.transform.Find("TextGold"); // 1.7000  simisize  x736
        Transform AdsBallImageObj = PanelAdsBall.transform.Find("ImageAdsBall"); // 1.7000  simisize  x736
        if (!PanelAdsBall.activeSelf)  // 暂时不需要 不需要看广告也能让 广告章金币飞出来 原因是时空门不出现
        {
            PanelAdsBall.SetActive(true);
            AdsBallGoldsTextObj.localPosition = Vector2.zero;
        }

        // Hiding here also restarts the video ball timer, because the default type is 0.
        HidAdsBall(); // 隐藏广告图标  不需要看广告也能让 广告章金币飞出来 需要出来严厉检验方法
        yield return new WaitForEndOfFrame();
        // 计算产金值
        BigDate GetGolds = new BigDate();
        GetGolds.SetBigDate(0);
        GetGolds.SetBigDate((SingleClass<GkJson>.Instance).CurGkHpBig.bigDate);
        GetGolds.Chen((SingleClass<GameInit>.Instance).GuaJiBiLi);
        BigDate TempBigS = new BigDate();
        TempBigS.SetBigDate(SingleClass<Player>.Instance.Dps.bigDate);
        GetGolds.Add(TempBigS.Chen((SingleClass<GameInit>.Instance).GuaJiDpsBiLi));
        if (type == 0)
        {
            AdsBallTimeRandom = UnityEngine.Random.Range(4, 6);
            GetGolds.Chen(AdsBallTimeRandom);
        }
        else if (type == 1)
        {
            AdsBallTimeRandom = UnityEngine.Random.Range(20, 30);
            GetGolds.Chen(AdsBallTimeRandom);
        }

        AdsBallImageObj.DOScale(1.5f, 0.5f);
        yield return new WaitForSeconds(0.5f);
        AdsBallImageObj.GetComponent<Image>().color = new Color(AdsBallImageObj.GetComponent<Image>().color.r, AdsBallImageObj.GetComponent<Image>().color.g, AdsBallImageObj.GetComponent<Image>().color.b, 0);
        yield return new WaitForSeconds(0.1f);
        AdsBallGoldsTextObj.GetComponent<Text>().text = GoldToShowText(GetGolds);
        AdsBallGoldsTextObj.localScale = new Vector2(0.1f, 0.1f);
        AdsBallGoldsTextObj.DOScale(1f, 0.5f);

        yield return new WaitForSeconds(0.6f);
        AdsBallGoldsTextObj.DOScale(0.17f, 0.5f);
        // The gold is credited only when this move to the top gold text finishes.
        AdsBallGoldsTextObj.DOMove(TopTextGoldValue.transform.position, 0.6f).OnComplete(AdsBallDoTweenOnComplete);

    }

    /// <summary>
    /// Credits the reward and resets the panel. The amount is rebuilt from current HP and DPS with
    /// the stored AdsBallTimeRandom, and the new total is saved through PlayerPrefsMgr.
    /// </summary>
    void AdsBallDoTweenOnComplete() // 收集 coinsadd! 动画结束后 做的动作   4.23
    {
        // 计算产金值
        BigDate GetGolds = new BigDate();
        GetGolds.SetBigDate(0);
        GetGolds.SetBigDate((SingleClass<GkJson>.Instance).CurGkHpBig.bigDate);
        GetGolds.Chen((SingleClass<GameInit>.Instance).GuaJiBiLi);
        BigDate TempBigS = new BigDate();
        TempBigS.SetBigDate(SingleClass<Player>.Instance.Dps.bigDate);
        GetGolds.Add(TempBigS.Chen((SingleClass<GameInit>.Instance).GuaJiDpsBiLi));
        if (AdsBallDoTweenOnCompleteType == 0)
        {
            GetGolds.Chen(AdsBallTimeRandom);
        }
        else if (AdsBallDoTweenOnCompleteType == 1)
        {
            GetGolds.Chen(AdsBallTimeRandom);
        }

        // 充值
        SingleClass<Player>.Instance.Gold.Add(GetGolds.bigDate);
        SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString("User", "Gold", "0", SingleClass<Player>.Instance.Gold.getbigDateS());
        // 刷新ui
        ChangeTopGoldUi();
        Transform AdsBallGoldsTextObj = PanelAdsBall.transform.Find("TextGold"); // 1.7000  simisize  x736
        Transform AdsBallImageObj = PanelAdsBall.transform.Find("ImageAdsBall"); // 1.7000  simisize  x736
        // This undoes the zeroed alpha and the 1.5 scale from the coroutine.
        AdsBallImageObj.GetComponent<Image>().color = new Color(AdsBallImageObj.GetComponent<Image>().color.r, AdsBallImageObj.GetComponent<Image>().color.g, AdsBallImageObj.GetComponent<Image>().color.b, 255);
        AdsBallImageObj.localScale = new Vector3(1, 1, 1);
        AdsBallGoldsTextObj.localPosition = Vector2.zero;
        AdsBallGoldsTextObj.localScale = new Vector3(1, 1, 1);
        PanelAdsBall.SetActive(false);
        AdsBallGoldsTextObj.GetComponent<Text>().text = string.Empty;
    }



    // 大球 摄像机面前 显示出一个 钻石宝箱
    void ShowAdsBall()
    {
        // Loads the ball on first use and reuses it afterwards. On reuse, scale, animator speed
        // and the intro animation are reset and it is placed at GetBigBallPos(10).
        if (AdsBallObj == null)
        {
            AdsBallObj = SingleClass<ResourseMgr>.Instance.LoadResource(ResourseType.TeShu, "AdsBall", string.Empty);
            AdsBallObj.transform.parent = BigBallParent;
            AdsBallObj.transform.position = GetBigBallPos(10);
        }
        else
        {
            AdsBallObj.transform.localScale = new Vector2(1, 1);
            AdsBallObj.GetComponent<Animator>().speed = 1;
            AdsBallObj.GetComponent<Animator>().Play("AdsBallAnimation");
            AdsBallObj.transform.position = GetBigBallPos(10);
            AdsBallObj.SetActive(true);
        }

        // 数据统计
        if (SingleClass<GameInit>.Instance.IsOpenAnalytics)
        {
            MonoSingleton<Analytics>.Instance().SendEvent(2, 13); // 视频插播按钮显示1（总共）
        }
    }

    // ts箱 点击后调用这个函数
    void HidAdsBall(int type = 0)
    {
        // Clears IsHaveAdsBall and parks a visible ball at local (1000, 1000) rather than
        // deactivating it. Type 0 restarts the timer; other values leave it stopped.
        Debug.Log("in RelifeYunTunTu 16 4422");
        IsHaveAdsBall = false;
        if ((AdsBallObj != null) && (AdsBallObj.activeSelf))
        {
            AdsBallObj.transform.localPosition = new Vector2(1000, 1000); // 钻石宝箱并没有被删除
        }

        // 如果 继续计时 层数变化器
        if (IsInvoking("ShowAdsBallJSQ"))
        { CancelInvoke("ShowAdsBallJSQ"); }
        if (type == 0)
        { GoShowAdsBallJSQ(); } // 重新开启计时 显示时空门
        Debug.Log("in RelifeYunTunTu 16 4440");

    }






    // 显示强化界面新手教程
    private void ShowSevenLevelTeacher()
    {
        // taphere12 appears only while the strengthening panel is closed. taphere13 is shown in
        // every case.
        if (!PanelQiangHuaScroll.activeSelf)
        {
            taphere12.SetActive(true);
        }

        taphere13.SetActive(true);


    }


    //新手指导界面显示
    public void ShowNewTeacher(int step, int mode) // step 几步新手指导    mode  0开启新手指导  1结束新手指导
    {
        // Once RelifeTimes is above -1, every step except 6 is ignored.
        if ((SingleClass<Player>.Instance).RelifeTimes > -1 && step != 6)
            return;

        Transform theParentBallTransform = PanelBallScroll.transform.Find("ScrollView/Viewport/Content");
        Transform theParentHuakuaiTransform = PanelHuaKuaiScroll.transform.Find("ScrollView/Viewport/Content");
        // step is the tutorial step and mode is 0 to show or 1 to finish. Each step returns early once
        // NewTeacherStep has moved past it. Showing a step first finishes the earlier steps by
        // calling itself with mode 1, so only one pointer is visible.
        switch (step)
        {
            // Step 0 points to the ball panel. If that panel is already open, the code jumps
            // straight to step 1. Trace: NewTeacherStep becomes 1, then ShowNewTeacher(1, 0) calls
            // ShowNewTeacher(0, 1). That call breaks at once because NewTeacherStep is no longer
            // 0, so only taphere7 ends up shown.
            case 0:
                if (NewTeacherStep != 0)
                    break;

                if (mode == 0)
                {
                    if (PanelBallScroll.activeSelf) // 当下处在 球界面
                    {
                        NewTeacherStep = 1;
                        ShowNewTeacher(1, 0);
                    }
                    else if (!taphere3.activeSelf)
                    {
                        taphere3.SetActive(true); // 显示
                    }
                }
                else if (mode == 1)
                {
                    taphere3.SetActive(false);  // 隐藏
                    NewTeacherStep = 1;
                }

                break;
            // The guard allows step 1 while NewTeacherStep is 0 or 1. Finishing step 0 first moves
            // the counter from 0 to 1 if needed, before the taphere7 pointer on ball 0's upgrade
            // button is shown.
            case 1:
                if (NewTeacherStep > 1)
                    break;

                Transform ball0UpLevel = theParentBallTransform.Find("0/ButtonUpLevel");
                if (mode == 0)
                {
                    ShowNewTeacher(0, 1);
                    ball0UpLevel.Find("taphere7").gameObject.SetActive(true);// 显示

                }
                else if (mode == 1)
                {
                    ball0UpLevel.Find("taphere7").gameObject.SetActive(false);// 隐藏
                    NewTeacherStep = 2;
                }


                break;
            // Steps 0, 2 and 4 all use taphere3. When the ball panel is already open, each of
            // these steps jumps directly to the following step.
            case 2:
                if (NewTeacherStep > 2)
                    break;

                if (mode == 0)
                {
                    if (PanelBallScroll.activeSelf) // 当下处在 球界面
                    {
                        NewTeacherStep = 3;
                        ShowNewTeacher(3, 0);
                    }
                    else if (!taphere3.activeSelf)
                    {
                        ShowNewTeacher(0, 1);
                        ShowNewTeacher(1, 1);
                        taphere3.SetActive(true); // 显示
                    }
                }
                else if (mode == 1)
                {
                    taphere3.SetActive(false);  // 隐藏
                    NewTeacherStep = 3;
                }
                break;
            // taphere4 is only activated when it is not already showing, so repeated calls do not
            // re-run the finishing calls.
            case 3:
                if (NewTeacherStep > 3)
                    break;

                if (mode == 0)
                {
                    if (!taphere4.activeSelf)
                    {
                        ShowNewTeacher(0, 1);
                        ShowNewTeacher(1, 1);
                        ShowNewTeacher(2, 1);
                        taphere4.SetActive(true); // 显示
                    }
                }
                else if (mode == 1)
                {
                    taphere4.SetActive(false);  // 隐藏
                    NewTeacherStep = 4;

                }



                break;
            case 4:
                if (NewTeacherStep > 4)
                    break;

                if (mode == 0)
                {
                    if (PanelBallScroll.activeSelf) // 当下处在 球界面
                    {
                        NewTeacherStep = 5;
                        ShowNewTeacher(5, 0);
                    }
                    else if (!taphere3.activeSelf)
                    {
                        ShowNewTeacher(0, 1);
                        ShowNewTeacher(1, 1);
                        ShowNewTeacher(2, 1);
                        ShowNewTeacher(3, 1);
                       // IsWillShowNewTeacher5 is set here, when the pointer to the ball panel
                       // goes up for step 4.
                       IsWillShowNewTeacher5 = true;
                        taphere3.SetActive(true); // 显示
                    }
                }
                else if (mode == 1)
                {
                    taphere3.SetActive(false);  // 隐藏
                    NewTeacherStep = 5;
                }



                break;
            case 5:
                if (NewTeacherStep > 5)
                    break;

                // Finishing step 5 sets NewTeacherStep to 7, skipping 6. It also calls
                // GoFiveMinShowNoColloctGoldTapHere(0).
                Transform ball2UpLevel = theParentBallTransform.Find("2/ButtonUpLevel");
                if (mode == 0)
                {
                    ShowNewTeacher(0, 1);
                    ShowNewTeacher(1, 1);
                    ShowNewTeacher(2, 1);
                    ShowNewTeacher(3, 1);
                    ShowNewTeacher(4, 1);
                    ball2UpLevel.Find("taphere8").gameObject.SetActive(true);// 显示

                }
                else if (mode == 1)
                {
                    ball2UpLevel.Find("taphere8").gameObject.SetActive(false);// 隐藏
                    GoFiveMinShowNoColloctGoldTapHere(0);
                    NewTeacherStep = 7;
                  
                    
                }


                break;
            // Step 6 never reads or changes NewTeacherStep and is not blocked by the RelifeTimes
            // check. It toggles teachercn or teacheren by the current language. Any other language
            // does nothing.
            case 6:
                if (mode == 0)
                {
                    if (SingleClass<GameInit>.Instance.CurLange == LanguageType.Cn)
                    {
                        if (!teachercn.activeSelf)
                        {
                            teachercn.SetActive(true); // 显示
                        }
                    }
                    else if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
                    {
                        if (!teacheren.activeSelf)
                        {
                            teacheren.SetActive(true); // 显示
                        }
                    }
                }
                else if (mode == 1)
                {
                    if (SingleClass<GameInit>.Instance.CurLange == LanguageType.Cn)
                    {
                        if (teachercn.activeSelf)
                        {
                            teachercn.SetActive(false);  // 隐藏
                        }
                    }
                    else if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
                    {
                        if (teacheren.activeSelf)
                        {
                            teacheren.SetActive(false);  // 隐藏
                        }
                    }
                }



                break;
            // Steps 7 and 10 use taphere9, the pointer to the block panel. If that panel is
            // already open, each jumps to the next step (8 or 11) at once.
            case 7:
                if (NewTeacherStep > 7)
                    break;

                if (mode == 0)
                {
                    if (PanelHuaKuaiScroll.activeSelf) // 当下处在 方块界面
                    {
                        NewTeacherStep = 8;
                        ShowNewTeacher(8, 0);
                    }
                    else if (!taphere9.activeSelf)
                    {
                        ShowNewTeacher(0, 1);
                        ShowNewTeacher(1, 1);
                        ShowNewTeacher(2, 1);
                        ShowNewTeacher(3, 1);
                        ShowNewTeacher(4, 1);
                        ShowNewTeacher(5, 1);
                        taphere9.SetActive(true); // 显示
                    }
                }
                else if (mode == 1)
                {
                    taphere9.SetActive(false);  // 隐藏
                    NewTeacherStep = 8;

                }

                break;
            case 8:
                if (NewTeacherStep > 8)
                    break;

                // Finishing step 8 only advances NewTeacherStep when taphere10 is actually
                // showing. A finish call made while it is hidden leaves the step at 8.
                Transform huaKuai1UpLevel = theParentHuakuaiTransform.Find("1/ButtonUpLevel");
                if (mode == 0)
                {
                    //新手指导1-6步需隐藏
                    ShowNewTeacher(0, 1);
                    ShowNewTeacher(1, 1);
                    ShowNewTeacher(2, 1);
                    ShowNewTeacher(3, 1);
                    ShowNewTeacher(4, 1);
                    ShowNewTeacher(5, 1);
                    // Step 6 is left out of the finishing list because it is not part of the
                    // numbered progression.
                    ShowNewTeacher(7, 1);
                    huaKuai1UpLevel.Find("taphere10").gameObject.SetActive(true);// 显示

                }
                else if (mode == 1)
                {
                    if (huaKuai1UpLevel.Find("taphere10").gameObject.activeSelf)
                    {
                        huaKuai1UpLevel.Find("taphere10").gameObject.SetActive(false);// 隐藏
                        NewTeacherStep = 9;
                    }
                    
                }

                break;
            case 9:
                if(NewTeacherStep > 9)
                {
                    break;
                }

                if (mode == 0)
                {
                    //新手指导1-7步需隐藏
                    ShowNewTeacher(0, 1);
                    ShowNewTeacher(1, 1);
                    ShowNewTeacher(2, 1);
                    ShowNewTeacher(3, 1);
                    ShowNewTeacher(4, 1);
                    ShowNewTeacher(5, 1);
                    ShowNewTeacher(7, 1);
                    ShowNewTeacher(8, 1);

                    // Step 9 does not activate a pointer here; it only sets IsWiillShowImageHand.
                    // Finishing it turns the ImageHand under TheCanvas off, clears the flag and
                    // moves to step 10.
                    IsWiillShowImageHand = true;

                }
                else if (mode == 1)
                {
                    TheCanvas.Find("ImageHand").gameObject.SetActive(false);
                    NewTeacherStep = 10;
                    IsWiillShowImageHand = false;
                }
                break;
            case 10:
                if (NewTeacherStep > 10)
                    break;
                
                if (mode == 0)
                {
                    if (PanelHuaKuaiScroll.activeSelf) // 当下处在 方块界面
                    {
                        NewTeacherStep = 11;
                        ShowNewTeacher(11, 0);
                    }
                    else if (!taphere9.activeSelf)
                    {
                        //新手指导1-7步需隐藏
                        ShowNewTeacher(0, 1);
                        ShowNewTeacher(1, 1);
                        ShowNewTeacher(2, 1);
                        ShowNewTeacher(3, 1);
                        ShowNewTeacher(4, 1);
                        ShowNewTeacher(5, 1);
                        ShowNewTeacher(7, 1);
                        ShowNewTeacher(8, 1);
                        ShowNewTeacher(9, 1);
                        taphere9.SetActive(true); // 显示
                    }
                }
                else if (mode == 1)
                {
                    taphere9.SetActive(false);  // 隐藏
                    NewTeacherStep = 11;

                }

                break;
            case 11:
                if (NewTeacherStep > 11)
                    break;

                // Finishing step 11 sets NewTeacherStep to 12, which every case treats as
                // complete.
                Transform huaKuai0UpLevel = theParentHuakuaiTransform.Find("0/ButtonUpLevel");
                if (mode == 0)
                {
                    //新手指导1-8步需隐藏
                    ShowNewTeacher(0, 1);
                    ShowNewTeacher(1, 1);
                    ShowNewTeacher(2, 1);
                    ShowNewTeacher(3, 1);
                    ShowNewTeacher(4, 1);
                    ShowNewTeacher(5, 1);
                    ShowNewTeacher(7, 1);
                    ShowNewTeacher(8, 1);
                    ShowNewTeacher(9, 1);
                    ShowNewTeacher(10, 1);
                    huaKuai0UpLevel.Find("taphere11").gameObject.SetActive(true);// 显示

                }
                else if (mode == 1)
                {
                    huaKuai0UpLevel.Find("taphere11").gameObject.SetActive(false);// 隐藏
                    NewTeacherStep = 12;
                }
                break;
            // Step 12 and any unknown step do nothing.
            case 12:
                break;
            default:
                break;
        }
    }


}
