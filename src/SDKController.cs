/*
 * Routes the game's calls to ad networks, native rating, store purchases, sharing and Umeng
 * payment tracking. Awake adds four ad manager components to this object and initializes each one,
 * then loads the item config before ItemsData.Initial runs. Each ad call reads online parameters
 * from DGParamManager at call time and tries the networks in a fixed order, using the first one
 * that is enabled and ready. When none qualifies, the callback runs at once. rateOrInterCount
 * spreads interstitials and rate prompts over repeated calls.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using Operation.DGParam.Manager;

/// <summary>
/// SDK统一入口：广告、评分、内购、分享、统计
/// </summary>
public class SDKController : Singleton<SDKController> {

    public UmengSDKManager _umeng;
    private VungleSDKManager _vungle;
    private UnityAdsManager _unityAds;
    private IAdMobSDKManager _admob;

    //商品配置文件
    public TextAsset itemDataText;

    //ShowRateOrInterAd的调用次数
    private int rateOrInterCount;

    /// <summary>
    /// Native functions resolved from the player binary itself through __Internal; only ShowRate
    /// calls them, and it checks isCanRate before rateWithTip.
    /// </summary>
    [DllImport("__Internal")]
    private static extern bool isCanRate();

    [DllImport("__Internal")]
    private static extern bool rateWithTip(string message, string btnYes, string btnNO);

    void Awake() {
        _umeng = gameObject.AddComponent<UmengSDKManager>();
        _umeng.Initial();
        _vungle = gameObject.AddComponent<VungleSDKManager>();
        _vungle.Initial();
        _unityAds = gameObject.AddComponent<UnityAdsManager>();
        _unityAds.Initial();
        _admob = gameObject.AddComponent<AdMobSDKManagerAndroid>();
        _admob.Initial();

        // Resources.Load gives null for a missing asset, and the as-cast gives null for any asset
        // that is not a TextAsset.
        itemDataText = Resources.Load("Configs/ItemsConfig") as TextAsset;
        ItemsData.Initial();
    }

    void Start() {
        //Language在自己的Awake中赋值，所有Awake之后再初始化自家互推
        Language.language.InitPush();
    }

    #region 广告

    /// <summary>
    /// 播放视频广告，按在线参数选择已准备好的平台，都没有准备好时回调false
    /// </summary>
    /// <param name="callBack">是否完整观看</param>
    /// <param name="isInter">调用方传入的标记，此处不区分</param>
    public void ShowVideoAds(System.Action<bool> callBack, bool isInter = false) {
        SDKLog("调用播放视频", "SDKController");
        DGParamManager param = Singleton<DGParamManager>.Instance;
        // Placement index 0 is the video slot in SDKData.placementsID. A network is used only when
        // its parameter reads 1 and it has an ad ready, and Vungle is tried before Unity Ads.
        if(param.GetParam_Int(DGParamsType.Video_Vungle, 1) == 1 && _vungle.AdsVideoIsAvailable(0)) {
            _vungle.PlayVideoAds(callBack);
        }
        else if(param.GetParam_Int(DGParamsType.Video_UnityAds, 1) == 1 && _unityAds.IsReady(SDKData.UNITY_VIDEO_ZONEID)) {
            _unityAds.ShowVideoAds(callBack);
        }
        else {
            SDKLog("没有可播放的视频", "SDKController");
            // Callers that wait on the result get false instead of no call at all.
            if(callBack != null) {
                callBack(false);
            }
        }
    }

    /// <summary>
    /// 播放插屏广告，按在线参数选择已准备好的平台
    /// </summary>
    public void ShowInterAds(System.Action callBack = null) {
        SDKLog("调用播放插屏", "SDKController");
        DGParamManager param = Singleton<DGParamManager>.Instance;
        // This is the same chain with placement index 1, the interstitial slot, and AdMob added as
        // the last network.
        if(param.GetParam_Int(DGParamsType.Inter_Vungle, 1) == 1 && _vungle.AdsVideoIsAvailable(1)) {
            _vungle.PlayInterAd(callBack);
        }
        else if(param.GetParam_Int(DGParamsType.Inter_UnityAds, 1) == 1 && _unityAds.IsReady(SDKData.UNITY_INTER_ZONEID)) {
            _unityAds.ShowInterAds(callBack);
        }
        else if(param.GetParam_Int(DGParamsType.Inter_Admob, 1) == 1 && _admob.InterAdsIsReady()) {
            _admob.ShowAd_Inter(callBack);
        }
        else {
            SDKLog("没有可播放的插屏", "SDKController");
            if(callBack != null) {
                callBack();
            }
        }
    }

    /// <summary>
    /// Both showing and hiding are skipped when ShowBanner is not 1.
    /// </summary>
    public void ShowBannerAd() {
        if(Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.ShowBanner, 1) == 1) {
            _admob.ShowAd_Banner();
        }
    }

    public void HideBannerAd() {
        if(Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.ShowBanner, 1) == 1) {
            _admob.CloseAd_Banner();
        }
    }

    /// <summary>
    /// 每InterCount次调用播一次插屏，其余时候开启评分(ZYIrate为1)则弹评分
    /// </summary>
    public void ShowRateOrInterAd() {
        DGParamManager param = Singleton<DGParamManager>.Instance;
        // The counter goes up before the test. With InterCount 2, the first call gives 1 and shows
        // a rate prompt if ZYIrate is 1; the second call reaches 2, resets to 0 and shows an
        // interstitial. An InterCount of 1 or less makes every call an interstitial.
        rateOrInterCount++;
        if(rateOrInterCount >= param.GetParam_Int(DGParamsType.InterCount, 2)) {
            rateOrInterCount = 0;
            ShowInterAds();
        }
        else if(param.GetParam_Int(DGParamsType.ZYIrate, 1) == 1) {
            ShowRate(null);
        }
    }

    #endregion

    /// <summary>
    /// 弹出评分，回调玩家是否去评分
    /// </summary>
    public void ShowRate(System.Action<bool> callBack) {
        SDKLog("调用评分", "SDKController");
        bool result = false;
        // result stays false when the platform refuses rating; the callback runs in both cases.
        if(isCanRate()) {
            result = rateWithTip(XLocalization.Get("RateTip"), XLocalization.Get("RateYes"), XLocalization.Get("RateNo"));
        }
        if(callBack != null) {
            callBack(result);
        }
    }

    /// <summary>
    /// 购买商品，成功时记录付费
    /// </summary>
    public void PurchaseItem(ItemName item, System.Action<bool> callBack) {
        // The unit is looked up before the purchase starts. The closure captures it so it can log
        // the item and report price and currency to Umeng, only on success and before the caller's
        // callback.
        ItemUnit unit = ItemsData.itemsInfo[item];
        SDKLog("购买" + unit.itemID, "SDKController");
        BillingStore.Purchase(unit.itemID, delegate (bool success) {
            SDKLog("购买" + unit.itemID + "结果:" + success, "SDKController");
            if(success) {
                _umeng.UmengSDK_Pay(unit.price, unit.currencyNumber);
            }
            if(callBack != null) {
                callBack(success);
            }
        });
    }

    /// <summary>
    /// 分享当前题目的种子号
    /// </summary>
    public void Share(System.Action<bool> callBack) {
        SDKLog("分享" + GameData.CellNum, "SDKController");
        ShareService.Share(GameData.CellNum, callBack);
    }

    #region 声音

    //播放广告时静音
    public void TempCloseAudio() {
        // Nothing here stores the previous state, so RecoverAudio must follow to apply the volumes
        // from the settings again.
        MusicBase.music.audioSource.mute = true;
        SourceBase.source.GetComponent<AudioSource>().mute = true;
    }

    //广告结束后按设置恢复声音
    public void RecoverAudio() {
        MusicBase.music.SetMusicVolum();
        SourceBase.source.SetSourceVolum();
    }

    #endregion

    /// <summary>
    /// Prints in the form "[tag] message", for example "[SDKController] 调用评分".
    /// </summary>
    public static void SDKLog(string message, string tag) {
        Debug.Log("[" + tag + "] " + message);
    }
}
