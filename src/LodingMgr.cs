/*
 * Startup screen that prepares global state and then switches to Scene_Fight. Start sets the frame
 * rate and screen sleep, picks Cn or En from the system language, stores the database connection
 * string in GameInit and initializes the account, upgrade, shop, player and sdk singletons in that
 * order. LoadNowFaceId then loads the player's face image and chains into LoadingScene.
 * LoadingScene begins the scene load with activation held back, runs the level, paddle and ball
 * JSON setup while advancing the slider, and finally lets the scene activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LodingMgr : MonoBehaviour
{
    [SerializeField]
    Slider slider;
    [SerializeField]
    Text text;

    AsyncOperation m_AsyncOperation;
    private int currPropress;//资源加载进度
    string connectionString1 = string.Empty;

    string[] loadingTexts = { "加载场景中...", "初始化数据中..." };
    string[] loadingTexts_en = { "Scene Loading...", "Data Initing..." };


    private bool IsCheckm_AsyncOperation;



    void Start()
    {
        //帧率、休眠
        Application.targetFrameRate = 30;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)//中文
        {
            SingleClass<GameInit>.Instance.CurLange = LanguageType.Cn;
        }
        else
        {
            SingleClass<GameInit>.Instance.CurLange = LanguageType.En;
        }

        //设置数据库地址
        connectionString1 = "data source=" + Application.persistentDataPath + "/" + "test.db";
        SingleClass<GameInit>.Instance.connectionString = connectionString1;//保存数据库连接字符串

        SingleClass<UserDateInit>.Instance.Init();//首先进行账户数据初始化
        SingleClass<QiangHuaJson>.Instance.InitQiangHuaJson();
        SingleClass<ShopJson>.Instance.InitShopJson();//设置商品信息
        SingleClass<Player>.Instance.InitPlayer();//处理玩家声音，头像
        SingleClass<IxlaTorSdk>.Instance.Init();//测试的sdk部分
        // The scene load starts only after the face texture is cached, because LoadNowFaceId
        // starts LoadingScene itself.
        StartCoroutine(LoadNowFaceId());
    }

    IEnumerator LoadNowFaceId()//加载此次进入游戏时玩家所拥有的最最新的头像
    {
        string path = Application.streamingAssetsPath + "/Face/";
        string fileName = "face-" + SingleClass<Player>.Instance.FaceId.ToString() + ".png";
        WWW www = new WWW(path + fileName);
        yield return www;
        // Caches the texture under its file name, for example face-3.png for FaceId 3.
        SingleClass<GameInit>.Instance.FaceDictionary.Add(fileName, www.texture);//生成缓存的Dictionary数据
        StartCoroutine(LoadingScene());//玩家身份加载完成，进入场景
    }



    IEnumerator LoadingScene()
    {

        string strSceneName = "Scene_Fight";

        string sceneText = loadingTexts[0];
        string dataText = loadingTexts[1];

        if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
        {
            sceneText = loadingTexts_en[0];
            dataText = loadingTexts_en[1];
        }


        text.text = sceneText;
        int currentProgress = 0;
        int targetProgress = 20;
        //开启异步
        m_AsyncOperation = SceneManager.LoadSceneAsync(strSceneName);
        // With activation off, the load halts at 0.9 progress and isDone stays false. The loop
        // below therefore ends through its frame counter, breaking when currentProgress reaches
        // 21. The slider shows elapsed frames, not real load progress.
        m_AsyncOperation.allowSceneActivation = false;//完成后是否立即切换
        while (!m_AsyncOperation.isDone)//当异步加载完成时，返回true
        {
            currentProgress++;
            slider.value = currentProgress / 20.0f;
            if (currentProgress > targetProgress)
            {
                break;
            }

            yield return new WaitForEndOfFrame();
        }




        text.text = dataText;
        slider.minValue = 0f;
        // The slider is reused on a 0..4 scale and advanced one step after each JSON init. A frame
        // is yielded between steps so the text and bar redraw.
        slider.maxValue = 4f;
        slider.value = 0f;
        yield return new WaitForEndOfFrame();
        SingleClass<GkJson>.Instance.InitGk();
        slider.value = 1f;
        yield return new WaitForEndOfFrame();
        SingleClass<HuaKuaiJson>.Instance.InitHuaKuaiJson();
        slider.value = 2f;
        yield return new WaitForEndOfFrame();
        SingleClass<SmallBallJson>.Instance.InitSmallBallJson();
        slider.value = 3f;
        yield return new WaitForEndOfFrame();

        StopAllCoroutines();

        // Lets the held scene switch in as soon as its background load completes.
        m_AsyncOperation.allowSceneActivation = true;//完成后是否立即切换
    }

}
