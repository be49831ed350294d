/*
 * Fills the rows of two scroll panels from config data, and creates, restores, places and retires
 * big ball objects. Both panel methods walk the scroll content's children, skip fixed separator
 * rows, and map the remaining rows to data entries. Each row's label, value, button sprite and
 * button text are picked from its BuyType and GiveType, from player state and from ad readiness.
 * Big balls move through two lists: BigBallList holds live balls, and BigBallObjList holds
 * inactive red balls that BigBallDead parks there and CreateBigBall reuses before loading a new
 * prefab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using IxlaTorGame.Tools.IAP;
using IxlaTorGame;

public partial class FightMgr : MonoBehaviour
{
    #region 强化UI界面按钮显示设置
    /// <summary>
    /// whoCallMe 0 makes ad rows respect the IsQiangHuaCanPlayAds flag. whoCallMe 1 sets that flag
    /// when an ad is ready. At the end, the ReadPoint badge on ButtonQiangHua is shown only if some
    /// ad row finished with AdsIsReady equal to 1.
    /// </summary>
    public void ShowQiangHuaScroll(int whoCallMe = 0)
    {
        // Becomes true when any ad row ends up ready, after the offline and flag checks. It drives
        // the badge below.
        bool IsShowMoreAdsPlayAlready = false;
        RectTransform fatherRectTsm = PanelQiangHuaScroll.transform.Find("ScrollView").GetComponent<ScrollRect>().content;
        // Counts the separator children passed so far, so that child index minus subi gives the
        // data index.
        int subi = 0;
        for (int _i = 0; _i < fatherRectTsm.childCount; _i++)
        {
            childTsm = fatherRectTsm.GetChild(_i);
            // Children 4, 8 and 13 are separators with no data entry. For example, child 9 has
            // passed 4 and 8, so subi is 2 and it reads entry 7. Child 14 reads entry 11.
            if(_i == 4 || _i == 13)
            {
                subi++;
                continue;
            }
            else if(_i == 8)
            {
                  subi++;
                // The separator at child 8 also refreshes the total multiplier display.
                ChangeTotleBeiShuUi();
                continue;
            }
            int i = _i - subi;
            textBallNameTsm = childTsm.Find("TextBallName");
            textBallLevelValueTsm = childTsm.Find("TextBallLevelValue");
            textBallShangHaiTsm = childTsm.Find("TextBallShangHai");
            textBallShangHaiValueTsm = childTsm.Find("TextBallShangHaiValue");
            ButtonUpLevelTsm = childTsm.Find("ButtonUpLevel");
            ButtonUpLevelTextUpValueTsm = ButtonUpLevelTsm.Find("TextUpValue");
            QiangHuaDate tempQHD = SingleClass<QiangHuaJson>.Instance.qiangHuaDate;
            textBallNameTsm.GetComponent<UnityEngine.UI.Text>().text = (tempQHD.TheQiangHuaDates)[i].Name;
            int BuyType = tempQHD.TheQiangHuaDates[i].BuyType;
            int GiveType = tempQHD.TheQiangHuaDates[i].GiveType;
            string TempShangHai = string.Empty;
            string TempShangHaiValue = string.Empty;
            switch (BuyType)
            {
                // Ad-driven rows. The readiness value starts from the SDK, then may be forced to 0
                // when offline or when the flag is off. It then picks the button label and sprite.
                case 0:
                    int AdsIsReady = IxlatorIAPSDK.ifSucFetchIncentivizedVideoWithPlacement("VideoAdsName");
                    if(Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        AdsIsReady = 0;
                    }
                    // From caller 0, readiness counts only if the flag was set earlier. A caller 1
                    // with a ready ad is what sets that flag.
                    if (whoCallMe == 0)
                    {
                        if (!SingleClass<GameInit>.Instance.IsQiangHuaCanPlayAds)
                        {
                            AdsIsReady = 0;
                        }
                    }
                    else if (whoCallMe == 1&& AdsIsReady ==1)
                    {
                        SingleClass<GameInit>.Instance.IsQiangHuaCanPlayAds = true;
                    }
                    TempShangHai = "时间:";
                    if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
                    {
                        TempShangHai = SingleClass<GameInit>.Instance.EnS[6];
                    }
                    // cdTime is the remaining time of the effect this row grants. 0 means the
                    // effect is not running. GiveType 6 derives it from ChiXuTime minus a counter,
                    // so it is 0 once the counter reaches ChiXuTime.
                    int cdTime = 0;
                    if (GiveType == 0)
                    {
                        cdTime = SingleClass<Player>.Instance.ClickTenBeiTime;
                    }
                    else if(GiveType == 1)
                    {
                        cdTime = SingleClass<Player>.Instance.SmallAddSpeedTime;
                    }
                    else if(GiveType == 2)
                    {
                        cdTime = SingleClass<Player>.Instance.SmallShouRuTenBeiTime;
                    }else if (GiveType == 6)
                    {
                        cdTime = ChiXuTime - inChangeQiangHuaClickBigBallSelfTimeUiTimes;
                    }
                    string tempChuFaLeiXing = string.Empty;
                    string tempAdsOpenType = string.Empty;
                    string CurTimeDanWei = string.Empty;
                    if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
                    {
                        CurTimeDanWei = SingleClass<GameInit>.Instance.timeDanWeiEn;
                    }
                    else if (SingleClass<GameInit>.Instance.CurLange == LanguageType.Cn)
                    {
                        CurTimeDanWei = SingleClass<GameInit>.Instance.timeDanWeiCn;
                    }
                    
                    // With no running effect, the value shows the configured duration in minutes
                    // plus the language's unit, for example Time 600 gives 10. The label is either
                    // the unavailable text or the gain text.
                    if (cdTime == 0)
                    {
                        if(AdsIsReady == 0 || !SingleClass<GameInit>.Instance.IsQiangHuaCanPlayAds)
                        {
                            TempShangHaiValue = (tempQHD.TheQiangHuaDates[i].Time / 60).ToString() + CurTimeDanWei;
                            tempChuFaLeiXing = "不可用";
                            if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
                            {
                                tempChuFaLeiXing = "Not    Available";
                            }
                            ShowConnectWhitePoint(-1);
                        }
                        else
                        {
                            TempShangHaiValue = (tempQHD.TheQiangHuaDates[i].Time / 60).ToString() + CurTimeDanWei;
                            tempChuFaLeiXing = "增益";
                            if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
                            {
                                tempChuFaLeiXing = SingleClass<GameInit>.Instance.EnS[7];
                            }
                            StopConnectWhitePoint(-1);
                        }
                    }
                    else
                    {

                        if(AdsIsReady == 0 || !SingleClass<GameInit>.Instance.IsQiangHuaCanPlayAds)
                        {
                            tempChuFaLeiXing = "不可用";
                            if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
                            {
                                tempChuFaLeiXing = "Not    Available";
                            }
                            ShowConnectWhitePoint(-1);
                        }
                        else
                        {
                            tempChuFaLeiXing = "延长";
                            if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
                            {
                                tempChuFaLeiXing = SingleClass<GameInit>.Instance.EnS[8];
                            }
                            StopConnectWhitePoint(-1);
                        }
                        if (GiveType == 0)
                        {
                            // The IsInvoking check keeps each timer from being scheduled twice
                            // when the panel is refreshed repeatedly.
                            if (!IsInvoking("ClickTenBeiTimer"))
                            {
                                GoClickTenBeiTimer(0);
                            }
                        }
                        else if (GiveType == 1)
                        {
                            if (!IsInvoking("AddSmallSpeedTimer"))
                            {
                                GoAddSmallSpeedTimer(0);
                            }
                        }
                        else if (GiveType == 2)
                        {
                            if (!IsInvoking("ShouRuTenBeiTimer"))
                            {
                                GoShouRuTenBeiTimer(0);
                            }
                        }
                    }
                    // Other readiness values leave tempAdsOpenType empty, and the sprite lookup
                    // below then uses an empty key.
                    if (AdsIsReady == 1)
                    {
                        tempAdsOpenType = "YesAds";
                        IsShowMoreAdsPlayAlready = true;
                    }
                    else if (AdsIsReady == 0)
                    {
                        tempAdsOpenType = "NoAds";
                    }
                    // Until the IsClickFirstQiangHua pref is nonzero (a missing key reads as 0),
                    // the GiveType 0 row for players above level 6 always looks available. This
                    // overrides the ad and timer checks above.
                    if (UnityEngine.PlayerPrefs.GetInt("IsClickFirstQiangHua") == 0 && GiveType == 0 && SingleClass<Player>.Instance.Level>6)
                    {
                        TempShangHaiValue = (tempQHD.TheQiangHuaDates[i].Time / 60).ToString() + CurTimeDanWei;
                        tempChuFaLeiXing = "增益";
                        if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
                        {
                            tempChuFaLeiXing = SingleClass<GameInit>.Instance.EnS[7];
                        }
                        StopConnectWhitePoint(-1);
                        tempAdsOpenType = "YesAds";
                    }
                    ButtonUpLevelTsm.GetComponent<Image>().sprite = texture2d[tempAdsOpenType];
                    ButtonUpLevelTextUpValueTsm.GetComponent<Text>().text = tempChuFaLeiXing;
                    break;
                // Paid rows: the value shows the diamond amount given, and the button shows the
                // configured price after the currency sign.
                case 1:
                    TempShangHai = "钻石:";
                    if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
                    {
                        TempShangHai = SingleClass<GameInit>.Instance.EnS[4];
                    }
                    TempShangHaiValue = tempQHD.TheQiangHuaDates[i].GiveVale.ToString();
                    ButtonUpLevelTextUpValueTsm.GetComponent<UnityEngine.UI.Text>().text = "￥" + tempQHD.TheQiangHuaDates[i].BuyNeed.ToString();
                    break;
                // Diamond-priced rows. The sprite key depends on whether the player's Diam covers
                // BuyNeed. For example, 80 held against 100 needed selects the NoRmb sprite.
                case 2:
                    TempShangHai = "倍数:";
                    if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
                    {
                        TempShangHai = SingleClass<GameInit>.Instance.EnS[5];
                    }
                    // Other GiveTypes leave the value empty, so the value text keeps its previous
                    // content.
                    if (GiveType == 4)
                    {
                        TempShangHaiValue = "x" + tempQHD.TheQiangHuaDates[i].GiveVale.ToString();
                    }else if (GiveType == 5)
                    {
                        TempShangHaiValue = tempQHD.TheQiangHuaDates[i].GiveVale.ToString() + "h"; 
                    }
                    int HadDiam = SingleClass<Player>.Instance.Diam;
                    int NeedDiam = tempQHD.TheQiangHuaDates[i].BuyNeed;
                    string spriteName = string.Empty;
                    if (HadDiam < NeedDiam)
                    {
                        spriteName = "NoRmb";
                    }
                    else
                    {
                        spriteName = "YesRmb";
                    }
                    ButtonUpLevelTsm.GetComponent<Image>().sprite = texture2d[spriteName];
                    ButtonUpLevelTextUpValueTsm.GetComponent<UnityEngine.UI.Text>().text = NeedDiam.ToString() + "D";
                    break;
            }
            textBallShangHaiTsm.GetComponent<UnityEngine.UI.Text>().text = TempShangHai;
            // Only non-empty values overwrite, so running-timer rows keep what is already
            // displayed.
            if (TempShangHaiValue != string.Empty)
            {
                textBallShangHaiValueTsm.GetComponent<UnityEngine.UI.Text>().text = TempShangHaiValue;
            }
            
        }
        Transform ReadPointTsm = ButtonQiangHua.transform.Find("ReadPoint");
        if (IsShowMoreAdsPlayAlready)
        {
            if (!ReadPointTsm.gameObject.activeSelf)
            {
                ReadPointTsm.gameObject.SetActive(true);
            }
        }
        else
        {
            if (ReadPointTsm.gameObject.activeSelf)
            {
                ReadPointTsm.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// which is a raw child index of the shop content, separators included, not a data index. Type
    /// 0 shows the button's Panel and hides its text; type 1 reverses this. Any other type changes
    /// nothing.
    /// </summary>
    public void PlayShopButtonAnimation(int which,int type)
    {
        RectTransform fatherRectTsm = PanelShopScroll.transform.Find("ScrollView").GetComponent<ScrollRect>().content;
        Transform tempInfo= fatherRectTsm.GetChild(which);
        if (type == 0)
        {
            tempInfo.Find("ButtonUpLevel").Find("Panel").gameObject.SetActive(true);
            tempInfo.Find("ButtonUpLevel").Find("TextUpValue").gameObject.SetActive(false);
        }else if(type == 1)
        {
            tempInfo.Find("ButtonUpLevel").Find("Panel").gameObject.SetActive(false);
            tempInfo.Find("ButtonUpLevel").Find("TextUpValue").gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Refreshes the diamond display first, then fills each shop row the same way as the QiangHua
    /// panel, with separators at children 4 and 9. Unlike that panel, the value text is always
    /// overwritten, even when it is empty.
    /// </summary>
    public void ShowShopScroll()
    {
        ChangeDiamUi();
        RectTransform fatherRectTsm = PanelShopScroll.transform.Find("ScrollView").GetComponent<ScrollRect>().content;
        int subi = 0;
        for (int _i = 0; _i < fatherRectTsm.childCount; _i++)
        {
            childTsm = fatherRectTsm.GetChild(_i);
            // Children 4 and 9 are headers that get English text when needed. For example, child
            // 10 has passed both, so it reads shop entry 8.
            if(_i == 9)
            {
                if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
                {
                    childTsm.Find("Text").GetComponent<Text>().text = "Time Travel";
                }
                subi++;
                continue;
            }else if(_i == 4)
            {
                if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
                {
                    childTsm.Find("Text").GetComponent<Text>().text = "Total Multiplier:";
                }
                subi++;
                ChangeTotleBeiShuUi();
                continue;
            }
            int i = _i - subi;
            textBallNameTsm = childTsm.Find("TextBallName");
            textBallLevelValueTsm = childTsm.Find("TextBallLevelValue");
            textBallShangHaiTsm = childTsm.Find("TextBallShangHai");
            textBallShangHaiValueTsm = childTsm.Find("TextBallShangHaiValue");
            ButtonUpLevelTsm = childTsm.Find("ButtonUpLevel");
            ButtonUpLevelTextUpValueTsm = ButtonUpLevelTsm.Find("TextUpValue");
            ShopDate tempShopDate = SingleClass<ShopJson>.Instance.shopDate;
            textBallNameTsm.GetComponent<UnityEngine.UI.Text>().text = (tempShopDate.TheShopDates)[i].Name;
            int BuyType = tempShopDate.TheShopDates[i].BuyType;
            int GiveType = tempShopDate.TheShopDates[i].GiveType;
            string TempShangHai = string.Empty;
            string TempShangHaiValue = string.Empty;
            switch (BuyType)
            {
                // Shop ad rows decide the label only from the running timer. Readiness here only
                // chooses the sprite and is not affected by the QiangHua flag.
                case 0:
                    TempShangHai = "时间:";
                    if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
                    {
                        TempShangHai = SingleClass<GameInit>.Instance.EnS[6];
                    }
                    int cdTime = 0;
                    if (GiveType == 0)
                    {
                        cdTime = SingleClass<Player>.Instance.ClickTenBeiTime;
                    }
                    else if (GiveType == 1)
                    {
                        cdTime = SingleClass<Player>.Instance.SmallAddSpeedTime;
                    }
                    else if (GiveType == 2)
                    {
                        cdTime = SingleClass<Player>.Instance.SmallShouRuTenBeiTime;
                    }
                    string tempChuFaLeiXing = string.Empty;
                    string tempAdsOpenType = string.Empty;
                    if (cdTime == 0)
                    {
                        // The duration is shown raw here, without the division by 60 or the unit
                        // used in the QiangHua panel.
                        TempShangHaiValue = tempShopDate.TheShopDates[i].Time.ToString();
                        tempChuFaLeiXing = "增益";
                        if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
                        {
                            tempChuFaLeiXing = SingleClass<GameInit>.Instance.EnS[7];
                        }
                    }
                    else
                    {
                        tempChuFaLeiXing = "延长";
                        if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
                        {
                            tempChuFaLeiXing = SingleClass<GameInit>.Instance.EnS[8];
                        }
                        if (GiveType == 0)
                        {
                            if (!IsInvoking("ClickTenBeiTimer"))
                            {
                                GoClickTenBeiTimer(0);
                            }
                        }
                        else if (GiveType == 1)
                        {
                            if (!IsInvoking("AddSmallSpeedTimer"))
                            {
                                GoAddSmallSpeedTimer(0);
                            }
                        }
                        else if (GiveType == 2)
                        {
                            if (!IsInvoking("ShouRuTenBeiTimer"))
                            {
                                GoShouRuTenBeiTimer(0);
                            }
                        }
                    }
                    int AdsIsReady = IxlatorIAPSDK.ifSucFetchIncentivizedVideoWithPlacement("VideoAdsName");
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        AdsIsReady = 0;
                    }
                    if (AdsIsReady == 1)
                    {
                        tempAdsOpenType = "YesAds";
                    }
                    else if (AdsIsReady == 0)
                    {
                        tempAdsOpenType = "NoAds";
                    }
                    ButtonUpLevelTsm.GetComponent<Image>().sprite = texture2d[tempAdsOpenType];
                    ButtonUpLevelTextUpValueTsm.GetComponent<UnityEngine.UI.Text>().text = tempChuFaLeiXing;
                    break;
                // Purchase rows. GiveType 7 rows are hidden once the player's NoAds value is 1.
                // Hidden rows are still filled in below.
                case 1:
                    if (GiveType == 3)
                    {
                        TempShangHai = "钻石:";
                        if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
                        {
                            TempShangHai = SingleClass<GameInit>.Instance.EnS[4];
                        }
                        TempShangHaiValue = tempShopDate.TheShopDates[i].GiveVale.ToString();
                    }else if(GiveType == 7)
                    {
                        if ((int)SingleClass<Player>.Instance.NoAds == 1)
                        {
                            childTsm.gameObject.SetActive(false);
                        }
                    }
                    string showText = "￥";
                    // When store info has arrived, the button shows the currency and price of the
                    // product whose Purchaseid equals ShopLieBiao at the same data index. If no
                    // product matches, the text is left unchanged. Without store info, the text is
                    // a plain Buy label.
                    if (SDKCallBack.Instance.IsHadStoreInfo)
                    {
                        for (int ii = 0; ii < SDKCallBack.Instance.StoreShopInfoList.Count; ii++)
                        {
                            if (SDKCallBack.Instance.StoreShopInfoList[ii].Purchaseid == SingleClass<GameInit>.Instance.ShopLieBiao[i])
                            {
                                ButtonUpLevelTextUpValueTsm.GetComponent<UnityEngine.UI.Text>().fontSize = 25;
                                ButtonUpLevelTextUpValueTsm.GetComponent<UnityEngine.UI.Text>().text = SDKCallBack.Instance.StoreShopInfoList[ii].CurName + SDKCallBack.Instance.StoreShopInfoList[ii].Productprice;
                                break;
                            }
                        }
                    }else
                    {
                        ButtonUpLevelTextUpValueTsm.GetComponent<UnityEngine.UI.Text>().text = "Buy";
                    }
                    break;
                case 2:
                    if (GiveType == 4)
                    {
                        TempShangHai = "倍数:";
                        if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
                        {
                            TempShangHai = SingleClass<GameInit>.Instance.EnS[5];
                        }
                        TempShangHaiValue = "x" + tempShopDate.TheShopDates[i].GiveVale.ToString();
                    }else if (GiveType == 5)
                    {
                        TempShangHai = "时间:";
                        if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
                        {
                            TempShangHai = SingleClass<GameInit>.Instance.EnS[6];
                        }
                        TempShangHaiValue = (tempShopDate.TheShopDates[i].GiveVale).ToString()+"h";
                    }
                    // BuyNeed is read as a float here, so the comparison with the int diamond
                    // count is done in float, and the button text uses float formatting.
                    int HadDiam = SingleClass<Player>.Instance.Diam;
                    float NeedDiam = tempShopDate.TheShopDates[i].BuyNeed;
                    string spriteName = string.Empty;
                    if (HadDiam < NeedDiam)
                    {
                        spriteName = "NoGems";
                    }
                    else
                    {
                        spriteName = "YesGems";
                    }
                    ButtonUpLevelTsm.GetComponent<Image>().sprite = texture2d[spriteName];
                    ButtonUpLevelTextUpValueTsm.GetComponent<UnityEngine.UI.Text>().text = NeedDiam.ToString();
                    break;
            }
            textBallShangHaiTsm.GetComponent<UnityEngine.UI.Text>().text = TempShangHai;
            textBallShangHaiValueTsm.GetComponent<UnityEngine.UI.Text>().text = TempShangHaiValue;
        }
    }
    #endregion
    /// <summary>
    /// Gets a big ball either from the pool of parked red balls with the same ImageType or by
    /// loading a prefab. It then gives the ball a fresh BigBall state, scale, face, flags and
    /// position, adds it to BigBallList, and starts it moving. whichFenLie indexes BigBallScale, so
    /// it must be in that array's range.
    /// </summary>
    GameObject CreateBigBall(BigDate hp, int type, int whichFenLie, int dir, Vector2 pos,int FenLieingtype = 0)
    {
        // The counter only grows, so each created ball gets a distinct name.
        bigBallNum++;
        //dir指的是大数分块的方向 0最左边 1最右边
        //FenLieingType 是否分裂 0不是 1是
        // ImageType 0 表示 big系列  1 表示Boss系列
        int ImageType = 0;
        string TheName = "BigBall1";
        // Split levels above 3 use the Boss prefab and ImageType 1. Levels 0 to 3 use the BigBall1
        // prefab and ImageType 0.
        if (whichFenLie > 3)
        {
            ImageType = 1;
            TheName = "BigBallO";
        }

        // Records where the object came from: 1 means reused from the pool, 2 means newly loaded.
        // Later steps branch on this.
        int IistBian = 0;
        GameObject BigBallSelfObj = null;
        if (BigBallObjList.Count > 0)
        {
            // The search stops at the first null entry, so pooled balls after a null are not
            // considered. A match is removed from the pool before it is reused.
            for (int ii = 0; ii < BigBallObjList.Count; ii++)
            {
                if(BigBallObjList[ii]== null)
                {
                    break;
                }
                if (BigBallObjList[ii].GetComponent<BigBallMgr>().bigBall.CurColor == ColorType.Red && BigBallObjList[ii].GetComponent<BigBallMgr>().ImageType == ImageType)
                {
                    BigBallSelfObj = BigBallObjList[ii];
                    IistBian = 1;
                    BigBallObjList.Remove(BigBallObjList[ii]);
                    break;
                }
            }
        }
        if(BigBallSelfObj == null)
        {
            IistBian = 2;
            BigBallSelfObj = SingleClass<ResourseMgr>.Instance.LoadResource(ResourseType.BigBall, TheName, string.Empty);
            // Only new balls get the click effect child. Its particle start sizes are multiplied
            // by the prefab's own scale at load time, before the split-level scale is applied
            // below.
            GameObject QuanHua = SingleClass<ResourseMgr>.Instance.LoadResource(ResourseType.Effects, "bigBallClickParent", string.Empty);
            QuanHua.transform.parent = BigBallSelfObj.transform;//大球的子肤色，天赋之类的东西的初始化位置
            for (int ii = 0; ii < QuanHua.GetComponentsInChildren<ParticleSystem>().Length; ii++)
            {
                QuanHua.GetComponentsInChildren<ParticleSystem>()[ii].startSize *= BigBallSelfObj.transform.localScale.x;
            }
            // Setting teachStep to 1 makes the tutorial hint and hand attach only to the first new
            // ball of a first-time player.
            if (SingleClass<Player>.Instance.IsFirst == 0 && teachStep == 0)
            {
                teachStep = 1;
                GameObject TapHere = SingleClass<ResourseMgr>.Instance.LoadResource(ResourseType.TeShu, "taphere", string.Empty);
                if(SingleClass<GameInit>.Instance.CurLange == LanguageType.Cn)
                {
                    TapHere.GetComponent<SpriteRenderer>().sprite = texture2d["tapHerecn"];
                }
                TapHere.transform.parent = BigBallSelfObj.transform;
                TapHere.transform.localPosition = new Vector2(1.2f, 1.3f);
                GameObject Hand = SingleClass<ResourseMgr>.Instance.LoadResource(ResourseType.TeShu, "Hand", string.Empty);
                Hand.transform.parent = BigBallSelfObj.transform;
            }
        }
        if (whichFenLie < 4)
        {
            // A reused ball keeps its face sprite and only has Face re-enabled. A new ball gets a
            // sprite built from the player's face texture, keeping the original sprite's rect
            // origin and taking the texture's size. If the texture name is missing from
            // FaceDictionary, the prefab face stays.
            if (IistBian == 1)
            {
                Transform TempFace = BigBallSelfObj.transform.Find("Face");
                TempFace.gameObject.SetActive(true);
            }
            else if (IistBian == 2)
            {
                string imgName = "face-" + TheFaceId.ToString() + ".png";
                Transform TempFace = BigBallSelfObj.transform.Find("Face");
                if (SingleClass<GameInit>.Instance.FaceDictionary.ContainsKey(imgName))
                {
                    Rect tempRect = new Rect(TempFace.GetComponent<SpriteRenderer>().sprite.rect.x, TempFace.GetComponent<SpriteRenderer>().sprite.rect.y, SingleClass<GameInit>.Instance.FaceDictionary[imgName].width, SingleClass<GameInit>.Instance.FaceDictionary[imgName].height);
                    TempFace.GetComponent<SpriteRenderer>().sprite = Sprite.Create(SingleClass<GameInit>.Instance.FaceDictionary[imgName], tempRect, new Vector2(0.5f, 0.5f));
                }
            }
        }
        else
        {
            // Boss-level balls have their face made fully transparent and disabled.
            Transform TempFace = BigBallSelfObj.transform.Find("Face");
            Color tempColor = TempFace.GetComponent<SpriteRenderer>().color;
            TempFace.GetComponent<SpriteRenderer>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 0f);
            TempFace.gameObject.SetActive(false);
        }
        BigBallSelfObj.name = "BigBall" + bigBallNum.ToString();
        BigBall TheBigballCs = new BigBall();
        TheBigballCs.InitBigBall(hp, whichFenLie);

        BigBallSelfObj.transform.localScale = new Vector2(BigBallScale[whichFenLie], BigBallScale[whichFenLie]);
        BigBallSelfObj.transform.parent = BigBallParent;
        BigBallMgr TheBigCs = null;
        if (IistBian == 1)//如果是一个大球图片的话
        {
            TheBigCs = BigBallSelfObj.GetComponent<BigBallMgr>();
        }
        else if (IistBian == 2)
        {
            TheBigCs = BigBallSelfObj.AddComponent<BigBallMgr>();
            TheBigCs.ImageType = ImageType;
        }
        // FenLieingtype 1 marks the ball as splitting and dead, and 0 clears both flags. Any other
        // value leaves the flags as they were: pooled values on a reused ball, component defaults
        // on a new one.
        if (FenLieingtype == 1)
        {
            TheBigCs.IsFenLieing = true;
            TheBigCs.IsDeaded = true;
        }
        else if (FenLieingtype == 0)
        {
            TheBigCs.IsFenLieing = false;
            TheBigCs.IsDeaded = false;
        }
        TheBigCs.Dir = dir;
        TheBigCs.bigBall = TheBigballCs;
        TheBigCs.fightMgr = this;
        // ImageType 0 balls are soft sprites and are refreshed before the object is activated.
        if (BigBallSelfObj.GetComponent<BigBallMgr>().ImageType == 0)//是背景是大数分裂的图片的话，就让他实例化下
        {
            BigBallSelfObj.GetComponent<SoftSprite>().ForceUpdate();//这里强制更新自己是做了
        }
        BigBallSelfObj.SetActive(true);
        // Split level 0 takes a random anchor position. Other levels sit near pos with up to 0.2
        // of jitter on each axis. Direction 1 mirrors the jitter of direction 0, and only
        // direction 0 plays the split sound. Any other dir leaves the position unchanged.
        if (whichFenLie == 0)
        {
            BigBallSelfObj.transform.position = GetBigBallPos(whichFenLie);
        }
        else
        {
            if (dir == 0)
            {
                float x = UnityEngine.Random.Range(-0.2f, 0.2f);
                float y = UnityEngine.Random.Range(-0.2f, 0.2f);
                BigBallSelfObj.transform.position = pos + new Vector2(x, y);
                SingleClass<MusicMgr>.Instance.PlayMusci(BigBallSelfObj, "bossfenlie");
            }
            else if (dir == 1)
            {
                float x = UnityEngine.Random.Range(-0.2f, 0.2f);
                float y = UnityEngine.Random.Range(-0.2f, 0.2f);
                BigBallSelfObj.transform.position = pos + new Vector2(-x, -y);
            }
        }
        BigBallList.Add(BigBallSelfObj);
        TheBigCs.Move();
        return BigBallSelfObj;
    }
    /// <summary>
    /// Rebuilds the balls saved for a resumed level. Each ball is a flat group of 14 strings: kind,
    /// hp, x, y, split level, eight stat values, and color. RecodeNums groups are read.
    /// </summary>
    void CreateRecodeBigBall(int RecodeNums)
    {
        TheFaceId = SingleClass<Player>.Instance.FaceId;
        TextGkNum.GetComponent<UnityEngine.UI.Text>().text = SingleClass<Player>.Instance.Level.ToString();
        TextGkNum.GetComponent<Animator>().Play("GkNumberAnimation", 0, 0f);
        recodeList.Clear();
        recodeList = SingleClass<PlayerPrefsMgr>.Instance.SelectAll(DatetTableType.Recode);
        // Group stride: entry 0 of a group sits at Lieji * 14. For example, the third group starts
        // at index 28 and its color is at 41.
        int Nums = 14;
        int Lieji = 0;
        BigDate TotalHp = new BigDate();
        BigDate tempHp = new BigDate();
        BigDate AddSec = new BigDate();
        BigDate MultiSec = new BigDate();
        BigDate Att = new BigDate();
        BigDate Heal = new BigDate();
        BigDate AttV = new BigDate();
        BigDate DefV = new BigDate();
        BigDate MaxV = new BigDate();
        BigDate GoldV = new BigDate();
        for (int i = 0; i < recodeList.Count; i++)
        {
            if(i == RecodeNums)
            {
                break;
            }
            if (Lieji * Nums >= recodeList.Count)
            {
                break;
            }
            int zhonglei = int.Parse(recodeList[Lieji * Nums]);
            tempHp.SetBigDateBigS(recodeList[Lieji * Nums + 1]);
            // Every group's hp is added to the total, including zero-hp groups, which are skipped
            // without creating a ball.
            TotalHp.Add(tempHp.bigDate);
            if (tempHp.IsZero())
            {
                Lieji += 1;
                continue;
            }
            float x = float.Parse(recodeList[Lieji * Nums + 2]);
            float y = float.Parse(recodeList[Lieji * Nums + 3]);
            int whichFenLei = int.Parse(recodeList[Lieji * Nums + 4]);

            AddSec.SetBigDateBigS(recodeList[Lieji * Nums + 5]);
            MultiSec.SetBigDateBigS(recodeList[Lieji * Nums + 6]);
            // InitBigBall keeps these six objects, so each ball gets its own.
            Att = new BigDate(); Heal = new BigDate(); AttV = new BigDate(); DefV = new BigDate(); MaxV = new BigDate(); GoldV = new BigDate();
            Att.SetBigDateBigS(recodeList[Lieji * Nums + 7]);
            Heal.SetBigDateBigS(recodeList[Lieji * Nums + 8]);
            AttV.SetBigDateBigS(recodeList[Lieji * Nums + 9]);
            DefV.SetBigDateBigS(recodeList[Lieji * Nums + 10]);
            MaxV.SetBigDateBigS(recodeList[Lieji * Nums + 11]);
            GoldV.SetBigDateBigS(recodeList[Lieji * Nums + 12]);
            ColorType Col = (ColorType)int.Parse(recodeList[Lieji * Nums + 13]);
            Lieji += 1;
            string imgName = "BigBall" + (1).ToString();
            // Every restored ball uses the BigBall1 prefab regardless of split level, and is
            // placed by local position under BigBallParent.
            GameObject TempBigBallObj = SingleClass<ResourseMgr>.Instance.LoadResource(ResourseType.BigBall, imgName, string.Empty);
            TempBigBallObj.transform.parent = BigBallParent;
            TempBigBallObj.transform.localScale = new Vector3(BigBallScale[whichFenLei], BigBallScale[whichFenLei], 1);
            TempBigBallObj.transform.localPosition = new Vector3(x, y, 0);
            if (whichFenLei < 4)
            {
                string TempImgName = "face-" + TheFaceId.ToString() + ".png";
                Transform TempFace = TempBigBallObj.transform.Find("Face");
                Texture2D faceTexture = SingleClass<GameInit>.Instance.FaceDictionary[TempImgName];
                Sprite OriginalSprite = TempFace.GetComponent<SpriteRenderer>().sprite;
                Rect tempRect = new Rect(OriginalSprite.rect.x, OriginalSprite.rect.y, faceTexture.width, faceTexture.height);
                TempFace.GetComponent<SpriteRenderer>().sprite = Sprite.Create(faceTexture, tempRect, new Vector2(0.5f, 0.5f));
            }
            else
            {
                Transform TempFace = TempBigBallObj.transform.Find("Face");
                Color tempColor = TempFace.GetComponent<SpriteRenderer>().color;
                TempFace.GetComponent<SpriteRenderer>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 0f);
                TempFace.gameObject.SetActive(false);
            }
            TempBigBallObj.name = "BigBall" + i.ToString();
            BigBall TempBigBallClass = new BigBall();
            // The body texture is picked from the saved color, with color value c loading
            // boss-(c+1). It is only reassigned and refreshed when the current sprite name
            // differs.
            string TempBossImg = "boss-" + ((int)Col + 1).ToString();
            Texture2D TempTexture2D = Resources.Load(TempBossImg, typeof(Texture2D)) as Texture2D;
            if(TempBigBallObj.GetComponent<SoftSprite>().Sprite.name != TempBossImg)
            {
                TempBigBallObj.GetComponent<SoftSprite>().Sprite = TempTexture2D;
                TempBigBallObj.GetComponent<SoftSprite>().ForceUpdate();
            }
            TempBigBallClass.InitBigBall(tempHp, AddSec, MultiSec, Att, Heal, AttV, DefV, MaxV, GoldV, Col, whichFenLei);
            GameObject QuanHua = SingleClass<ResourseMgr>.Instance.LoadResource(ResourseType.Effects, "bigBallClickParent", string.Empty);
            BigBallMgr TempBigCs = TempBigBallObj.AddComponent<BigBallMgr>();
            TempBigCs.IsDeaded = false;
            // Restored balls use direction -1, never Move, and are not drawn from or added to the
            // pool.
            TempBigCs.Dir = -1;
            TempBigCs.bigBall = TempBigBallClass;
            TempBigCs.fightMgr = this;

            QuanHua.transform.parent = TempBigBallObj.transform;//大球的子肤色，天赋之类的东西的初始化位置

            QuanHua.transform.localPosition = Vector2.zero;
            for (int ii = 0; ii < QuanHua.GetComponentsInChildren<ParticleSystem>().Length; ii++)
            {
                QuanHua.GetComponentsInChildren<ParticleSystem>()[ii].startSize *= TempBigBallObj.transform.localScale.x;
            }
            BigBallList.Add(TempBigBallObj);
        }
        // The level's current hp becomes the sum of the saved hp values. The fixed level hp comes
        // from the current level config. The exp split and slider are then refreshed from these
        // values.
        GkHp.SetBigDate(TotalHp.bigDate);
        BuBianGkHp.SetBigDate((SingleClass<GkJson>.Instance.CurGkHpBig).bigDate);
        FenGeExp();
        ChangeSliderUi();
    }
    /// <summary>
    /// Random.Range with ints excludes the upper bound. Split level 0 therefore picks a child named
    /// 13, 14 or 15 under BigBallParent, and other levels pick 1 to 15.
    /// </summary>
    Vector2 GetBigBallPos(int whichFenlie)
    {
        if (whichFenlie == 0)
        {
            int SuiJi = UnityEngine.Random.Range(13, 16);
            return (Vector2)BigBallParent.Find((SuiJi.ToString())).position;
        }
        else
        {
            int SuiJi = UnityEngine.Random.Range(1, 16);
            return (Vector2)BigBallParent.Find((SuiJi.ToString())).position;
        }
    }
    /// <summary>
    /// Starts the explosion cleanup if one was given, then resets the ball to the split-0 scale.
    /// Soft-sprite balls are reinitialized and their joint children removed. Red balls are parked
    /// inactive in the pool for CreateBigBall, and others are destroyed. Both paths remove the ball
    /// from BigBallList.
    /// </summary>
    public void BigBallDead(GameObject obj, GameObject baozhaObj = null)
    {
        if(baozhaObj)
        {
            StartCoroutine(DestroyBaoZha(baozhaObj));
        }
        obj.transform.localScale = new Vector3(BigBallScale[0], BigBallScale[0]);
        if (obj.GetComponent<BigBallMgr>().ImageType == 0)
        {
            obj.GetComponent<SoftObject>().Go_Initialize();
            // Destroy takes effect at the end of the frame, so childCount stays stable while this
            // loop runs.
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                GameObject TempChildObj = obj.transform.GetChild(i).gameObject;
                if (TempChildObj.name.Contains("Joint"))
                {
                    Destroy(TempChildObj);
                }
            }
            obj.GetComponent<SoftObject>().Joints.Clear();
        }

        if (obj.GetComponent<BigBallMgr>().bigBall.CurColor == ColorType.Red)
        {
            obj.SetActive(false);
            BigBallObjList.Add(obj);
            BigBallList.Remove(obj);
        }
        else
        {
            BigBallList.Remove(obj);
            Destroy(obj);
        }
        // The game-over check runs only when checking is enabled and no revive is in progress.
        if (IsCheckOver)//如果这个状态为真的话
        {
            if (!IsRelifing)
            {
                StartCoroutine(CheckOver());
            }
        }
    }
}
