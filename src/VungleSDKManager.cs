/*
 * Drives Vungle rewarded video on placementsID[0] and interstitials on placementsID[1]. Initial
 * starts the SDK and preloads the video. The SDK's started, finished and playable events are
 * subscribed only while this component is enabled, and they reload placements and route results.
 * The play methods store the callback in a static field and mute audio through SDKController.
 * onAdFinishedEvent passes IsCompletedView to the video callback or runs the interstitial
 * callback, then restores audio.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class VungleSDKManager : MonoBehaviour,ISDKManager {
    public static string aButton=string.Empty;

    public static event System.Action<bool> _AdFinishedEvent;
    public static event System.Action onInterCloseEvent;

    public VungleSDKManager() { }

    public void Initial() {
        SDKController.SDKLog("初始化", "Vungle");
        Vungle.init(SDKData.VUNGLE_KEY_ANDROID, SDKData.placementsID);
        SDKController.SDKLog("加载vungle视频", "Vungle");
        Vungle.loadAd(SDKData.placementsID[0]);
    }

    /// <summary>
    /// Index 0 is the video and 1 the interstitial, so placementsID needs at least two entries.
    /// </summary>
    public bool AdsVideoIsAvailable(int index = 0) {
        return Vungle.isAdvertAvailable(SDKData.placementsID[index]);
    }

    public void PlayVideoAds(System.Action<bool> callBack) {
        SDKController.SDKLog("调用播放视频", "Vungle");
        _AdFinishedEvent = callBack;
        // When no video is available the callback gets false immediately and audio stays as it
        // was.
        if(AdsVideoIsAvailable(0)) {
            Vungle.playAd(SDKData.placementsID[0]);

            Singleton<SDKController>.Instance.TempCloseAudio();

        }
        else if(callBack != null) {
            callBack(false);
        }
    }

    public void PlayInterAd(System.Action callBack = null) {
        SDKController.SDKLog("调用播放插屏", "Vungle");
        onInterCloseEvent = callBack;
        Dictionary<string, object> vungleOptions = new Dictionary<string, object>();
        // The orientation option is passed only to interstitial plays.
        vungleOptions["orientation"] = true;
        if(AdsVideoIsAvailable(1)) {
            Vungle.playAd(vungleOptions, SDKData.placementsID[1]);

            Singleton<SDKController>.Instance.TempCloseAudio();
        }
        else if(callBack != null) {
            callBack();
        }
    }

    public void LoadInterAd() {
        SDKController.SDKLog("加载插屏", "Vungle");
        Vungle.loadAd(SDKData.placementsID[1]);
    }

    /// <summary>
    /// While the component is disabled no SDK events arrive, so stored callbacks would not run and
    /// audio would not be restored.
    /// </summary>
    void OnEnable() {
        Vungle.onAdStartedEvent += onAdStartedEvent;
        Vungle.onAdFinishedEvent += onAdFinishedEvent;
        Vungle.adPlayableEvent += adPlayableEvent;
    }

    void OnDisable() {
        Vungle.onAdStartedEvent -= onAdStartedEvent;
        Vungle.onAdFinishedEvent -= onAdFinishedEvent;
        Vungle.adPlayableEvent -= adPlayableEvent;
    }

    /// <summary>
    /// The video placement is reloaded as soon as it starts playing, so the next one loads during
    /// this view.
    /// </summary>
    private void onAdStartedEvent(string placementID) {

        if(placementID == SDKData.placementsID[0]) {
            SDKController.SDKLog("加载vungle视频", "Vungle");
            Vungle.loadAd(SDKData.placementsID[0]);
        }
        SDKController.SDKLog("播放广告" + placementID, "Vungle");
    }

    /// <summary>
    /// Any placement other than the video is treated as the interstitial: it is reloaded and its
    /// close callback runs.
    /// </summary>
    private void onAdFinishedEvent(string placementID, AdFinishedEventArgs arg) {
        if(placementID == SDKData.placementsID[0]) {
            if(_AdFinishedEvent != null)
                _AdFinishedEvent(arg.IsCompletedView);
            // Music is unmuted directly here in addition to the RecoverAudio call at the end.
            MusicBase.music.audioSource.mute = false;

            if(arg.IsCompletedView) {
                if(aButton == "VungleToProp") {
                    GameData.AddHintNum(3);
                    UIManager.manager.ToastPanel.SetActive(true);
                    UIManager.manager.ToastPanel.GetComponent<ToastScript>().SetPanelUI(UIManager.manager.ToastTure, "获得奖励");
                }
            }
            else {
                if(aButton == "VungleToProp") {
                    UIManager.manager.ToastPanel.SetActive(true);
                    UIManager.manager.ToastPanel.GetComponent<ToastScript>().SetPanelUI(UIManager.manager.ToastFalse, "观看时间不足");
                }
            }
        }
        else {
            LoadInterAd();
            if(onInterCloseEvent != null) {
                onInterCloseEvent();
            }
        }

        Singleton<SDKController>.Instance.RecoverAudio();
    }

    /// <summary>
    /// A report for the video placement also triggers an interstitial load; each placement that
    /// reports it cannot play is loaded again.
    /// </summary>
    private void adPlayableEvent(string placementID, bool playable) {
        if(placementID == SDKData.placementsID[0]) {
            LoadInterAd();
        }
        if(placementID == SDKData.placementsID[0] && !playable) {
            SDKController.SDKLog("加载vungle视频", "Vungle");
            Vungle.loadAd(SDKData.placementsID[0]);
        }
        if(placementID == SDKData.placementsID[1] && !playable) {
            LoadInterAd();
        }
        SDKController.SDKLog("初始化回调" + placementID + "  " + playable, "Vungle");
    }


  
}
