/// <summary>
/// 各SDK的Key和广告位ID
/// </summary>
public class SDKData
{
    public const string UMENG_KEY_ANDROID = "YOUR_UMENG_KEY";

    /// <summary>
    /// placementsID below is indexed 0 for video and 1 for interstitial, matching what
    /// SDKController passes to AdsVideoIsAvailable.
    /// </summary>
    public const string VUNGLE_KEY_ANDROID = "YOUR_VUNGLE_KEY";
    //0:视频广告位 1:插屏广告位
    public static string[] placementsID = new string[] { "YOUR_VUNGLE_VIDEO_PLACEMENT", "YOUR_VUNGLE_INTER_PLACEMENT" };

    public const string UNITY_KEY_ANDROID = "YOUR_UNITYADS_GAME_ID";
    /// <summary>
    /// SDKController checks these through UnityAdsManager.IsReady before showing a video or an
    /// interstitial.
    /// </summary>
    public const string UNITY_VIDEO_ZONEID = "YOUR_UNITYADS_VIDEO_ZONEID";
    public const string UNITY_INTER_ZONEID = "YOUR_UNITYADS_INTER_ZONEID";

    public const string ADMOB_BANNER_KEY = "YOUR_ADMOB_BANNER_ID";
    public const string ADMOB_INTER_KEY = "YOUR_ADMOB_INTER_ID";
}
