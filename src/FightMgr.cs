/*
 * Runs the battle screen: Start finds the scene's UI by name, loads the button sprites, restores
 * saved big balls or creates the level's big ball, launches every owned small and super ball,
 * fills the panels and wires the buttons. Update turns each tap into a hit on a big ball or an
 * ad-ball action. Countdowns for the boosts and for the YunTunTu skill run through InvokeRepeating
 * and share their remaining time with the Player singleton. The offline-gold panel counts its
 * number up, then collects once or twice through ad SDK callbacks. Pausing or quitting saves
 * through NoOnLineMgr.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class FightMgr : MonoBehaviour{
    #region 字段
    //场景里的界面 (Start里按名字找)
    Transform TheCanvas;
    /// <summary>
    /// Holds the four walls whose HuaKuai children are hidden in Start and shown one by one by
    /// ShowHuaKuai(dir).
    /// </summary>
    public GameObject PanelWall;
    Transform BigBallParent;
    Transform SmallBallParent;
    GameObject PanelBallScroll;
    GameObject PanelHuaKuaiScroll;
    GameObject PanelQiangHuaScroll;
    public GameObject PanelShopScroll;
    GameObject PanelSetScroll;
    Transform QiangHuaScrollContentTransform;
    GameObject ButtonBall;
    GameObject ButtonHuaKuai;
    GameObject ButtonQiangHua;
    GameObject ButtonShop;
    GameObject ButtonSet;
    GameObject ButtonGold;
    GameObject ImageDiam;
    GameObject TopTextGoldValue;
    GameObject TopTextLvValue;
    GameObject TopSliderJinYan;
    GameObject BottomTextGoldValue;
    GameObject BottomTextDpsValue;
    GameObject BottomTextHpValue;
    GameObject TextGkNum;
    public GameObject NoOnlinePanel;
    GameObject DoubleBackPanel;
    GameObject PanelAdsBall;
    GameObject RelifePanel;
    /// <summary>
    /// Taken from the "NoOnLine" object in Start; it starts the per-second timer and performs the
    /// four saves in SaveOnLeave.
    /// </summary>
    NoOnLineMgr noOnLineMgr;
    //新手指导的提示
    GameObject taphere2;
    public GameObject taphere3;
    public GameObject taphere4;
    GameObject taphere9;
    public GameObject taphere12;
    public GameObject taphere13;
    public GameObject taphere15;
    /// <summary>
    /// teachercn and teacheren are children of ButtonGold rather than scene roots, so Start reaches
    /// them through ButtonGold's transform.
    /// </summary>
    GameObject teachercn;
    GameObject teacheren;

    //UI图片 按名字取
    public Dictionary<string,Sprite> texture2d=new Dictionary<string,Sprite>();
    /// <summary>
    /// Each name is both the Resources path and the dictionary key; a repeated name would make
    /// Dictionary.Add throw in Start.
    /// </summary>
    string[] texture2dNames={"ButtonBall1","ButtonBall2","ButtonHuaKuai1","ButtonHuaKuai2","ButtonQiangHua1","ButtonQiangHua2","ButtonShop1","ButtonShop2","ButtonSet1","ButtonSet2",
        "YesAds","NoAds","YesAdsDouble","DoubleNoAds","YesRmb","NoRmb","YesGems","NoGems","YesGold","BallUnLock",
        "SmallBallUpLock","SmallBallNoGold","SuperBallUpLock","SuperBallNoGold","tapHerecn"};
    //花块按钮用球的图片
    string UpLockName="SmallBallUpLock";
    string NoGoldName="SmallBallNoGold";
    //列表的行 (显示列表时复用)
    Transform childTsm;
    Transform textBallNameTsm;
    Transform textBallLevelValueTsm;
    Transform textBallShangHaiTsm;
    Transform textBallShangHaiValueTsm;
    Transform ButtonUpLevelTsm;
    Transform ButtonUpLevelTextGoldTsm;
    Transform ButtonUpLevelTextUpValueTsm;
    //金币单位的颜色和大小(富文本)
    string ColortypeWhite="<color=#FFFFFF>";
    string ColortypeYellow="<color=#FFD700>";
    string ColorEnd="</color>";
    string Cun="<size=40>";
    string CunEnd="</size>";

    //大球
    public List<GameObject> BigBallList=new List<GameObject>();
    //红色死球的对象池
    List<GameObject> BigBallObjList=new List<GameObject>();
    //爆炸特效池
    public List<GameObject> baoZhangObjList=new List<GameObject>();
    //伤害数字池
    public List<GameObject> TextHpList=new List<GameObject>();
    //本帧的伤害数字和点击特效个数
    public int AtkTxtNums;
    /// <summary>
    /// Both counters go back to zero at the start of every Update, so they count only what happened
    /// since the last frame.
    /// </summary>
    public int HowClickEffectNums;
    //分裂0~5次的大小 (同BigBallMgr)
    float[] BigBallScale=new float[]{1.1f,0.95f,0.83f,0.7f,0.58f,0.45f};
    //大球编号
    int bigBallNum;
    /// <summary>
    /// Copied from Player.FaceId each time GoCreateBigBall builds a level.
    /// </summary>
    int TheFaceId;
    List<string> recodeList=new List<string>();
    bool IsCheckOver=true;
    bool IsRelifing;

    //小球
    public List<GameObject> SmallBallList=new List<GameObject>();
    public List<GameObject> BroTherSmallBallList=new List<GameObject>();
    public List<GameObject> BrotherSmallBallObjList=new List<GameObject>();
    //云吞吞用的兄弟球 (即场上的兄弟球)
    List<GameObject> theBrotherList;

    //关卡血量: GkHp剩余 BuBianGkHp本关总量
    public BigDate GkHp=new BigDate();
    BigDate BuBianGkHp=new BigDate();
    //经验条每0.02的分界
    BigDate[] Exp=new BigDate[51];
    float ChangeExpSliderBecauseMiaoShaPer;
    BigDate shownDps=new BigDate();
    //要存的数据类型 (NoOnLineMgr.SaveLevel)
    public List<int> sqlTypeList=new List<int>();

    //离线金币
    BigDate NoOnLineGold=new BigDate();
    /// <summary>
    /// The exact offline amount that NoOnlineNumAnimation writes back once the count-up ends.
    /// </summary>
    BigDate WillAddNoOnlineGold=new BigDate();
    /// <summary>
    /// Unit suffix and per-tick step that ShowNoOnlineUi reads off the displayed text for the
    /// count-up.
    /// </summary>
    string DanWeiNoOnline=string.Empty;
    float NoOnlineGoldPerTick;
    /// <summary>
    /// Tick counter of the count-up; it reaches 11 and then goes back to 0.
    /// </summary>
    int InNoOnlineNumAnimationTimess;
    /// <summary>
    /// Set by the video-finished callback and consumed by the close callback, so gold is doubled
    /// only for a video that was watched to the end.
    /// </summary>
    bool IsFinishNoOnlineAds;

    //广告球
    GameObject AdsBallObj;
    GameObject InAdsBallObj;
    bool IsCanShowAdsBall;
    bool IsHaveAdsBall;
    bool IsHaveInAdsBall;
    bool IsFinishAdsBall;
    int ShowAdsBallTimes;
    int WillShowAdsBallTime;
    int ShowInAdsBallTimes;
    int WillShowInAdsBallTime;
    int AdsBallTimeRandom;
    int InAdsBallTimeRandom;
    int AdsBallDoTweenOnCompleteType;
    int InAdsBallDoTweenOnCompleteType;

    //强化: 自动点击所有大球
    public int ChiXuTime;
    //自动点击剩余秒数 0为没开
    public float InClickAllBigBallTime;
    /// <summary>
    /// Number of auto-click ticks already run; the remaining time is ChiXuTime minus this count.
    /// </summary>
    int inChangeQiangHuaClickBigBallSelfTimeUiTimes;
    float ClickAllBigBallBeiShu;

    //云吞吞
    GameObject teShuObj;
    /// <summary>
    /// Seconds left before YunTunTu fires; GoYunTunTuTimer resets it to YunTunTuAllTime.
    /// </summary>
    int YunTunTuTime;
    //云吞吞倒计时秒数
    int YunTunTuAllTime=60;

    //新手指导 teachStep: -1结束 0开始 1点大球 2收金币 3点球按钮 4升级1号球
    public int teachStep=-1;
    /// <summary>
    /// The tutorial hint step currently shown by ShowNewTeacher; ClickBottomButton checks it for
    /// the 7 to 8 and 10 to 11 moves.
    /// </summary>
    int NewTeacherStep;
    bool IsWillShowNewTeacher5;
    public bool IsWiillShowImageHand;
    bool IsTeacher;
    int FiveMinTime;
    #endregion

    /// <summary>
    /// Every lookup runs before anything is hidden, because GameObject.Find returns only active
    /// objects; the popups and hints are therefore switched off only after all references are held.
    /// </summary>
    void Start(){
        //找到场景里的界面
        TheCanvas=GameObject.Find("TheCanvas").transform;
        PanelWall=GameObject.Find("PanelWall");
        BigBallParent=GameObject.Find("BigBallParent").transform;
        SmallBallParent=GameObject.Find("SmallBallParent").transform;
        PanelBallScroll=GameObject.Find("PanelBallScroll");
        // The scene object is looked up under the name PanelHuaiKuaiScroll, which differs from the
        // field name.
        PanelHuaKuaiScroll=GameObject.Find("PanelHuaiKuaiScroll");
        PanelQiangHuaScroll=GameObject.Find("PanelQiangHuaScroll");
        PanelShopScroll=GameObject.Find("PanelShopScroll");
        PanelSetScroll=GameObject.Find("PanelSetScroll");
        // The content transform of the strengthen list, whose rows are found by the child names
        // "0" to "3" in the timer and white-point methods.
        QiangHuaScrollContentTransform=PanelQiangHuaScroll.transform.Find("ScrollView").GetComponent<ScrollRect>().content;
        ButtonBall=GameObject.Find("ButtonBall");
        ButtonHuaKuai=GameObject.Find("ButtonHuaKuai");
        ButtonQiangHua=GameObject.Find("ButtonQiangHua");
        ButtonShop=GameObject.Find("ButtonShop");
        ButtonSet=GameObject.Find("ButtonSet");
        ButtonGold=GameObject.Find("ButtonGold");
        ImageDiam=GameObject.Find("ImageDiam");
        TopTextGoldValue=GameObject.Find("TopTextGoldValue");
        TopTextLvValue=GameObject.Find("TopTextLvValue");
        TopSliderJinYan=GameObject.Find("TopSliderJinYan");
        BottomTextGoldValue=GameObject.Find("BottomTextGoldValue");
        BottomTextDpsValue=GameObject.Find("BottomTextDpsValue");
        BottomTextHpValue=GameObject.Find("BottomTextHpValue");
        TextGkNum=GameObject.Find("TextGkNum");
        NoOnlinePanel=GameObject.Find("NoOnlinePanel");
        DoubleBackPanel=GameObject.Find("DoubleBackPanel");
        PanelAdsBall=GameObject.Find("PanelAdsBall");
        RelifePanel=GameObject.Find("RelifePanel");
        noOnLineMgr=GameObject.Find("NoOnLine").GetComponent<NoOnLineMgr>();
        taphere2=GameObject.Find("taphere2");
        taphere3=GameObject.Find("taphere3");
        taphere4=GameObject.Find("taphere4");
        taphere9=GameObject.Find("taphere9");
        taphere12=GameObject.Find("taphere12");
        taphere13=GameObject.Find("taphere13");
        taphere15=GameObject.Find("taphere15");
        // Transform.Find also finds inactive children, so these two can be reached through
        // ButtonGold.
        teachercn=ButtonGold.transform.Find("teachercn").gameObject;
        teacheren=ButtonGold.transform.Find("teacheren").gameObject;
        // Both fields point to the same list object, so anything added to or removed from
        // BroTherSmallBallList is seen by YunTuTun.
        theBrotherList=BroTherSmallBallList;

        //加载UI图片
        for(int j=0;j<texture2dNames.Length;j++){
            // A sprite missing from Resources is still added, with a null value, so a later lookup
            // succeeds but assigns no image.
            texture2d.Add(texture2dNames[j],Resources.Load(texture2dNames[j],typeof(Sprite)) as Sprite);
        }

        //弹窗、提示和花块开始时都隐藏
        GameObject[] hidObjs={NoOnlinePanel,DoubleBackPanel,PanelAdsBall,RelifePanel,taphere2,taphere3,taphere4,taphere9,taphere12,taphere13,taphere15,teachercn,teacheren,
            TheCanvas.Find("ImageHand").gameObject,
            PanelWall.transform.Find("WallDwon").Find("HuaKuaiDwon").gameObject,PanelWall.transform.Find("WallRight").Find("HuaKuaiRight").gameObject,
            PanelWall.transform.Find("WallUp").Find("HuaKuaiUp").gameObject,PanelWall.transform.Find("WallLeft").Find("HuaKuaiLeft").gameObject};
        // Hides the popups, the tutorial hints, the hand image and all four wall flower blocks;
        // ShowHuaKuai later shows the owned blocks again.
        for(int j=0;j<hidObjs.Length;j++){
            hidObjs[j].SetActive(false);
        }

        //第一次进游戏开始新手指导
        if(SingleClass<Player>.Instance.IsFirst==0){
            teachStep=0;
        }
        //读档后的强化倍数和DPS
        SingleClass<Player>.Instance.ChangeZYQTime(0);
        SingleClass<Player>.Instance.UpdateDps();

        //有存档的大球就恢复，没有就生成本关的大球
        if(SingleClass<Player>.Instance.RecodeNums>0){
            CreateRecodeBigBall(SingleClass<Player>.Instance.RecodeNums);
        }else{
            GoCreateBigBall(SingleClass<Player>.Instance.Level);
        }
        //已有的小球和超级球飞出来
        for(int j=1;j<SingleClass<GameInit>.Instance.SmallNums;j++){
            if(j<12){
                CheckCreateSmallBall(j,0);
            }else{
                CheckCreateSmallBall(j,1);
            }
        }
        // The overload without arguments shows every owned block and starts the YunTunTu countdown
        // when block 0 is owned.
        ShowHuaKuai();
        //列表都关上 (在显示花块之后，下花块的新手指导的手才会出现)
        ChangeScrollState(5);

        //界面数值
        ChangeTopGoldUi();
        ChangeBottomDpsValueUi();
        ChangeLevelUi();
        ChangeBottomTextHpValueUi();
        ChangeNoCollectUi();
        ChangeNoCollectButtonState();
        ChangeSetMusicButton(SingleClass<Player>.Instance.IsHvaeMusic);
        SingleClass<MusicMgr>.Instance.ChangeMainMusic(0);
        ShowShopScroll();

        //按钮
        ButtonBall.GetComponent<Button>().onClick.AddListener(()=>ClickBottomButton(ButtonBall,EButtonType.EButtonBall));
        ButtonHuaKuai.GetComponent<Button>().onClick.AddListener(()=>ClickBottomButton(ButtonHuaKuai,EButtonType.EButtonHuaKuai));
        ButtonQiangHua.GetComponent<Button>().onClick.AddListener(()=>ClickBottomButton(ButtonQiangHua,EButtonType.EButtonQiangHua));
        ButtonShop.GetComponent<Button>().onClick.AddListener(()=>ClickBottomButton(ButtonShop,EButtonType.EButtonShop));
        ButtonSet.GetComponent<Button>().onClick.AddListener(()=>ClickBottomButton(ButtonSet,EButtonType.EButtonSet));
        ButtonGold.GetComponent<Button>().onClick.AddListener(CollectNoCollectGold);
        // ButtonYes collects the offline gold at x1; ButtonYesDouble first needs a finished video.
        NoOnlinePanel.transform.Find("ButtonYes").GetComponent<Button>().onClick.AddListener(()=>CollectNoOnlineGold(1));
        NoOnlinePanel.transform.Find("ButtonYesDouble").GetComponent<Button>().onClick.AddListener(ClickNoOnlineDouble);
        RelifePanel.transform.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(()=>RelifePanel.SetActive(false));
        // Runs after teachStep has been set above, so a first session starts with all bottom
        // buttons disabled.
        ChangeButtonState();

        //每秒计时(存档、离线金币)
        noOnLineMgr.GoQiTime();

        //到了关卡的广告球就开始计时 (同CheckOver)
        int inAdsBallLevel=14;
        int adsBallLevel=15;
        if(SingleClass<Player>.Instance.RelifeTimes!=-1){
            inAdsBallLevel=SingleClass<GameInit>.Instance.SuperBallUnlockLevel[SingleClass<Player>.Instance.RelifeTimes]*2/3;
            adsBallLevel=inAdsBallLevel;
        }
        if(SingleClass<Player>.Instance.Level>=inAdsBallLevel){
            GoShowInAdsBallJSQ();
            // The interstitial-ball timer starts here and IsCanShowAdsBall turns true 3 seconds
            // later; the video-ball timer below has its own level check.
            GoThreeSecondJSQ();
        }
        if(SingleClass<Player>.Instance.Level>=adsBallLevel){
            GoShowAdsBallJSQ();
        }
    }

    void Update(){
        //伤害数字和点击特效每帧重新计数
        AtkTxtNums=0;
        HowClickEffectNums=0;

        //点击: 点到大球就打，点到广告球就看广告
        if(Input.GetMouseButtonDown(0)){
            // ScreenToWorldPoint returns a Vector3, and assigning it to a Vector2 drops z, which
            // is all OverlapPoint needs.
            Vector2 clickPos=Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Only colliders on the "Game" layer can be hit; OverlapPoint returns at most one
            // collider even where several overlap.
            Collider2D clickCollider=Physics2D.OverlapPoint(clickPos,1<<LayerMask.NameToLayer("Game"));
            if(clickCollider!=null){
                GameObject clickObj=clickCollider.gameObject;
                // The ad balls are matched by reference before the BigBallMgr check, so a tap on
                // an ad ball is never treated as a hit.
                if(clickObj==AdsBallObj){
                    ClickAdsBall();
                }else if(clickObj==InAdsBallObj){
                    ClickInAdsBall();
                }else if(clickObj.GetComponent<BigBallMgr>()!=null){
                    ClickBigBall(clickObj,clickPos);
                }
            }
        }
    }

    /// <summary>
    /// 离开游戏时存档，下次进来恢复大球
    /// </summary>
    void OnApplicationPause(bool pause){
        // Unity passes true when the app goes to the background; resuming passes false and saves
        // nothing.
        if(pause){
            SaveOnLeave();
        }
    }

    void OnApplicationQuit(){
        SaveOnLeave();
    }

    /// <summary>
    /// Writes the saved big balls, the timer, the level data and the uncollected gold through
    /// NoOnLineMgr, in that order, on both pause and quit.
    /// </summary>
    void SaveOnLeave(){
        noOnLineMgr.SaveRecode();
        noOnLineMgr.SaveTimer();
        noOnLineMgr.SaveLevel();
        noOnLineMgr.SaveNoclloctGold();
    }

    /// <summary>
    /// 云吞吞技能
    /// </summary>
    IEnumerator YunTuTun(){
        // Started by GoYunTunTu one second after the balls were drawn in; during a relife the
        // whole release is skipped and the countdown is not restarted.
        if(!IsRelifing){        
            
            teShuObj.GetComponent<Animator>().Play("TeShuAnimation2");

            Vector2 pos=Vector2.zero;
            //自己以及兄弟全部云吞吞
            for(int i=0;i<SmallBallList.Count;i++){
                if(BigBallList.Count==0){
                    pos=GetBigBallPos(1);
                }else{
                    var rd=Random.Range(0,BigBallList.Count);
                    if(BigBallList[rd]==null){
                        pos=GetBigBallPos(1);
                    }else{
                        pos=BigBallList[rd].transform.position;
                    }
                }
                // Mode 1 with a target position sends the ball out toward that point, while
                // GoYunTunTu uses mode 0 with teShuObj to draw balls in.
                SmallBallList[i].GetComponent<SmallBallMgr>().GoToTeShu(null,1,pos);
                SmallBallList[i].GetComponent<SmallBallMgr>().IsYunTunTuBuff=true;
                yield return new WaitForSeconds(0.1f);
            }

            Vector2 brotherPos=Vector2.zero;
            //状态球兄弟全部云吞吞
            for(int i=0;i<theBrotherList.Count;i++){
                if(BigBallList.Count==0){
                    brotherPos=GetBigBallPos(1);
                }else{
                    var rd=Random.Range(0,BigBallList.Count);
                    if(BigBallList[rd]==null){
                        brotherPos=GetBigBallPos(1);
                    }else{
                        brotherPos=BigBallList[rd].transform.position;
                    }
                }
                // Brother entries that are null or lack SmallBallMgr are skipped, but the 0.1 s
                // wait still runs for them.
                if(theBrotherList[i]!=null && theBrotherList[i].GetComponent<SmallBallMgr>()!=null){
                    theBrotherList[i].GetComponent<SmallBallMgr>().GoToTeShu(null,1,brotherPos);
                    theBrotherList[i].GetComponent<SmallBallMgr>().IsYunTunTuBuff=true;
                }
                yield return new WaitForSeconds(0.1f);
            }

            if(teShuObj!=null){
                teShuObj.GetComponent<Animator>().Play("TeShuAnimation4");
            }
            // After the closing animation has played, the object is hidden and its collider and
            // scale reset so the next GoYunTunTu can reuse it.
            yield return new WaitForSeconds(.6f);
            teShuObj.SetActive(false);
            teShuObj.GetComponent<CircleCollider2D>().enabled=true;
            teShuObj.transform.localScale=new Vector2(1,1);

            // The countdown restarts under the same rule ShowHuaKuai(0) uses: always with no
            // relife, otherwise only above two thirds of that super ball's unlock level.
            if(SingleClass<Player>.Instance.RelifeTimes==-1){
                GoYunTunTuTimer();
            }else{
                if(SingleClass<Player>.Instance.Level>(SingleClass<GameInit>.Instance.SuperBallUnlockLevel[SingleClass<Player>.Instance.RelifeTimes]*2)/3){
                    GoYunTunTuTimer();
                }
            }

        }
    }

    /// <summary>
    /// 让ui中的云吞吞倒計時
    /// </summary>
    void ChangeYunTunTuTimeUi(){
        // The YunTunTu timer sits in the first row of the flower-block list.
        var ScrollContentTm=PanelHuaKuaiScroll.transform.Find("ScrollView").GetComponent<ScrollRect>().content;
        var firstChildTm=ScrollContentTm.GetChild(0);
        var JNImageTm=firstChildTm.Find("ImageTeShu");
        var JNImageTimerTm=JNImageTm.Find("TextTeShuTimer");

        // Formats as m:ss: 60 seconds shows "1:00" and 9 shows "0:09".
        int minute=YunTunTuTime/60;
        int second=YunTunTuTime%60;
        string secondStr=second.ToString();
        if(secondStr.Length==1){
            secondStr="0"+secondStr;
        }
        JNImageTimerTm.GetComponent<Text>().text=minute.ToString()+":"+secondStr;
    }

    /// <summary>
    /// 如果無盡之書界面可見，就檢查其金幣按鈕的圖片
    /// </summary>
    void CheckVideoIsOk(){
        // Only switches the double button to the ad-ready image; it never switches it back.
        if(NoOnlinePanel.activeSelf){
            //如果有广告，按钮图片改变
            int ifSucFetch=IxlaTorGame.Tools.IAP.IxlatorIAPSDK.ifSucFetchIncentivizedVideoWithPlacement("VideoAdsName");

            if(ifSucFetch==1){
                NoOnlinePanel.transform.Find("ButtonYesDouble").GetComponent<Image>().sprite=texture2d["YesAdsDouble"];
            }
        }
    }

    /// <summary>
    /// 显示无尽之书界面
    /// </summary>
    public void ShowNoOnlineUi(BigDate noOnlineGold){
        // WillAddNoOnlineGold is what the count-up finally shows and NoOnLineGold is what
        // CollectNoOnlineGold pays; both start from the same amount.
        WillAddNoOnlineGold.SetBigDate(noOnlineGold.bigDate);

        string spriteName=string.Empty;

        NoOnLineGold.SetBigDate(noOnlineGold.bigDate);
        NoOnlinePanel.transform.Find("TextGold").GetComponent<Text>().text=GoldToShowText(noOnlineGold);
        DoubleBackPanel.transform.Find("TextGold").GetComponent<Text>().text=GoldToShowText(noOnlineGold);

        //如果是英文
        if(SingleClass<GameInit>.Instance.CurLange==LanguageType.En){
            NoOnlinePanel.transform.Find("ImageTitleCn").gameObject.SetActive(false);
            NoOnlinePanel.transform.Find("ImageTitle").gameObject.SetActive(true);
            DoubleBackPanel.transform.Find("ImageTitleCn").gameObject.SetActive(false);
            DoubleBackPanel.transform.Find("ImageTitle").gameObject.SetActive(true);

            NoOnlinePanel.transform.Find("ButtonYes").Find("Text").GetComponent<Text>().text="Collect";
            NoOnlinePanel.transform.Find("ButtonYesDouble").Find("Text").GetComponent<Text>().text="Double it!";
        }

        int ifSucFetch=IxlaTorGame.Tools.IAP.IxlatorIAPSDK.ifSucFetchIncentivizedVideoWithPlacement("VideoAdsName");

        // With no network the fetch result is forced to 0, so the no-ad image is shown.
        if(Application.internetReachability==NetworkReachability.NotReachable){
            ifSucFetch=0;
        }

        if(ifSucFetch==1){
            spriteName="YesAdsDouble";
        }else if(ifSucFetch==0){
            spriteName="DoubleNoAds";
        }
        NoOnlinePanel.transform.Find("ButtonYesDouble").GetComponent<Image>().sprite=texture2d[spriteName];

        // Both buttons stay hidden until GoNoOnlineNumAnimation shows them 2 seconds after the
        // count-up starts.
        NoOnlinePanel.transform.Find("ButtonYes").gameObject.SetActive(false);
        NoOnlinePanel.transform.Find("ButtonYesDouble").gameObject.SetActive(false); 
        NoOnlinePanel.SetActive(true);

        //开启协同
        string goldText=NoOnlinePanel.transform.Find("TextGold").GetComponent<Text>().text;
        if(goldText.Contains(".")){
            DanWeiNoOnline=goldText.Substring(goldText.Length-1,1);
            NoOnlineGoldPerTick=float.Parse(goldText.Substring(0,goldText.Length-1),System.Globalization.CultureInfo.InvariantCulture)*0.1f;
        }else{
            if(goldText.Length<4){
                DanWeiNoOnline=string.Empty;
                NoOnlineGoldPerTick=float.Parse(goldText)*0.1f;                
            }else{
                DanWeiNoOnline=goldText.Substring(4);
                NoOnlineGoldPerTick=float.Parse(goldText.Substring(0,3))*0.1f;
            }
        }
        
        StartCoroutine(GoNoOnlineNumAnimation());
    }

    IEnumerator GoNoOnlineNumAnimation(){
        // Waits one frame end before starting the ticks.
        yield return new WaitForEndOfFrame();
        //每0.1s调用一次数字动画
        InvokeRepeating("NoOnlineNumAnimation", 0f, 0.1f);
        yield return new WaitForSeconds(2);

        NoOnlinePanel.transform.Find("ButtonYes").gameObject.SetActive(true);
        NoOnlinePanel.transform.Find("ButtonYesDouble").gameObject.SetActive(true);
    }

    /// <summary>
    /// 无尽之书数字动画方法
    /// </summary>
    void NoOnlineNumAnimation(){
        // Ticks 1 to 10 show tick times step plus any unit, so a step of 1.25 shows 1.25, 2.5 up
        // to 12.5; tick 11 resets the counter, stops the repeat and puts back the exact formatted
        // amount.
        InNoOnlineNumAnimationTimess++;



        if(InNoOnlineNumAnimationTimess==11){
            //当动画结束后，文本设为原始值
            InNoOnlineNumAnimationTimess=0;
            CancelInvoke("NoOnlineNumAnimation");
            NoOnlinePanel.transform.Find("TextGold").GetComponent<Text>().text=GoldToShowText(WillAddNoOnlineGold);
        }else{
            if(DanWeiNoOnline==string.Empty){
                 NoOnlinePanel.transform.Find("TextGold").GetComponent<Text>().text=(InNoOnlineNumAnimationTimess*NoOnlineGoldPerTick).ToString();
            }else{
                 NoOnlinePanel.transform.Find("TextGold").GetComponent<Text>().text=(InNoOnlineNumAnimationTimess*NoOnlineGoldPerTick).ToString()+DanWeiNoOnline;
            }
        }
    }
    
    
    
    
    /// <summary>
    /// 显示花块
    /// </summary>
    /// <param name="dir">0~云吞吞 1~下 2~右 3~上 4~左</param>
    public void ShowHuaKuai(int dir){
        // dir matches the index in HuaKuaiLevel used by the parameterless overload; case 0 shows
        // nothing on the walls and only starts the YunTunTu countdown, under the same relife rule
        // as YunTuTun.
        switch (dir){
            case 0:
                if(SingleClass<Player>.Instance.HuaKuaiLevel[0]>0){
                    if(SingleClass<Player>.Instance.RelifeTimes==-1){
                        GoYunTunTuTimer();
                    }else{
                        if(SingleClass<Player>.Instance.Level>(SingleClass<GameInit>.Instance.SuperBallUnlockLevel[SingleClass<Player>.Instance.RelifeTimes]*2)/3){
                            GoYunTunTuTimer();
                        }
                    }
                }
                break;
            case 1:
                PanelWall.transform.Find("WallDwon").Find("HuaKuaiDwon").gameObject.SetActive(true);
                //显示教学向下的箭头
                ShowNewTeacher(9,0);
                break;
            case 2:
                PanelWall.transform.Find("WallRight").Find("HuaKuaiRight").gameObject.SetActive(true);          
                break;
            case 3:
                PanelWall.transform.Find("WallUp").Find("HuaKuaiUp").gameObject.SetActive(true);
                break;
            case 4:
                PanelWall.transform.Find("WallLeft").Find("HuaKuaiLeft").gameObject.SetActive(true);
                break;
            default:
                break;         
        }
    }
    
    /// <summary>
    /// 显示球缩放界面
    /// </summary>
    void ShowBallScroll(){
        // Fills every row of the ball list: name, level, current attack, button image, price and
        // attack gain, and lights the red point when any ball can be unlocked.
        bool IsHaveCanUpLevelTsm=false;

        var ScrollContentTm=PanelBallScroll.transform.Find("ScrollView").GetComponent<ScrollRect>().content;
        int falseNum=0;
        for(int i=0;i<ScrollContentTm.childCount;i++){
            childTsm=ScrollContentTm.GetChild(i);
            // Row 12 is a header with only a label; falseNum counts it so later rows read names at
            // i-1, and those rows also use thisj=i-1, so row 13 shows the super ball stored at
            // SuperBallLevel[0].
            if(i==12){
                if(SingleClass<GameInit>.Instance.CurLange==LanguageType.En){
                    childTsm.Find("Text").GetComponent<Text>().text="Super Ball";
                }
                falseNum++;
                continue;
            }

            textBallNameTsm=childTsm.Find("TextBallName");
            textBallLevelValueTsm=childTsm.Find("TextBallLevelValue");
            textBallShangHaiTsm=childTsm.Find("TextBallShangHai");
            textBallShangHaiValueTsm=childTsm.Find("TextBallShangHaiValue");
            ButtonUpLevelTsm=childTsm.Find("ButtonUpLevel");
            ButtonUpLevelTextGoldTsm=ButtonUpLevelTsm.Find("TextGold");
            ButtonUpLevelTextUpValueTsm=ButtonUpLevelTsm.Find("TextUpValue");
            if(SingleClass<GameInit>.Instance.CurLange==LanguageType.En){
                textBallShangHaiTsm.GetComponent<Text>().text=SingleClass<GameInit>.Instance.EnS[0];
            }
                        

            textBallNameTsm.GetComponent<Text>().text=SingleClass<SmallBallJson>.Instance.smallBallJsonBig[i-falseNum].Name;

            //根据是大球还是状态球显示数据
            int thisLevel=-1;
            string spriteUpLockName=string.Empty;
            string spriteNoGoldName=string.Empty;
            int thisj=i;
            if(i<12){
                thisLevel=SingleClass<Player>.Instance.SmallBallLevel[i];
                spriteUpLockName="SmallBallUpLock";
                spriteNoGoldName="SmallBallNoGold";
            }else if(i>12){
                thisj=i-1;
                thisLevel=SingleClass<Player>.Instance.SuperBallLevel[thisj-12];
                spriteUpLockName="SuperBallUpLock";
                spriteNoGoldName="SuperBallNoGold";
            }
            
            BigDate thissbAtk=new BigDate();
            // At level 0 thissbAtk stays a newly constructed BigDate and is not read from the
            // attack table.
            if(thisLevel!=0){                
                thissbAtk.SetBigDate(SingleClass<SmallBallJson>.Instance.curSmallBallBigsAtk[thisj].bigDate);
            }

            textBallLevelValueTsm.GetComponent<Text>().text=thisLevel.ToString();
            textBallShangHaiValueTsm.GetComponent<Text>().text=GoldToShowText(thissbAtk);

            //最高999级时其升级距离设置为999
            if(thisLevel==999){
                ButtonUpLevelTsm.GetComponent<Image>().sprite=texture2d[spriteUpLockName];
                ButtonUpLevelTextGoldTsm.GetComponent<Text>().text="Max.999";
                ButtonUpLevelTextUpValueTsm.GetComponent<Text>().text="--";
                continue;
            }

            int playerLevel=SingleClass<Player>.Instance.Level;
            // A ball not yet owned whose unlock level is above the player's level shows the locked
            // image and "Lv." with the level needed.
            if(thisLevel==0 && playerLevel<SingleClass<SmallBallJson>.Instance.smallBallJsonBig[thisj].UpLockLevel){
                ButtonUpLevelTsm.GetComponent<Image>().sprite=texture2d[spriteUpLockName];
                ButtonUpLevelTextGoldTsm.GetComponent<Text>().text="Lv."+SingleClass<SmallBallJson>.Instance.smallBallJsonBig[thisj].UpLockLevel;
            }else{
                BigDate thisPlayerGold=new BigDate();
                thisPlayerGold.SetBigDate(SingleClass<Player>.Instance.Gold.bigDate);
                BigDate thissbNeedGold=new BigDate();
                // The unlock price applies at level 0; owned balls use the current upgrade price
                // from curSmallBallBigsNeedGold.
                thissbNeedGold.SetBigDate(SingleClass<SmallBallJson>.Instance.smallBallJsonBig[thisj].UpLockGold.bigDate);
                if(thisLevel>0){
                    thissbNeedGold.SetBigDate(SingleClass<SmallBallJson>.Instance.curSmallBallBigsNeedGold[thisj].bigDate);
                }
                ButtonUpLevelTextGoldTsm.GetComponent<Text>().text=GoldToShowText(thissbNeedGold);


                // A ChaZhi result of -1 is treated as gold below the price; any other result
                // counts as affordable.
                var ifCan=thisPlayerGold.ChaZhi(thissbNeedGold.bigDate);

                if(ifCan==-1){
                    if(thisLevel==0){
                        ButtonUpLevelTsm.GetComponent<Image>().sprite=texture2d[spriteUpLockName];
                    }else{
                        ButtonUpLevelTsm.GetComponent<Image>().sprite=texture2d[spriteNoGoldName];
                    }
                    ButtonUpLevelTextUpValueTsm.GetComponent<Text>().color=Color.white;                    
                }else{     
                    if(thisLevel==0){
                        // Being able to unlock row 2 triggers the tutorial hint for step 4.
                        if(i==2){
                            ShowNewTeacher(4,0);
                        }
                        // Only rows that can be unlocked light the red point; affordable upgrades
                        // of owned balls do not.
                        IsHaveCanUpLevelTsm=true;
                        ButtonUpLevelTsm.GetComponent<Image>().sprite=texture2d["BallUnLock"];
                    }else{
                        ButtonUpLevelTsm.GetComponent<Image>().sprite=texture2d["YesGold"];
                    }
                    ButtonUpLevelTextGoldTsm.GetComponent<Text>().color=Color.white;
                    ButtonUpLevelTextUpValueTsm.GetComponent<Text>().color=Color.black;    
                }
            }


            BigDate thissbAddAtk=new BigDate();
            // A row without an Atk entry shows no gain; the other rows are still filled.
            if(SingleClass<SmallBallJson>.Instance.smallBallJsonBig[thisj].Atk==null){
                  continue;
            }
            thissbAddAtk.SetBigDate(SingleClass<SmallBallJson>.Instance.GetNextSmallBallAtkBigData(thisj).bigDate);
            thissbAddAtk.Jian(thissbAtk.bigDate);
            ButtonUpLevelTextUpValueTsm.GetComponent<Text>().text="+"+GoldToShowText(thissbAddAtk);
            
      }

      // The red point is set for every refresh, on or off.
      GameObject redPoint=ButtonBall.transform.Find("ReadPoint").gameObject;
      if(IsHaveCanUpLevelTsm){
          redPoint.SetActive(true);
      }else{
          redPoint.SetActive(false);
      }

      //等级刚刚达标时，把珠子菜单滚动到超级球出来
      if(SingleClass<Player>.Instance.Level>39 && SingleClass<Player>.Instance.RelifeTimes==-1 && SingleClass<Player>.Instance.SuperBallLevel[(int)EWhichBall.EWhichBallPhyAtk]==0){
          // Fires when level is above 39, there has been no relife and the PhyAtk super ball is
          // still at level 0.
          ScrollContentTm.GetComponent<RectTransform>().localPosition=new Vector2(0,2700);
      }
    }

    /// <summary>
    /// 动态计算现在球的射程距离框的位置
    /// </summary>
    /// <param name="huakLevel">当前球的花块等级</param>
    /// <param name="which">球的编号</param>
    void ChangetextBallShangHaiTsmAndtextBallShangHaiValueTsmPos(int huakLevel,int which){
        //计算当前花块等级的位数
        if(huakLevel<10){
            huakLevel=0;
        }else if(huakLevel<100){
            huakLevel=1;
        }else if(huakLevel<1000){
            huakLevel=2;
        }

        // Base x positions per language; row 0 and row 2 share the same pair, and the other rows
        // differ only in the value label's x.
        int chinaLength=10;int enLength=10;
        float textBallShangHai_x2_en=334f;//英文根本攻击力
        float textBallShangHaiValue_x2_en=444f;//英文根本攻击力的值
        float textBallShangHai_x3_en=593;
        float textBallShangHai_x4_en=504f;
        float textBallShangHaiValue_x4_en=579f;
        float textBallShangHai_x2=334f;//根本攻击力
        float textBallShangHaiValue_x2=470f;//根本攻击力的值
        float textBallShangHai_x3=525f;
        float textBallShangHai_x4=465f;
        float textBallShangHaiValue_x4=520f;

        float outX=0;float outValueX=0;
        int longChange=0;
        // A language other than English or Chinese, or a row outside 0 to 4, leaves both x values
        // at 0.
        if(SingleClass<GameInit>.Instance.CurLange==LanguageType.En){
            longChange=enLength;
            switch(which){
                case 0:
                    outX=textBallShangHai_x2_en;
                    outValueX=textBallShangHaiValue_x2_en;
                    break;
                case 1:
                    outX=textBallShangHai_x2_en;
                    outValueX=textBallShangHai_x3_en;
                    break;
                case 2:
                    outX=textBallShangHai_x2_en;
                    outValueX=textBallShangHaiValue_x2_en;
                    break;
                case 3:
                    outX=textBallShangHai_x2_en;
                    outValueX=textBallShangHai_x4_en;
                    break;
                case 4:
                    outX=textBallShangHai_x2_en;
                    outValueX=textBallShangHaiValue_x4_en;
                    break;
                default:
                    break;
            }
        }else if(SingleClass<GameInit>.Instance.CurLange==LanguageType.Cn){
            longChange=chinaLength;
            switch(which){
                case 0:
                    outX=textBallShangHai_x2;
                    outValueX=textBallShangHaiValue_x2;
                    break;
                case 1:
                    outX=textBallShangHai_x2;
                    outValueX=textBallShangHai_x3;
                    break;
                case 2:
                    outX=textBallShangHai_x2;
                    outValueX=textBallShangHaiValue_x2;
                    break;
                case 3:
                    outX=textBallShangHai_x2;
                    outValueX=textBallShangHai_x4;
                    break;
                case 4:
                    outX=textBallShangHai_x2;
                    outValueX=textBallShangHaiValue_x4;
                    break;
                default:
                    break;
            }
        }


        // The value label takes its y from the name label, so both stay on one line.
        textBallShangHaiTsm.GetComponent<RectTransform>().anchoredPosition=new Vector2(outX+huakLevel*longChange,textBallShangHaiTsm.GetComponent<RectTransform>().anchoredPosition.y);
        textBallShangHaiValueTsm.GetComponent<RectTransform>().anchoredPosition=new Vector2(outValueX+huakLevel*longChange,textBallShangHaiTsm.GetComponent<RectTransform>().anchoredPosition.y);
    }
    
    /// <summary>
    /// 显示花块升级界面
    /// </summary>
    void ShowHuaKuaiScroll(){   
        // Fills each flower-block row from HuaKuaiLevel[i] and huaKuaiJsonBig[i], so list rows and
        // block indices must match.
        bool IsHaveCanUpLevelTsm=false;

        var ScrollContentTm=PanelHuaKuaiScroll.transform.Find("ScrollView").GetComponent<ScrollRect>().content;
        for(int i=0;i<ScrollContentTm.childCount;i++){
            childTsm=ScrollContentTm.GetChild(i);

            textBallNameTsm=childTsm.Find("TextBallName");
            textBallLevelValueTsm=childTsm.Find("TextBallLevelValue");
            textBallShangHaiTsm=childTsm.Find("TextBallShangHai");
            textBallShangHaiValueTsm=childTsm.Find("TextBallShangHaiValue");
            ButtonUpLevelTsm=childTsm.Find("ButtonUpLevel");
            ButtonUpLevelTextGoldTsm=ButtonUpLevelTsm.Find("TextGold");
            ButtonUpLevelTextUpValueTsm=ButtonUpLevelTsm.Find("TextUpValue");
            textBallNameTsm.GetComponent<Text>().text=SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[i].Name;

            int thisLevel=SingleClass<Player>.Instance.HuaKuaiLevel[i];
            // Positions the labels from the level before the 999 check, so max rows are moved too.
            ChangetextBallShangHaiTsmAndtextBallShangHaiValueTsmPos(thisLevel,i);
            //最高999级时其升级距离设置为999
            if(thisLevel==999){
                ButtonUpLevelTsm.GetComponent<Image>().sprite=texture2d[UpLockName];
                ButtonUpLevelTextGoldTsm.GetComponent<Text>().text="Max.999";
                continue;
            }
            textBallLevelValueTsm.GetComponent<Text>().text=thisLevel.ToString();


            var huakuaiType=SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[i].BuffType;
            string chinsSomeStr=string.Empty;



            // The label follows the block's BuffType; in English it comes from EnS[0] to EnS[3];
            // any other type leaves it empty.
            switch (huakuaiType){
                case 0:
                    chinsSomeStr="伤害:";
                    if(SingleClass<GameInit>.Instance.CurLange==LanguageType.En){
                        chinsSomeStr=SingleClass<GameInit>.Instance.EnS[0];
                    }
                    break;
                case 1:
                    chinsSomeStr="收入:";
                    if(SingleClass<GameInit>.Instance.CurLange==LanguageType.En){
                        chinsSomeStr=SingleClass<GameInit>.Instance.EnS[1];
                    }
                    break;
                case 2:
                    chinsSomeStr="范围伤害:";
                    if(SingleClass<GameInit>.Instance.CurLange==LanguageType.En){
                        chinsSomeStr=SingleClass<GameInit>.Instance.EnS[2];
                    }
                    break;
                case 3:
                    chinsSomeStr="分身伤害:";
                    if(SingleClass<GameInit>.Instance.CurLange==LanguageType.En){
                        chinsSomeStr=SingleClass<GameInit>.Instance.EnS[3];
                    }
                    break;
                default:
                    break;         
            }
            textBallShangHaiTsm.GetComponent<Text>().text=chinsSomeStr;

            //当前花块等级的buff量
            float curBuff=0;
            // Level 0 shows a buff of 0 without reading the table.
            if(thisLevel==0){
                curBuff=0;
            }else{              
                curBuff=SingleClass<HuaKuaiJson>.Instance.GetBuffValue(i,thisLevel);
            }
            string compareSom=string.Empty;
            switch (huakuaiType){
                case 0:
                    compareSom="x";
                    break;
                case 1:
                    compareSom="x";
                    break;
                case 2:
                    compareSom="x";
                    break;
                case 3:
                    compareSom="x";
                    break;
                default:
                    break;         
            }


            // Cuts the decimals to two without rounding: 1.2345 shows "x1.23".
            string curBuffStr=curBuff.ToString();
            string[] bffArr=curBuffStr.Split(new char[]{'.'});
            if(bffArr.Length>1 && bffArr[1].Length>2){
                curBuffStr=bffArr[0]+"."+bffArr[1].Substring(0,2);
            }
            textBallShangHaiValueTsm.GetComponent<Text>().text=compareSom+curBuffStr;

            int playerLevel=SingleClass<Player>.Instance.Level;
            int huaKuaiNeedLevel=SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[i].UpLockLevel;
            // Same lock rule as the ball list: unowned and below the unlock level shows "Lv." and
            // the level needed.
            if(thisLevel==0 && playerLevel<huaKuaiNeedLevel){
                ButtonUpLevelTsm.GetComponent<Image>().sprite=texture2d[UpLockName];
                ButtonUpLevelTextGoldTsm.GetComponent<Text>().text="Lv."+SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[i].UpLockLevel;
            }else{
                BigDate thisPlayerGold=new BigDate();
                thisPlayerGold.SetBigDate(SingleClass<Player>.Instance.Gold.bigDate);
                BigDate thisNeedGold=new BigDate();
                thisNeedGold.SetBigDate(SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[i].UpLockGold.bigDate);
                if(thisLevel>0){
                    thisNeedGold.SetBigDate(SingleClass<HuaKuaiJson>.Instance.curHuakuaiNeedGolds[i].bigDate);
                }
                ButtonUpLevelTextGoldTsm.GetComponent<Text>().text=GoldToShowText(thisNeedGold);


                var ifCan=thisPlayerGold.ChaZhi(thisNeedGold.bigDate);

                if(ifCan==-1){
                    if(thisLevel==0){
                        ButtonUpLevelTsm.GetComponent<Image>().sprite=texture2d[UpLockName];
                    }else{
                        ButtonUpLevelTsm.GetComponent<Image>().sprite=texture2d[NoGoldName];
                    }
                    ButtonUpLevelTextUpValueTsm.GetComponent<Text>().color=Color.white;
                }else{                    
                    if(thisLevel==0){
                        // Only unlockable blocks light the red point.
                        IsHaveCanUpLevelTsm=true;
                        ButtonUpLevelTsm.GetComponent<Image>().sprite=texture2d["BallUnLock"];
                    }else{
                        ButtonUpLevelTsm.GetComponent<Image>().sprite=texture2d["YesGold"];
                    }
                    ButtonUpLevelTextGoldTsm.GetComponent<Text>().color=Color.white;
                    ButtonUpLevelTextUpValueTsm.GetComponent<Text>().color=Color.black;    
                }
            }



            //下一级花块的buff量
            float nextBuff=SingleClass<HuaKuaiJson>.Instance.GetBuffValue(i,thisLevel+1);
            string nextBuffStr=nextBuff.ToString();
            string[] nextBffArr=nextBuffStr.Split(new char[]{'.'});
            if(nextBffArr.Length>1 && nextBffArr[1].Length>2){
                nextBuffStr=nextBffArr[0]+"."+nextBffArr[1].Substring(0,2);
            }

            //buff加成量显示
            ButtonUpLevelTextUpValueTsm.GetComponent<Text>().text=compareSom+nextBuffStr;
            

            
        }
        // The red point is switched only when its state changes.
        GameObject redPoint=ButtonHuaKuai.transform.Find("ReadPoint").gameObject;
        if(IsHaveCanUpLevelTsm){
            if(!redPoint.activeSelf){
                redPoint.SetActive(true);
            }
        }else{
            if(redPoint.activeSelf){
                redPoint.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 改变钻石显示Ui
    /// </summary>
    public void ChangeDiamUi(){
        ImageDiam.transform.Find("Text").GetComponent<Text>().text=SingleClass<Player>.Instance.Diam.ToString();
    }

    /// <summary>
    /// 改变商城界面会传次数的Ui
    /// </summary>
    public void ChangeTotleBeiShuUi(){
        // Sums every entry of Player.Forever into shop row 4: entries 2 and 3 show "x5".
        var ScrollContentTm=PanelShopScroll.transform.Find("ScrollView").GetComponent<ScrollRect>().content;
        var fourChildTm=ScrollContentTm.GetChild(4);
        var valueTextTm=fourChildTm.Find("Value");
        int totleBeiShu=0;
        for(int i=0;i<SingleClass<Player>.Instance.Forever.Length;i++){
            totleBeiShu+=SingleClass<Player>.Instance.Forever[i];
        }
        valueTextTm.GetComponent<Text>().text="x"+totleBeiShu;
    }

    /// <summary>
    /// With -1 it changes rows "0" to "3": the up-value text moves to y 14 and the white panel
    /// shows, and in English the panel also moves to y -46; any other value changes just that row,
    /// without the English move.
    /// </summary>
    void ShowConnectWhitePoint(int which){
        if(which==-1){
            for(int i=0;i<4;i++){
                var buttonUpLevelTm=QiangHuaScrollContentTransform.Find(i.ToString()).Find("ButtonUpLevel");
                var textUpValueTm=buttonUpLevelTm.Find("TextUpValue");
                textUpValueTm.GetComponent<Text>().transform.localPosition=new Vector2(textUpValueTm.GetComponent<Text>().transform.localPosition.x,14);
                buttonUpLevelTm.Find("Panel").gameObject.SetActive(true);
                if(SingleClass<GameInit>.Instance.CurLange==LanguageType.En){
                    QiangHuaScrollContentTransform.Find(i.ToString()).Find("ButtonUpLevel").Find("Panel").localPosition=new Vector2(QiangHuaScrollContentTransform.Find(i.ToString()).Find("ButtonUpLevel").Find("Panel").localPosition.x,-46);
                }
            }
        }else{
            var buttonUpLevelTm=QiangHuaScrollContentTransform.Find(which.ToString()).Find("ButtonUpLevel");
            var textUpValueTm=buttonUpLevelTm.Find("TextUpValue");
            textUpValueTm.GetComponent<Text>().transform.localPosition=new Vector2(textUpValueTm.GetComponent<Text>().transform.localPosition.x,14);
            buttonUpLevelTm.Find("Panel").gameObject.SetActive(true);
        }        
    }

    /// <summary>
    /// Undoes ShowConnectWhitePoint: hides the panel and puts the up-value text back at y 0, for
    /// one row or, with -1, for rows 0 to 3.
    /// </summary>
    void StopConnectWhitePoint(int which){
        if(which==-1){
            for(int i=0;i<4;i++){
                var buttonUpLevelTm=QiangHuaScrollContentTransform.Find(i.ToString()).Find("ButtonUpLevel");
                buttonUpLevelTm.Find("Panel").gameObject.SetActive(false);
                var textUpValueTm=buttonUpLevelTm.Find("TextUpValue");
                textUpValueTm.GetComponent<Text>().transform.localPosition=new Vector2(textUpValueTm.GetComponent<Text>().transform.localPosition.x,0);
            }
        }else{
            var buttonUpLevelTm=QiangHuaScrollContentTransform.Find(which.ToString()).Find("ButtonUpLevel");
            buttonUpLevelTm.Find("Panel").gameObject.SetActive(false);
            var textUpValueTm=buttonUpLevelTm.Find("TextUpValue");
            textUpValueTm.GetComponent<Text>().transform.localPosition=new Vector2(textUpValueTm.GetComponent<Text>().transform.localPosition.x,0);
        }
        
    }

    /// <summary>
    /// 生成本关的大球 (关卡血量取当前关卡的最大血量)
    /// </summary>
    void GoCreateBigBall(int level){
        // Both health values must be set before FenGeExp, which reads BuBianGkHp.
        TheFaceId=SingleClass<Player>.Instance.FaceId;
        GkHp.SetBigDate(SingleClass<GkJson>.Instance.CurGkHpBig.bigDate);
        BuBianGkHp.SetBigDate(SingleClass<GkJson>.Instance.CurGkHpBig.bigDate);
        FenGeExp();
        CreateBigBall(GkHp,0,0,0,Vector2.zero);
        ChangeBottomTextHpValueUi();
        // The experience slider restarts at 0 for the new level.
        TopSliderJinYan.GetComponent<Slider>().value=0;
        TextGkNum.GetComponent<Text>().text=level.ToString();
        // Replays the level-number animation from its start even if it is already playing.
        TextGkNum.GetComponent<Animator>().Play("GkNumberAnimation",0,0f);
    }

    /// <summary>
    /// 经验条的分界: 本关血量的0.02倍一段
    /// </summary>
    void FenGeExp(){
        // A new BigDate is made for each entry, so the thresholds share no object with BuBianGkHp.
        for(int j=0;j<Exp.Length;j++){
            Exp[j]=new BigDate();
            Exp[j].SetBigDate(BuBianGkHp.bigDate);
            Exp[j].Chen(0.02f*j);
        }
    }

    /// <summary>
    /// 已拥有(等级大于0)的球才飞出来
    /// </summary>
    /// <param name="which">球的编号 12以后为超级球</param>
    /// <param name="type">0小球 1超级球</param>
    public void CheckCreateSmallBall(int which,int type){
        // A type other than 0 or 1 leaves the level at 0, so no ball is created.
        int ballLevel=0;
        if(type==0){
            ballLevel=SingleClass<Player>.Instance.SmallBallLevel[which];
        }else if(type==1){
            ballLevel=SingleClass<Player>.Instance.SuperBallLevel[which-12];
        }
        if(ballLevel>0){
            CreateSmallBall(which,type);
        }
    }

    /// <summary>
    /// 显示所有已拥有的花块
    /// </summary>
    public void ShowHuaKuai(){
        // Shows each block whose level is above 0, in index order.
        for(int j=0;j<SingleClass<Player>.Instance.HuaKuaiLevel.Length;j++){
            if(SingleClass<Player>.Instance.HuaKuaiLevel[j]>0){
                ShowHuaKuai(j);
            }
        }
    }

    /// <summary>
    /// 点击的攻击力: 点击球的攻击，点击强化时乘强化倍数
    /// </summary>
    BigDate GetClickAtk(){
        // Copies the tap ball's attack so Chen does not change the table value; while
        // ClickTenBeiTime is above 0 it is multiplied, so 100 with a multiplier of 10 gives 1000.
        BigDate clickAtk=new BigDate();
        clickAtk.SetBigDate(SingleClass<SmallBallJson>.Instance.curSmallBallBigsAtk[0].bigDate);
        if(SingleClass<Player>.Instance.ClickTenBeiTime>0){
            clickAtk.Chen(SingleClass<Player>.Instance.QHClickBeiShu);
        }
        return clickAtk;
    }

    /// <summary>
    /// 点到大球
    /// </summary>
    void ClickBigBall(GameObject bigBallObj,Vector2 clickPos){
        // The last argument is true while the tap boost is active.
        bigBallObj.GetComponent<BigBallMgr>().BeHit(GetClickAtk(),clickPos,null,false,SingleClass<Player>.Instance.ClickTenBeiTime>0);

        //新手指导: 点过大球后，等本关打完提示收金币
        if(teachStep==1){
            Transform tapHereTm=bigBallObj.transform.Find("taphere");
            if(tapHereTm!=null){
                tapHereTm.gameObject.SetActive(false);
                bigBallObj.transform.Find("Hand").gameObject.SetActive(false);
            }
            teachStep=2;
        }
        //第一次点击
        if(PlayerPrefs.GetInt("IsClickedBigBall")==0){
            PlayerPrefs.SetInt("IsClickedBigBall",1);
            if(SingleClass<GameInit>.Instance.IsOpenAnalytics){
                MyFramework.MonoSingleton<Analytics>.Instance().SendEvent(1,11);
            }
        }
    }

    /// <summary>
    /// 点到视频广告球: 有视频就看，看完后金币飞到顶部；没有视频就直接给少量金币
    /// </summary>
    void ClickAdsBall(){
        // The finish and close slots on SDKCallBack are replaced before the video shows, so these
        // handlers take over from any earlier ad flow; with no video or no network the ball gives
        // its gold at once.
        int VideoIsOk=IxlaTorGame.Tools.IAP.IxlatorIAPSDK.ifSucFetchIncentivizedVideoWithPlacement("VideoAdsName");
        if(Application.internetReachability==NetworkReachability.NotReachable){
            VideoIsOk=0;
        }
        if(VideoIsOk==1){
            SDKCallBack.Instance.OnBackVideoAdsFinish=FinishAdsBall;
            SDKCallBack.Instance.OnBackVideoAdsClose=CloseAdsBall;
            IxlaTorGame.Tools.IAP.IxlatorIAPSDK.showIncentivizedVideoWithPlacement("VideoAdsName");
        }else{
            StartCoroutine(AdsBallGoldsToTop());
        }
    }

    /// <summary>
    /// 点到插屏广告球: 有插屏就看，关掉后金币飞到顶部；没有就直接给少量金币
    /// </summary>
    void ClickInAdsBall(){
        int isopen=IxlaTorGame.Tools.IAP.IxlatorIAPSDK.isBigAdAvailableWithPlacement("InsertAdsName");
        if(Application.internetReachability==NetworkReachability.NotReachable){
            isopen=0;
        }
        if(isopen==1){
            // The interstitial uses the shared close slot; its gold is given from CloseInAdsBall.
            SDKCallBack.Instance.OnBackVideoAdsClose=CloseInAdsBall;
            IxlaTorGame.Tools.IAP.IxlatorIAPSDK.showIntersitialWithPlacement("InsertAdsName");
        }else{
            StartCoroutine(InAdsBallGoldsToTop());
        }
    }

    /// <summary>
    /// 底部五个按钮: 切换列表
    /// </summary>
    void ClickBottomButton(GameObject buttonObj,int type){
        //新手指导时按钮不能用
        if(!buttonObj.GetComponent<Button>().interactable){
            // Disabled buttons are ignored here as well, so tutorial gating holds even if a
            // listener fires.
            return;
        }
        ChangeScrollState(type);
        if(SingleClass<GameInit>.Instance.IsOpenAnalytics){
            MyFramework.MonoSingleton<Analytics>.Instance().SendEvent(0,1,type);
        }

        if(type==EButtonType.EButtonBall){
            //新手指导: 打开球列表后提示升级1号球
            if(teachStep==3){
                taphere3.SetActive(false);
                taphere4.SetActive(true);
                teachStep=4;
            }
            //通过taphere3打开球列表后，显示第5步
            if(IsWillShowNewTeacher5){
                IsWillShowNewTeacher5=false;
                ShowNewTeacher(4,1);
                ShowNewTeacher(5,0);
            }
        }else if(type==EButtonType.EButtonHuaKuai){
            //通过taphere9打开花块列表后，显示下一步 (7->8 10->11)
            if(taphere9.activeSelf && (NewTeacherStep==7 || NewTeacherStep==10)){
                ShowNewTeacher(NewTeacherStep,1);
                ShowNewTeacher(NewTeacherStep,0);
            }
        }else if(type==EButtonType.EButtonQiangHua){
            if(taphere12.activeSelf){
                taphere12.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 新手指导时底部按钮不能用(教到点球按钮时球按钮可用)，指导结束后都能用
    /// </summary>
    public void ChangeButtonState(){
        // During the tutorial all bottom buttons are disabled except the ball button at step 3.
        bool isCanClick=teachStep==-1;
        ButtonBall.GetComponent<Button>().interactable=isCanClick || teachStep==3;
        ButtonHuaKuai.GetComponent<Button>().interactable=isCanClick;
        ButtonQiangHua.GetComponent<Button>().interactable=isCanClick;
        ButtonShop.GetComponent<Button>().interactable=isCanClick;
        ButtonSet.GetComponent<Button>().interactable=isCanClick;
    }

    /// <summary>
    /// 有未收集的金币时金币按钮才能点
    /// </summary>
    void ChangeNoCollectButtonState(){
        // The gold button is enabled only while uncollected gold is not zero.
        ButtonGold.GetComponent<Button>().interactable=!SingleClass<Player>.Instance.NoCollectGold.IsZero();
    }

    /// <summary>
    /// 收集金币: 未收集的金币加到金币里并存档
    /// </summary>
    void CollectNoCollectGold(){
        // Adds the uncollected gold to Gold, zeroes the uncollected amount and saves both, then
        // refreshes the button and the gold texts.
        SingleClass<Player>.Instance.Gold.Add(SingleClass<Player>.Instance.NoCollectGold.bigDate);
        SingleClass<Player>.Instance.NoCollectGold.SetBigDate(0);
        SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(),"Gold","0",SingleClass<Player>.Instance.Gold.getbigDateS());
        SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(),"NoCollectGold","0",SingleClass<Player>.Instance.NoCollectGold.getbigDateS());
        ChangeNoCollectButtonState();
        ChangeNoCollectUi();
        ChangeTopGoldUi();

        //收过金币，隐藏收金币的提示，重新开始计时提示
        IsTeacher=false;
        ShowTeacher();
        if(IsInvoking("FiveMinShowNoColloctGoldTapHere")){
            GoFiveMinShowNoColloctGoldTapHere(1);
        }
        //新手指导: 收过金币后提示点球按钮
        if(teachStep==2 && taphere2.activeSelf){
            taphere2.SetActive(false);
            taphere3.SetActive(true);
            teachStep=3;
            ChangeButtonState();
        }
    }

    /// <summary>
    /// 收集离线金币
    /// </summary>
    /// <param name="beiShu">1收集 2看视频后双倍</param>
    void CollectNoOnlineGold(int beiShu){
        // Works on a copy of the offline amount: 500 at x2 adds 1000 to Gold, which is saved
        // before the panel closes.
        BigDate addGold=new BigDate();
        addGold.SetBigDate(NoOnLineGold.bigDate);
        addGold.Chen(beiShu);
        SingleClass<Player>.Instance.Gold.Add(addGold.bigDate);
        SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(),"Gold","0",SingleClass<Player>.Instance.Gold.getbigDateS());
        ChangeTopGoldUi();
        NoOnlinePanel.SetActive(false);
    }

    /// <summary>
    /// 离线双倍: 有视频就看，看完关掉后双倍收集
    /// </summary>
    void ClickNoOnlineDouble(){
        // Without a video or network nothing happens and the panel stays open.
        int ifSucFetch=IxlaTorGame.Tools.IAP.IxlatorIAPSDK.ifSucFetchIncentivizedVideoWithPlacement("VideoAdsName");
        if(Application.internetReachability==NetworkReachability.NotReachable){
            ifSucFetch=0;
        }
        if(ifSucFetch==1){
            SDKCallBack.Instance.OnBackVideoAdsFinish=FinishNoOnlineAds;
            SDKCallBack.Instance.OnBackVideoAdsClose=CloseNoOnlineAds;
            IxlaTorGame.Tools.IAP.IxlatorIAPSDK.showIncentivizedVideoWithPlacement("VideoAdsName");
        }
    }

    void FinishNoOnlineAds(){
        IsFinishNoOnlineAds=true;
    }

    void CloseNoOnlineAds(){
        //没看完不给双倍
        if(IsFinishNoOnlineAds){
            IsFinishNoOnlineAds=false;
            CollectNoOnlineGold(2);
        }
    }

    /// <summary>
    /// 显示复活界面
    /// </summary>
    /// <param name="which">要解锁的超级球</param>
    public void ShowRelifePanel(int which){
        // which indexes the ball table, so it is the ball's index in the full ball list.
        RelifePanel.transform.Find("TextBallName").GetComponent<Text>().text=SingleClass<SmallBallJson>.Instance.smallBallJsonBig[which].Name;
        RelifePanel.SetActive(true);
    }

    /// <summary>
    /// 强化列表里该行显示剩余时间 m:ss
    /// </summary>
    void ChangeQiangHuaTimeUi(int which,int time){
        // Writes m:ss into that strengthen row: 125 seconds shows "2:05".
        var valueTm=QiangHuaScrollContentTransform.Find(which.ToString()).Find("TextBallShangHaiValue");
        string secondStr=(time%60).ToString();
        if(secondStr.Length==1){
            secondStr="0"+secondStr;
        }
        valueTm.GetComponent<Text>().text=(time/60).ToString()+":"+secondStr;
    }

    /// <summary>
    /// 点击强化计时
    /// </summary>
    /// <param name="type">0开始 1延长(时间已加上，没在计时就开始)</param>
    public void GoClickTenBeiTimer(int type){
        // Type 0 always starts a repeat; type 1 starts one only when none is running. The first
        // tick comes after one second.
        if(type==0 || !IsInvoking("ClickTenBeiTimer")){
            InvokeRepeating("ClickTenBeiTimer",1f,1f);
        }
    }

    void ClickTenBeiTimer(){
        // Each tick takes one second off the shared time; at 0 or below it clamps to 0, resets the
        // multiplier to 1, stops and refreshes the strengthen list, otherwise row 0 shows the
        // time.
        SingleClass<Player>.Instance.ClickTenBeiTime-=1;
        if(SingleClass<Player>.Instance.ClickTenBeiTime<=0){
            SingleClass<Player>.Instance.ClickTenBeiTime=0;
            SingleClass<Player>.Instance.QHClickBeiShu=1;
            CancelInvoke("ClickTenBeiTimer");
            ShowQiangHuaScroll();
        }else{
            ChangeQiangHuaTimeUi(0,SingleClass<Player>.Instance.ClickTenBeiTime);
        }
    }

    /// <summary>
    /// 小球加速计时
    /// </summary>
    /// <param name="type">0开始 1延长(时间已加上，没在计时就开始)</param>
    public void GoAddSmallSpeedTimer(int type){
        if(type==0 || !IsInvoking("AddSmallSpeedTimer")){
            InvokeRepeating("AddSmallSpeedTimer",1f,1f);
        }
    }

    void AddSmallSpeedTimer(){
        // Same pattern for the speed boost: shown in row 2, with the speed bonus reset to 0 when
        // time runs out.
        SingleClass<Player>.Instance.SmallAddSpeedTime-=1;
        if(SingleClass<Player>.Instance.SmallAddSpeedTime<=0){
            SingleClass<Player>.Instance.SmallAddSpeedTime=0;
            SingleClass<Player>.Instance.QHAddSmallSpeed=0;
            CancelInvoke("AddSmallSpeedTimer");
            ShowQiangHuaScroll();
        }else{
            ChangeQiangHuaTimeUi(2,SingleClass<Player>.Instance.SmallAddSpeedTime);
        }
    }

    /// <summary>
    /// 收入强化计时
    /// </summary>
    /// <param name="type">0开始 1延长(时间已加上，没在计时就开始)</param>
    public void GoShouRuTenBeiTimer(int type){
        if(type==0 || !IsInvoking("ShouRuTenBeiTimer")){
            InvokeRepeating("ShouRuTenBeiTimer",1f,1f);
        }
    }

    void ShouRuTenBeiTimer(){
        // Same pattern for the income boost: shown in row 3, with its multiplier reset to 0 when
        // time runs out.
        SingleClass<Player>.Instance.SmallShouRuTenBeiTime-=1;
        if(SingleClass<Player>.Instance.SmallShouRuTenBeiTime<=0){
            SingleClass<Player>.Instance.SmallShouRuTenBeiTime=0;
            SingleClass<Player>.Instance.QHShouRuBeiShu=0;
            CancelInvoke("ShouRuTenBeiTimer");
            ShowQiangHuaScroll();
        }else{
            ChangeQiangHuaTimeUi(3,SingleClass<Player>.Instance.SmallShouRuTenBeiTime);
        }
    }

    /// <summary>
    /// 自动点击强化: time秒内每秒用点击攻击力乘giveVale打所有大球
    /// </summary>
    public void GoClickAllBigBall(int time,float giveVale){
        // Sets up the repeat: with a time of 10, ClickAllBigBall runs about once a second for 10
        // ticks.
        ChiXuTime=time;
        ClickAllBigBallBeiShu=giveVale;
        inChangeQiangHuaClickBigBallSelfTimeUiTimes=0;
        InClickAllBigBallTime=time;
        InvokeRepeating("ClickAllBigBall",1f,1f);
    }

    void ClickAllBigBall(){
        BigDate clickAtk=GetClickAtk();
        clickAtk.Chen(ClickAllBigBallBeiShu);
        //打的时候大球会分裂、死掉，所以先拷贝
        GameObject[] bigBallArray=BigBallList.ToArray();
        for(int j=0;j<bigBallArray.Length;j++){
            if(bigBallArray[j]!=null && bigBallArray[j].activeSelf){
                bigBallArray[j].GetComponent<BigBallMgr>().BeHit(clickAtk,bigBallArray[j].transform.position,null,false,true);
            }
        }

        //ChiXuTime看视频后会延长
        inChangeQiangHuaClickBigBallSelfTimeUiTimes++;
        // Remaining time is recomputed each tick: ChiXuTime 10 after 3 ticks gives 7, and raising
        // ChiXuTime to 20 then gives 17. At 0 it stops and refreshes the list, otherwise row 1
        // shows the time.
        InClickAllBigBallTime=ChiXuTime-inChangeQiangHuaClickBigBallSelfTimeUiTimes;
        if(InClickAllBigBallTime<=0){
            InClickAllBigBallTime=0;
            ChiXuTime=0;
            inChangeQiangHuaClickBigBallSelfTimeUiTimes=0;
            CancelInvoke("ClickAllBigBall");
            ShowQiangHuaScroll();
        }else{
            ChangeQiangHuaTimeUi(1,(int)InClickAllBigBallTime);
        }
    }

    /// <summary>
    /// 云吞吞倒计时，到0放云吞吞
    /// </summary>
    public void GoYunTunTuTimer(){
        // A running countdown is left alone, so repeated calls do not reset it; a new one starts
        // from YunTunTuAllTime with the timer text updated at once.
        if(!IsInvoking("YunTunTuTimer")){
            YunTunTuTime=YunTunTuAllTime;
            ChangeYunTunTuTimeUi();
            InvokeRepeating("YunTunTuTimer",1f,1f);
        }
    }

    void YunTunTuTimer(){
        YunTunTuTime--;
        ChangeYunTunTuTimeUi();
        // After 60 ticks from the default start the repeat stops and the skill plays; YuntuTun
        // restarts the countdown afterward.
        if(YunTunTuTime<=0){
            CancelInvoke("YunTunTuTimer");
            StartCoroutine(GoYunTunTu());
        }
    }

    /// <summary>
    /// 云吞吞出现，小球都飞进去，再吐出来打大球
    /// </summary>
    IEnumerator GoYunTunTu(){
        // The object is created once, placed under BigBallParent, and reused; each round it is
        // moved to the parent's origin and shown.
        if(teShuObj==null){
            teShuObj=SingleClass<ResourseMgr>.Instance.LoadResource(ResourseType.TeShu,"TeShu",string.Empty);
            teShuObj.transform.parent=BigBallParent;
        }
        teShuObj.transform.localPosition=Vector2.zero;
        teShuObj.SetActive(true);
        for(int j=0;j<SmallBallList.Count;j++){
            // Mode 0 draws every small ball toward teShuObj; one second later YunTuTun releases
            // them.
            SmallBallList[j].GetComponent<SmallBallMgr>().GoToTeShu(teShuObj,0,Vector2.zero);
        }
        yield return new WaitForSeconds(1f);
        StartCoroutine(YunTuTun());
    }

    /// <summary>
    /// 三秒后广告球才能出现
    /// </summary>
    void GoThreeSecondJSQ(){
        StartCoroutine(ThreeSecondJSQ());
    }

    IEnumerator ThreeSecondJSQ(){
        // Until this wait ends IsCanShowAdsBall stays false.
        yield return new WaitForSeconds(3f);
        IsCanShowAdsBall=true;
    }
}
