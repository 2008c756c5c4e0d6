/*
 * Ad calls that SDKController makes through AdMob: whether an interstitial is ready, showing it,
 * and showing or closing the banner.
 */
using System;

/// <summary>
/// Admob管理器接口
/// </summary>
public interface IAdMobSDKManager : ISDKManager {
    bool InterAdsIsReady();
    void ShowAd_Inter(Action callback = null);
    void ShowAd_Banner();
    void CloseAd_Banner();
}
