/*
 * Persistent singleton for language and cross-promotion data. Awake sets Lan from the device
 * language and passes it to XLocalization through Init, where only "zh" selects Chinese and every
 * other code selects English. InitPush calls a statically linked native plugin, and GetPushSuccse
 * and GetPushGameInfo take string results. GetPushGameInfo parses its JSON and starts
 * GetImageFromUrl, which fills PushGameIcon. getAdsScale reads six integer settings from the same
 * plugin into static fields.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;
using LitJson;//解析工具
using UnityEngine.UI;
using System.IO;
using System.Collections.Generic;

public class Language : MonoBehaviour
{
    public static Language language;
    public string Lan;
    //自家广告设置次数
    public static string INTER_UNITYADS = "Inter_UnityAds";
    public static string INTER_ADMOB = "Inter_Admob";
    public static string INTER_VUNGLE = "Inter_Vungle";
    public static string VIDEO_UNITYADS = "Video_UnityAds";
    public static string VIDEO_VUNGLE = "Video_Vungle";
    public static string SHOW_BANNER = "ShowBanner";
    public static string INTER_COUNT = "InterCount";
    public static string SHARE_WECHAT_MINI = "MiniProgram";
    public static bool PushInitIsOk;

    public static int INTER_UNITYADS_NUM;
    public static int INTER_ADMOB_NUM;
    public static int INTER_VUNGLE_NUM;
    public static int VIDEO_UNITYADS_NUM;
    public static int VIDEO_VUNGLE_NUM;
    public static int SHOW_BANNER_NUM;

    public static string VERIFY_MODE = "VerifyMode";
    //推送游戏图标
    public Sprite PushGameIcon;
    //推送的游戏ID名字描述
    public IconAndUrlFromServer PushGameInfos;
    //推送游戏的所有信息
    PushGameInfo pushJsonInfo;
    //互推数据
    public static Model model;


    /// <summary>
    /// "__Internal" binds these declarations to functions linked into the app binary, so they
    /// resolve only in a build that includes the native plugin.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void getLanguage();

    [DllImport("__Internal")]
    private static extern void DGSdkInit();


    [DllImport("__Internal")]
    private static extern void pullPushGameInfo();

    [DllImport("__Internal")]
    private static extern void getShowGameInfo(string language);

    [DllImport("__Internal")]
    private static extern int getParamOf(string key);

    void Awake()
    {
        // The object is kept across scene loads, so the static language field stays valid after
        // LoadingManager switches to the Game scene.
        DontDestroyOnLoad(this.gameObject);
        language = this;
        // Init runs once with the default "en" and then again through SetLanguage with the device
        // code.
        Lan = "en";
        Init();
        //将Lan设置本地语言
        SetLanguage(GetLocalLanguageStr());
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 获取自家互推信息
    /// </summary>
    public void GetShowGameInfo()
    {
        PushGameInfos = new IconAndUrlFromServer();
    }

    //初始化自家推送
    public void InitPush()
    {
        Debug.Log("初始化互推");
        pullPushGameInfo();
        // The current Lan value is read through the static instance, which Awake has set to this
        // object.
        getShowGameInfo(language.Lan);
    }

    //互推初始化结果 回调
    public void GetPushSuccse(string Answer)
    {
        Debug.Log("Answer为" + Answer);
        // Only the exact string "yes" marks push as ready; anything else, null included, sets it
        // to false.
        if (Answer == "yes")
        {
            PushInitIsOk = true;
        }
        else
        {
            PushInitIsOk = false;
        }

    }

    /// <summary>
    /// Jsonstring转成对象
    /// </summary>
    /// <param name="jsonString"></param>
    public void GetPushGameInfo(string jsonString)
    {

        Debug.Log("JsonString:" + jsonString);
        // JsonMapper fills fields by key name, and keys absent from the JSON leave their fields at
        // default values.
        pushJsonInfo = JsonMapper.ToObject<PushGameInfo>(jsonString);
        PushGameInfos = new IconAndUrlFromServer();
        PushGameInfos.description = pushJsonInfo.description;
        PushGameInfos.gameId = pushJsonInfo.platformId;
        PushGameInfos.trackName = pushJsonInfo.trackName;
        Debug.Log("游戏名字:" + pushJsonInfo.trackName + " 描述：" + pushJsonInfo.description + " 游戏ID：" + pushJsonInfo.platformId + " 图片连接:" + pushJsonInfo.iconUrl100);

        // Picks the first non-empty URL in the order 100, 512, 60; if all three equal
        // string.Empty, no download starts and PushGameIcon keeps its old value.
        if (pushJsonInfo.iconUrl100 != string.Empty)
        {
            StartCoroutine(GetImageFromUrl(pushJsonInfo.iconUrl100));
        }
        else if (pushJsonInfo.iconUrl512 != string.Empty)
        {
            StartCoroutine(GetImageFromUrl(pushJsonInfo.iconUrl512));
        }
        else if (pushJsonInfo.iconUrl60 != string.Empty)
        {
            StartCoroutine(GetImageFromUrl(pushJsonInfo.iconUrl60));
        }




    }
    /// <summary>
    /// 连接到图片网址  并转成Sprite
    /// </summary>
    /// <param name="iconUrl"></param>
    /// <returns></returns>
    IEnumerator GetImageFromUrl(string iconUrl)
    {

        Debug.Log("   图标网址:" + iconUrl);
        WWW www = new WWW(iconUrl);
        yield return www;
        // The sprite spans the whole texture with a centred pivot, and it is kept only when the
        // request reports no error.
        Sprite sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), Vector2.one * 0.5f);
        if (string.IsNullOrEmpty(www.error))
            PushGameIcon = sprite;
        www.Dispose();
        yield return null;
    }

    void Update()
    {




    }



    public void SetLanguage(string lan)
    {
        this.Lan = lan;

        Debug.Log("本地语言：" + Lan);
        Init();
    }

    /// <summary>
    /// 自家广告开关
    /// </summary>
    public void getAdsScale()
    {
        // Reads one integer per key name into the static _NUM fields.
        INTER_UNITYADS_NUM = getParamOf(INTER_UNITYADS);
        INTER_ADMOB_NUM = getParamOf(INTER_ADMOB);
        INTER_VUNGLE_NUM = getParamOf(INTER_VUNGLE);
        VIDEO_UNITYADS_NUM = getParamOf(VIDEO_UNITYADS);
        VIDEO_VUNGLE_NUM = getParamOf(VIDEO_VUNGLE);
        SHOW_BANNER_NUM = getParamOf(SHOW_BANNER);
    }


    #region Language

    public void Init()
    {
        string languageName = "Chinese";
        // Only "zh" maps to Chinese, while "ja", "ko" and unknown codes all fall to English; for
        // example, Lan "ko" gives XLocalization.language "English".
        switch (Lan)
        {
            case "zh":
                languageName = "Chinese";
                break;
            case "en":
                languageName = "English";
                break;
            case "ja":
                languageName = "English";
                break;
            case "ko":
                languageName = "English";
                break;
            default:
                languageName = "English";
                break;
        }
        Debug.Log("本地语言" + languageName);
        XLocalization.language = languageName;
    }


    private string GetLocalLanguageStr()
    {
        SystemLanguage local = Application.systemLanguage;
        // All three Chinese variants return "zh", and any language not listed returns "en".
        switch (local)
        {
            case SystemLanguage.ChineseSimplified:
                return "zh";
            case SystemLanguage.Chinese:
                return "zh";
            case SystemLanguage.ChineseTraditional:
                return "zh";
            case SystemLanguage.English:
                return "en";
            case SystemLanguage.Japanese:
                return "ja";
            case SystemLanguage.Korean:
                return "ko";
            default:
                return "en";

        }
    }
    #endregion
}
