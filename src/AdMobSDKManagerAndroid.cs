/*
 * Wraps the Android admob plugin. Initial sets it up once per process, and the show, close and
 * ready methods then act on the plugin instance that setup stored. Banner readiness is tracked
 * from banner events, while interstitial readiness is asked of the plugin on each call. ad stays
 * null until LoadInterAd runs, so call Initial before any method except BannerAdsIsReady.
 */
using UnityEngine;
using System;
public class AdMobSDKManagerAndroid : MonoBehaviour,IAdMobSDKManager {

    public event Action<bool> onInterCloseEvent;
    public bool InterAdsIsReady()
    {
        return ad.isInterstitialReady();
    }
    public bool BannerAdsIsReady()
    {
        return bannerIsLoaded;
    }
    /// <summary>
    /// Static, so the setup in Initial runs once even when several instances exist.
    /// </summary>
    static bool alreadyInitial=false;
    private admob.Admob ad;
    private bool bannerIsLoaded;
    public void Initial()
    {
        SDKController.SDKLog("初始化","Admob");
        if (!alreadyInitial)
        {
            LoadInterAd();
            alreadyInitial = true;
        }
    }

    public void LoadInterAd()
    {
        ad = admob.Admob.Instance();
        ad.initAdmob(SDKData.ADMOB_BANNER_KEY, SDKData.ADMOB_INTER_KEY); 


        // Each call of this method adds another subscription, so events are then logged once per
        // call made.
        ad.interstitialEventHandler += onInterstitialEvent;
        ad.bannerEventHandler += onBannerEvent;
        ad.loadInterstitial();
    }

    public void ShowAd_Banner()
    {
        SDKController.SDKLog("调用显示Banner", "Admob");
        ad.showBannerRelative(admob.AdSize.Banner, admob.AdPosition.BOTTOM_CENTER, 0, "defaultBanner");
    }

    public void ShowAd_Inter(Action callback = null)
    {
        SDKController.SDKLog("调用显示插屏", "Admob");
        if (ad.isInterstitialReady())
        {
            SDKController.SDKLog("显示插屏", "Admob");
            ad.showInterstitial();
        }
        else
        {
            SDKController.SDKLog("加载插屏", "Admob");
            ad.loadInterstitial();
            ad.showInterstitial();
        }
    }

    public void CloseAd_Banner()
    {
        ad.removeBanner("defaultBanner");
    }

    void onInterstitialEvent(string eventName,string msg)
    {
        SDKController.SDKLog("插屏 " + eventName + " " + msg, "Admob");
    }

    void onBannerEvent(string eventName, string msg)
    {
        SDKController.SDKLog("Banner "+eventName + " " + msg, "Admob");
        // Any other banner event, such as a failed load, marks the banner as not ready.
        if (eventName == admob.AdmobEvent.onAdLoaded)
        {
            bannerIsLoaded = true;
        }
        else
        {
            bannerIsLoaded = false;
        }
    }
}
