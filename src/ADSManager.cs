/*
 * Forwards ad requests to SDKController through a static instance set in Start. Before showing an
 * ad, each call writes the triggering button name into both VungleSDKManager and UnityAdsManager;
 * for interstitials it writes an empty string instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ADSManager : MonoBehaviour
{
    public static ADSManager manager;

    // Use this for initialization
    void Start()
    {
        manager = this;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ShowVideoAds(string ButtonName)
    {
        VungleSDKManager.aButton = ButtonName;
        UnityAdsManager.aButton = ButtonName;
        Singleton<SDKController>.Instance.ShowVideoAds(success => { if (success) { } }, false);

    }

    //显示插屏广告
    public void ShowInterAds()
    {
        VungleSDKManager.aButton = string.Empty;
        UnityAdsManager.aButton = string.Empty;
        Singleton<SDKController>.Instance.ShowInterAds(null);
    }


}
