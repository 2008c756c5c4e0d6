/*
 * Names of online parameters; SDKController reads several of them to choose ad networks, gate the
 * banner and rate prompt, and set how often interstitials appear.
 */
namespace Operation.DGParam.Manager
{
    /// <summary>
    /// 在线参数名
    /// </summary>
    public enum DGParamsType
    {
        ZYVersion,
        ZYIrate,
        ZYBug,
        ZYAdgame,
        Inter_UnityAds,
        Inter_Admob,
        Inter_Vungle,
        Video_UnityAds,
        Video_Vungle,
        ShowBanner,
        InterCount,
        MiniProgram,
        VerifyMode
    }
}
