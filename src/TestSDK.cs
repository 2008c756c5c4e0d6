/*
 * Each public, parameterless method forwards one request to the shared SDKController from
 * Singleton<SDKController>.Instance, and the callbacks it passes get a success flag; the class
 * keeps no state.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestSDK :MonoBehaviour
{
    public void ShowVideo()
    {
        Singleton<SDKController>.Instance.ShowVideoAds((success) =>
        {
            if (success)
            {

            }
        });
    }
    public void ShowInter()
    {
        Singleton<SDKController>.Instance.ShowInterAds();
    }

    public void PurchaseItem()
    {
        Singleton<SDKController>.Instance.PurchaseItem(ItemName.Item1, (success) =>
        {
            if (success)
            {

            }
        });
    }

    public void Share()
    {
        Singleton<SDKController>.Instance.Share((success) =>
        {
            if (success)
            {

            }
        });
    }

    public void ShowRate()
    {
        Singleton<SDKController>.Instance.ShowRate((success) => {
            if (success)
            {

            }
        });
    }

    public void ShowRateOrInter()
    {
        // The controller alone decides between a rating prompt and an interstitial, since this
        // call passes no choice.
        Singleton<SDKController>.Instance.ShowRateOrInterAd();
    }

    public void ShowBanner()
    {
        Singleton<SDKController>.Instance.ShowBannerAd();
    }

    public void HideBanner()
    {
        Singleton<SDKController>.Instance.HideBannerAd();
    }

    public void Uemng()
    {
        // Every call sends the same fixed event identifier through the controller's _umeng field.
        Singleton<SDKController>.Instance._umeng.EventCount("eventID");
    }
}
