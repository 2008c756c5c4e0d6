/*
 * Initializes Unity Ads and shows rewarded video and interstitial ads. Audio is muted through
 * SDKController while an ad plays and restored in the result handlers. Each show call stores its
 * callback in a static field, replacing any earlier one. If no ad is ready, the callback runs at
 * once, with false for video and with no argument for an interstitial. The video handler reports
 * true only for a finished view, and when aButton is "VungleToProp" it also grants three hints or
 * shows a failure toast.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour,ISDKManager {
    public bool showInfoLogs = false;
    public bool showWarningLogs = true;
    public bool showDebugLogs = false;
    public bool showErrorLogs = true;
    public bool enableTestMode = false;
    /// <summary>
    /// When this equals "VungleToProp", the video result handler also grants the hint reward or
    /// shows the failure toast.
    /// </summary>
    public static string aButton="null";
    /// <summary>
    /// Assigned with = inside this class, so only the most recent callback is kept.
    /// </summary>
    public static event System.Action<bool> _AdFinishedEvent;
    public static event System.Action onInterCloseEvent;
    /// <summary>
    /// Checks run in order: platform support, existing initialization, then a non-empty game ID;
    /// only when all pass is Initialize called.
    /// </summary>
    public void Initial() {
        string gameId = SDKData.UNITY_KEY_ANDROID;


        if(!Advertisement.isSupported) {
            Debug.LogWarning("Unity Ads is not supported on the current runtime platform.");
        }
        else if(Advertisement.isInitialized) {
            Debug.LogWarning("Unity Ads is already initialized.");
        }
        else if(string.IsNullOrEmpty(gameId)) {
            Debug.LogError("The game ID value is not set. A valid game ID is required to initialize Unity Ads.");
        }
        else {
            if(enableTestMode && !Debug.isDebugBuild) {
                Debug.LogWarning("Development Build must be enabled in Build Settings to enable test mode for Unity Ads.");
            }

            // Test mode is used only in a development build with enableTestMode set.
            bool debugMode = Debug.isDebugBuild && enableTestMode;
            Debug.Log(string.Format("Precheck done. Initializing Unity Ads for game ID {0} with test mode {1}...", gameId, debugMode ? "enabled" : "disabled"));
            SDKController.SDKLog("初始化", "UnityAds");
            Advertisement.Initialize(gameId, debugMode);
        }
    }


    /// <summary>
    /// 判断广告是否正在播放
    /// </summary>
    public static bool isShowing {
        get { return Advertisement.isShowing; }
    }
    /// <summary>
    /// 广告是否支持
    /// </summary>
    public static bool isSupported {
        get { return Advertisement.isSupported; }
    }

    /// <summary>
    /// 判断广告是否初始化成功
    /// </summary>
    public static bool isInitialized {
        get { return Advertisement.isInitialized; }
    }

    /// <summary>
    /// 视频是否准备完成
    /// </summary>
    /// <returns></returns>
    public bool IsReady() {
        return IsReady(null);
    }

    /// <summary>
    /// 视频是否准备完成
    /// </summary>
    /// <param name="zoneID"></param>
    /// <returns></returns>
    public bool IsReady(string zoneID) {
        // An empty zone is turned into null so the default placement is checked.
        if(string.IsNullOrEmpty(zoneID)) zoneID = null;
        return Advertisement.IsReady(zoneID);
    }

    public void ShowVideoAds(System.Action<bool> callBack) {
        SDKController.SDKLog("调用显示视频广告", "UnityAds");
        // The callback is stored before the readiness check, but when no ad is ready it is called
        // directly with false.
        _AdFinishedEvent = callBack;
        string zoneId = SDKData.UNITY_VIDEO_ZONEID;
        if(Advertisement.IsReady(zoneId)) {
            SDKController.SDKLog("显示广告:成功" + zoneId, "UnityAds");
            ShowOptions options = new ShowOptions { resultCallback = VideoAdsShowResultHandler };
            Advertisement.Show(zoneId, options);

            // Audio is muted only after Show is issued; VideoAdsShowResultHandler restores it.
            Singleton<SDKController>.Instance.TempCloseAudio();

        }
        else if(callBack != null) {
            callBack(false);
        }
    }

    public void ShowInterAds(System.Action callBack = null) {
        SDKController.SDKLog("调用显示插屏广告", "UnityAds");
        onInterCloseEvent = callBack;
        string zoneId = SDKData.UNITY_INTER_ZONEID;
        if(Advertisement.IsReady(zoneId)) {
            SDKController.SDKLog("显示广告:成功" + zoneId, "UnityAds");
            ShowOptions options = new ShowOptions { resultCallback = InterAdsShowResultHandler };
            Advertisement.Show(zoneId, options);

            Singleton<SDKController>.Instance.TempCloseAudio();

        }
        else if(callBack != null) {
            callBack();
        }
    }

    /// <summary>
    /// Audio is restored before any callback runs. Skipped and Failed both report false and show
    /// the same toast, and only Finished grants a reward.
    /// </summary>
    private static void VideoAdsShowResultHandler(ShowResult result) {
        SDKController.SDKLog("显示广告回调" + result.ToString(), "UnityAds");
        Singleton<SDKController>.Instance.RecoverAudio();
        switch(result) {
            case ShowResult.Finished:
                if(_AdFinishedEvent != null)
                    _AdFinishedEvent(true);

                if(aButton == "VungleToProp") {
                    // Three hints go through AddHintNum, which saves the total and logs a buy
                    // event.
                    GameData.AddHintNum(3);
                    UIManager.manager.ToastPanel.SetActive(true);
                    UIManager.manager.ToastPanel.GetComponent<ToastScript>().SetPanelUI(UIManager.manager.ToastTure, "获得奖励");
                }

                break;
            case ShowResult.Skipped:
                if(_AdFinishedEvent != null)
                    _AdFinishedEvent(false);

                if(aButton == "VungleToProp") {
                    UIManager.manager.ToastPanel.SetActive(true);
                    UIManager.manager.ToastPanel.GetComponent<ToastScript>().SetPanelUI(UIManager.manager.ToastFalse, "观看时间不足");
                }

                break;
            case ShowResult.Failed:

                if(_AdFinishedEvent != null)
                    _AdFinishedEvent(false);

                if(aButton == "VungleToProp") {
                    UIManager.manager.ToastPanel.SetActive(true);
                    UIManager.manager.ToastPanel.GetComponent<ToastScript>().SetPanelUI(UIManager.manager.ToastFalse, "观看时间不足");
                }
                break;
        }
    }

    /// <summary>
    /// Every result, including a failure, restores audio and runs the close callback.
    /// </summary>
    private static void InterAdsShowResultHandler(ShowResult result) {
        SDKController.SDKLog("显示广告回调" + result.ToString(), "UnityAds");
        Singleton<SDKController>.Instance.RecoverAudio();
        if(onInterCloseEvent != null) {
            onInterCloseEvent();
        }
    }
}
