/*
 * Wraps Umeng analytics behind ISDKManager. Initial registers the static instance and starts
 * analytics with the Android key and a fixed channel. The other methods forward payments, item
 * purchases and uses, level progress, page views, custom events and bonuses directly to Umeng.
 */
using UnityEngine;


public class UmengSDKManager : MonoBehaviour,ISDKManager {
    public static UmengSDKManager instance;
    /// <summary>
    /// Empty means no page is being timed yet.
    /// </summary>
    public string curActivePage = string.Empty;

    /// <summary>
    /// The instance must be set before GameData.AddHintNum runs, because that method reports
    /// through UmengSDKManager.instance.
    /// </summary>
    public void Initial() {
        instance = this;
        UmengSDKInit();
        CheckFirstLaunch();
    }

    private void CheckFirstLaunch() {

    }

    private void UmengSDKInit() {
        Umeng.Analytics.StartWithAppKeyAndChannelId(SDKData.UMENG_KEY_ANDROID, "taptap");
    }

    /// <summary>
    /// Tracks one open page at a time: a new name ends the previous page before the new one begins,
    /// repeating the current name does nothing, and the first call only begins a page.
    /// </summary>
    public void OnOpenNewPage(string newPageName) {
        if(newPageName == curActivePage) { return; }
        Debug.Log("结束：" + curActivePage + "  开始:" + newPageName);
        if(curActivePage != string.Empty) {
            PageEnd(curActivePage);
        }
        curActivePage = newPageName;
        PageBegin(curActivePage);
    }

    // cash 付费的金额     diamonds 购买钻石的数量
    public void UmengSDK_Pay(double cash, double diamonds) {
        // This overload records the payment as coming from the App Store; the four-argument one
        // below records Google Play.
        Umeng.GA.Pay(cash, Umeng.GA.PaySource.AppStore, diamonds);
    }

    // cash 付费金额      productID 商品ID    amount购买商品的数量(如果不止买了一个商品)     price 商品的价格
    public void UmengSDK_Pay(double cash, string productID, int amount, double price) {
        Umeng.GA.Pay(cash, Umeng.GA.PaySource.GooglePlay, productID, amount, price);
    }

    //购买道具 
    public void UmengSDK_Buy(string itemName, int number, double price) {
        Umeng.GA.Buy(itemName, number, price);
    }

    //使用道具
    public void UmengSDK_USE(string itemName, int number, double price) {
        Umeng.GA.Use(itemName, number, price);
    }

    //玩家升级
    public void OnPlayerLevel(int newLevel) {
        Umeng.GA.SetUserLevel(newLevel);
    }

    //进入关卡
    public void StartLevel(string levelName) {
        Umeng.GA.StartLevel(levelName);
    }

    //过关
    public void FinishLevel(string levelName) {
        Umeng.GA.FinishLevel(levelName);
    }

    //挑战失败
    public void FailLevel(string levelName) {
        Umeng.GA.FailLevel(levelName);
    }

    //手动自定义界面
    public void PageBegin(string pageName) {
        Umeng.Analytics.PageBegin(pageName);

    }
    public void PageEnd(string pageName) {
        Umeng.Analytics.PageEnd(pageName);
    }

    //自定义事件

    public void EventCount(string eventId) {
        Umeng.Analytics.Event(eventId);
    }
    public void EventCount(string eventId, string label) {
        Umeng.Analytics.Event(eventId, label);
    }




    //获得奖励
    public void BonusCount(int amount, Umeng.GA.BonusSource source) {
        Umeng.GA.Bonus(amount, source);
    }
}
