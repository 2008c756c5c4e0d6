/*
 * Launches the game through TestGame with chosen screen sizes, prefs, params URLs and LANG values.
 * It then checks menus, layout, settings, shop, ads, analytics, online params and helper
 * utilities, mostly through log lines, PlayerPrefs and active UI objects. Count tallies literal
 * log lines so a test can compare before and after an action. SetPaid flips a private static
 * purchase flag by reflection, and WithLang swaps the LANG environment variable. Tests that change
 * such process-wide state put it back in a finally block, so later tests start from the default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Operation.DGParam.Manager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuJobTests
{
    /// <summary>
    /// Regex.Escape makes brackets and dots in the line match literally. Matches are counted
    /// without overlap.
    /// </summary>
    static int Count(TestGame game, string line)
    {
        return Regex.Matches(game.Log.ToString(), Regex.Escape(line)).Count;
    }

    static string Text(TestGame game, string path)
    {
        return game.Get<Text>(path).text;
    }

    /// <summary>
    /// answerPaid is a private static field, so it keeps its value after the game is disposed. Each
    /// caller sets it back to false in a finally block.
    /// </summary>
    static void SetPaid(bool paid)
    {
        typeof(BillingStore).GetField("answerPaid", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, paid);
    }

    /// <summary>
    /// The old value is restored even when run throws. A null old value removes LANG again.
    /// </summary>
    static void WithLang(string lang, Action run)
    {
        string old = Environment.GetEnvironmentVariable("LANG");
        Environment.SetEnvironmentVariable("LANG", lang);
        try
        {
            run();
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", old);
        }
    }

    /// <summary>
    /// Builds year/month/day without zero padding, the same form as the challenge keys.
    /// </summary>
    static string Today()
    {
        return DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + DateTime.Now.Day;
    }

    [Fact]
    public void NewDayClearsYesterdaysChallengeSave()
    {
        // A LastChallengeDate from an earlier day sets the challenge save to "null" at startup and
        // moves the date to today.
        using (TestGame game = TestGame.Start(prefs: new object[] { "LastChallengeDate", "2000/1/1", "Palace9Start4ChallengeInfo", "$mode Palace9" }))
        {
            Assert.Equal("null", PlayerPrefs.GetString("Palace9Start4ChallengeInfo"));
            Assert.Equal(Today(), PlayerPrefs.GetString("LastChallengeDate"));
        }
        // A date of today keeps the challenge save untouched.
        using (TestGame game = TestGame.Start(prefs: new object[] { "LastChallengeDate", Today(), "Palace9Start4ChallengeInfo", "$mode Palace9" }))
        {
            Assert.Equal("$mode Palace9", PlayerPrefs.GetString("Palace9Start4ChallengeInfo"));
        }
    }

    [Fact]
    public void LayoutFollowsTheScreenRatio()
    {
        // A 1536x2048 screen, at 3:4, selects the ipad layout with its own background, button
        // offsets, reference resolution and leaf scale.
        using (TestGame game = TestGame.Start(1536, 2048))
        {
            Assert.Equal(Model.ipad, GameData.model);
            Assert.Equal("IpadGround", game.Get<RawImage>("Canvas/Background").texture.name);
            Assert.Equal(50f, game.Find("Canvas/ButtonPanel/ShopButton").GetComponent<RectTransform>().anchoredPosition.y);
            Assert.Equal(-340f, game.Find("Canvas/ChallengePanel/BackGround/ShopButton").GetComponent<RectTransform>().anchoredPosition.y);
            Assert.Equal(new Vector2(617, 800), game.Get<CanvasScaler>("Canvas").referenceResolution);
            Assert.Equal(1.19f, game.Find("Canvas/Leaf/OutLine").transform.localScale.x, 3);
        }
        // A 1125x2436 screen selects the iphoneX layout instead.
        using (TestGame game = TestGame.Start(1125, 2436))
        {
            Assert.Equal(Model.iphoneX, GameData.model);
            Assert.Equal(new Vector2(650, 800), game.Get<CanvasScaler>("Canvas").referenceResolution);
            Assert.Equal(130f, game.Find("Canvas/ButtonPanel/ShopButton").GetComponent<RectTransform>().anchoredPosition.y);
            Assert.Equal(1f, game.Find("Canvas/Leaf/OutLine").transform.localScale.x, 3);
        }
    }

    [Fact]
    public void ModeChoiceShowsThePromptOnceThenOpensDifficulty()
    {
        using (TestGame game = TestGame.Start())
        {
            // Without the UserIsFirstPlayGame pref, the first mode tap opens the prompt panel
            // instead of the difficulty panel.
            game.Run("tap Canvas/MenuPanel/Palace6");
            game.Wait(0.5f);
            Assert.True(game.Active("Canvas/PromatPanel"));
            Assert.Equal(XLocalization.Get("FirstDes"), Text(game, "Canvas/PromatPanel/PromatDescribe"));
            // Guards that the description shows the translation and not the bare key.
            Assert.NotEqual("FirstDes", Text(game, "Canvas/PromatPanel/PromatDescribe"));
            Assert.False(game.Active("Canvas/DifficultyPanel"));
            game.Run("tap Canvas/PromatPanel/CloseButton");
            game.Wait(0.5f);
            Assert.False(game.Active("Canvas/PromatPanel"));
            // After the prompt is closed, the same tap sets the mode and opens the difficulty
            // panel.
            game.Run("tap Canvas/MenuPanel/Palace6");
            game.Wait(0.5f);
            Assert.Equal(GameMode.Palace6, GameData.gameMode);
            Assert.True(game.Active("Canvas/DifficultyPanel"));
            Assert.False(game.Active("Canvas/MenuPanel"));
            Assert.False(game.Active("Canvas/PromatPanel"));
        }
    }

    [Fact]
    public void DifficultyKeepsOneToFiveStars()
    {
        using (TestGame game = TestGame.Start(prefs: new object[] { "UserIsFirstPlayGame", 1 }))
        {
            game.Run("tap Canvas/MenuPanel/Palace9");
            game.Wait(0.5f);
            // Six Add taps from the starting difficulty stop at Start5.
            for (int i = 0; i < 6; i++) game.Run("tap Canvas/DifficultyPanel/Add");
            // A Minus while a star's appear clip runs leaves that star shown (a script fault), so let them end.
            game.Wait(0.5f);
            Assert.Equal(GameDifficulty.Start5, GameData.gameDifficulty);
            for (int i = 1; i <= 5; i++) Assert.True(game.Active("Canvas/DifficultyPanel/Stars/Star" + i));
            // Six Minus taps stop at Start1, leaving only the first star shown.
            for (int i = 0; i < 6; i++) game.Run("tap Canvas/DifficultyPanel/Minus");
            game.Wait(0.5f);
            Assert.Equal(GameDifficulty.Start1, GameData.gameDifficulty);
            Assert.True(game.Active("Canvas/DifficultyPanel/Stars/Star1"));
            for (int i = 2; i <= 5; i++) Assert.False(game.Active("Canvas/DifficultyPanel/Stars/Star" + i));
            // Two Add taps from Start1 give Start3.
            game.Run("tap Canvas/DifficultyPanel/Add", "tap Canvas/DifficultyPanel/Add");
            Assert.Equal(GameDifficulty.Start3, GameData.gameDifficulty);
            Assert.True(game.Active("Canvas/DifficultyPanel/Stars/Star3"));
            Assert.False(game.Active("Canvas/DifficultyPanel/Stars/Star4"));
        }
    }

    [Fact]
    public void PauseContinueRestartAndReturnStoresTheGame()
    {
        using (TestGame game = TestGame.Start())
        {
            game.NewGame(4, 1);
            game.Run("tap pausebtn");
            Assert.True(game.Active("Canvas/PausePanel"));
            Assert.Equal(GameState.pause, GameData.gameState);
            game.Run("tap Canvas/PausePanel/ContinueButton");
            Assert.False(game.Active("Canvas/PausePanel"));
            Assert.Equal(GameState.playing, GameData.gameState);
            // Counts board-generation log lines before the restart, because the restart must add
            // exactly one.
            int boards = Count(game, "生成数独");
            game.Run("tap pausebtn", "tap Canvas/PausePanel/RestartButton");
            game.Wait(2.5f);
            Assert.Equal(boards + 1, Count(game, "生成数独"));
            Assert.False(game.Active("Canvas/PausePanel"));
            Assert.Equal(GameState.playing, GameData.gameState);
            // Restarting stores no save, so the key still reads the default "0".
            Assert.Equal("0", PlayerPrefs.GetString("Palace4GameInfo", "0"));
            // Home stores the game: the difficulty name under Palace4GameInfo, and the game text
            // starting with "$mode Palace4" under Palace4Start1GameInfo.
            game.Run("tap pausebtn", "tap Canvas/PausePanel/HomeButton");
            game.Wait(0.7f);
            Assert.True(game.Active("Canvas/MenuPanel"));
            Assert.True(game.Active("Canvas/Leaf"));
            Assert.False(game.Active("Canvas/GamePanel"));
            Assert.Equal(GameState.menu, GameData.gameState);
            Assert.Equal("Start1", PlayerPrefs.GetString("Palace4GameInfo"));
            Assert.StartsWith("$mode Palace4", PlayerPrefs.GetString("Palace4Start1GameInfo"));
        }
    }

    [Fact]
    public void SettingsStepVolumesAndMute()
    {
        // Sound starts at 0.5 and music at 0.2, and each button steps by 0.1.
        using (TestGame game = TestGame.Start(prefs: new object[] { "SourceVolume", 0.5f, "MusicVolume", 0.2f }))
        {
            AudioSource music = MusicBase.music.audioSource, sound = game.Get<AudioSource>("SourceBase");
            game.Run("tap Canvas/ButtonPanel/SettingButton");
            game.Wait(0.5f);
            Assert.Equal(0.5f, game.Get<Image>("Canvas/SettingPanel/SourceStrip").fillAmount, 3);
            Assert.True(game.Active("Canvas/SettingPanel/SourceImage1"));
            Assert.False(game.Active("Canvas/SettingPanel/SourceImage2"));
            // One SourcePlus takes sound from 0.5 to 0.6, in both the pref and the live
            // AudioSource.
            game.Run("tap Canvas/SettingPanel/SourcePlus");
            Assert.Equal(0.6f, PlayerPrefs.GetFloat("SourceVolume"), 3);
            Assert.Equal(0.6f, sound.volume, 3);
            Assert.True(game.Active("Canvas/SettingPanel/SourceImage2"));
            // Five more taps would pass 1.0, yet the strip stops full.
            for (int i = 0; i < 5; i++) game.Run("tap Canvas/SettingPanel/SourcePlus");
            Assert.Equal(1f, game.Get<Image>("Canvas/SettingPanel/SourceStrip").fillAmount);
            // Three MusicMinus taps from 0.2 stop at 0 rather than going below it.
            for (int i = 0; i < 3; i++) game.Run("tap Canvas/SettingPanel/MusicMinus");
            Assert.Equal(0f, PlayerPrefs.GetFloat("MusicVolume"));
            Assert.Equal(0f, music.volume);
            Assert.Equal(0f, game.Get<Image>("Canvas/SettingPanel/MusicStrip").fillAmount);
            game.Run("tap Canvas/SettingPanel/MusicPlus");
            Assert.Equal(0.1f, music.volume, 3);
            // Eight SourceMinus taps from 1.0 leave 0.2, and the first sound icon is hidden at
            // that level.
            for (int i = 0; i < 8; i++) game.Run("tap Canvas/SettingPanel/SourceMinus");
            Assert.False(game.Active("Canvas/SettingPanel/SourceImage1"));
            Assert.Equal(0.2f, PlayerPrefs.GetFloat("SourceVolume"), 3);

            // The protocol panel hides the leaf decoration, and closing it shows the leaf again.
            game.Run("tap Canvas/SettingPanel/ProtocolButton");
            game.Wait(0.5f);
            Assert.True(game.Active("Canvas/UserProtocolPanel"));
            Assert.False(game.Active("Canvas/Leaf"));
            game.Run("tap Canvas/UserProtocolPanel/CloseButton");
            game.Wait(0.5f);
            Assert.False(game.Active("Canvas/UserProtocolPanel"));
            Assert.True(game.Active("Canvas/Leaf"));
            game.Run("tap Canvas/SettingPanel/CloseButton");
            game.Wait(0.5f);
            Assert.False(game.Active("Canvas/SettingPanel"));

            // The mute toggle stores the string "true" and mutes both the music and sound sources.
            // A second tap unmutes them.
            game.Run("tap Canvas/ButtonPanel/SourceButton");
            Assert.True(game.Active("Canvas/ButtonPanel/SourceButton/Menu_SourceOff"));
            Assert.Equal("true", PlayerPrefs.GetString("GameIsMute"));
            Assert.True(music.mute);
            Assert.True(sound.mute);
            game.Run("tap Canvas/ButtonPanel/SourceButton");
            Assert.False(game.Active("Canvas/ButtonPanel/SourceButton/Menu_SourceOff"));
            Assert.False(music.mute);
        }
    }

    [Fact]
    public void HelpShowsTheTextInThePlayersLanguage()
    {
        // A zh_CN locale gives the Chinese help text, the Chinese font and the Chinese label.
        WithLang("zh_CN.UTF-8", () =>
        {
            using (TestGame game = TestGame.Start())
            {
                game.Run("tap Canvas/ButtonPanel/SettingButton", "tap Canvas/SettingPanel/HelpButton");
                game.Wait(0.5f);
                Assert.True(game.Active("Canvas/PromatPanel"));
                Assert.StartsWith("每一行、每一列和每一宫中", Text(game, "Canvas/PromatPanel/PromatDescribe"));
                Assert.Same(UIManager.manager.ChinesePalaceFont, game.Get<Text>("Canvas/PromatPanel/PromatDescribe").font);
                Assert.True(game.Active("Canvas/PromatPanel/ChineseLabel"));
            }
        });
    }

    [Fact]
    public void ShopStopsTimeAndSellsHintsOnlyWhenPaid()
    {
        using (TestGame game = TestGame.Start(prefs: new object[] { "HintNum", 1 }))
        {
            game.Run("tap Canvas/ButtonPanel/ShopButton");
            game.Wait(0.5f);
            Assert.True(game.Active("Canvas/ShopPanel"));
            // The open shop sets timeScale to 0, and closing it sets 1 again.
            Assert.Equal(0f, Time.timeScale);
            // While unpaid, each purchase is only logged with its product id, and the hint count
            // stays at 1.
            for (int i = 1; i <= 3; i++) game.Run("tap Canvas/ShopPanel/Buy" + i);
            Assert.Equal(1, GameData.HintNum);
            Assert.Contains("BillingStore: purchase hint_6 unpaid", game.Log.ToString());
            Assert.Contains("BillingStore: purchase hint_20 unpaid", game.Log.ToString());
            Assert.Contains("BillingStore: purchase hint_50 unpaid", game.Log.ToString());
            Assert.False(game.Active("Canvas/ToastPanel"));
            SetPaid(true);
            try
            {
                // When paid, Buy1 adds 6 hints (1 to 7). Buy2 adds 20 and Buy3 adds 50, giving 77,
                // which is also stored in PlayerPrefs.
                game.Run("tap Canvas/ShopPanel/Buy1");
                Assert.Equal(7, GameData.HintNum);
                Assert.True(game.Active("Canvas/ToastPanel"));
                Assert.Equal("购买成功", Text(game, "Canvas/ToastPanel/ToastText"));
                game.Run("tap Canvas/ShopPanel/Buy2", "tap Canvas/ShopPanel/Buy3");
            }
            finally
            {
                SetPaid(false);
            }
            Assert.Equal(77, GameData.HintNum);
            Assert.Equal(77, PlayerPrefs.GetInt("HintNum"));
            Assert.Contains("Umeng: pay 2.99 from AppStore for 20 coins", game.Log.ToString());
            game.Run("tap Canvas/ShopPanel/CloseButton");
            game.Wait(0.5f);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(game.Active("Canvas/ShopPanel"));
        }
    }

    [Fact]
    public void RewardedVideoGivesThreeHintsOnlyWhenWatched()
    {
        using (TestGame game = TestGame.Start(prefs: new object[] { "HintNum", 2 }))
        {
            // The reward video mutes the music while it plays.
            game.Run("tap Canvas/ButtonPanel/ShopButton", "tap Canvas/ShopPanel/VideoButton");
            game.Wait(0.1f);
            Assert.True(MusicBase.music.audioSource.mute);
            // After the video ends, 3 hints are added (2 to 5), a toast appears and the music is
            // unmuted.
            game.Wait(3.5f);
            Assert.Equal(5, GameData.HintNum);
            Assert.Equal("获得奖励", Text(game, "Canvas/ToastPanel/ToastText"));
            Assert.False(MusicBase.music.audioSource.mute);
            // A video closed early gives no hints, shows another toast and unmutes the music.
            game.Run("send Canvas UIManager.VunglePlayButton VungleToProp");
            game.Wait(0.5f);
            Assert.True(MusicBase.music.audioSource.mute);
            game.Run("close");
            game.Wait(0.1f);
            Assert.Equal(5, GameData.HintNum);
            Assert.Equal("观看时间不足", Text(game, "Canvas/ToastPanel/ToastText"));
            Assert.False(MusicBase.music.audioSource.mute);
        }
    }

    [Fact]
    public void InterstitialAndBannerFollowTheParams()
    {
        using (TestGame game = TestGame.Start())
        {
            // With the served params, the interstitial goes to the first network's placement.
            game.Run("send ScriptsContainer ADSManager.ShowInterAds");
            Assert.Contains("Vungle: showing ad YOUR_VUNGLE_INTER_PLACEMENT", game.Log.ToString());
            game.Wait(3.5f);
            // A network asked again before its next ad is ready answers at once.
            var unity = game.Get<UnityAdsManager>("ScriptsContainer");
            var vungle = game.Get<VungleSDKManager>("ScriptsContainer");
            var answers = new List<string>();
            // The first call with a null callback takes the ready ad. Every later call made before
            // the next ad is ready answers at once, with false for videos.
            unity.ShowVideoAds(null);
            unity.ShowVideoAds(done => answers.Add("unity video " + done));
            unity.ShowInterAds(() => answers.Add("unity inter"));
            vungle.PlayVideoAds(null);
            vungle.PlayVideoAds(done => answers.Add("vungle video " + done));
            vungle.PlayInterAd(null);
            vungle.PlayInterAd(() => answers.Add("vungle inter"));
            Assert.Equal(new[] { "unity video False", "unity inter", "vungle video False", "vungle inter" }, answers);
            game.Wait(3.5f);
            // Each NewGame shows the banner once, and going home removes it.
            game.NewGame(4, 1);
            Assert.Equal(1, Count(game, "AdMob: banner defaultBanner shown"));
            int removed = Count(game, "AdMob: banner defaultBanner removed");
            game.Run("tap pausebtn", "tap Canvas/PausePanel/HomeButton");
            Assert.Equal(removed + 1, Count(game, "AdMob: banner defaultBanner removed"));
        }
        // The kept params turn the banner off and turn that network's interstitial off.
        string kept = "{\"dataList\":[{\"name\":\"ShowBanner\",\"value\":\"0\"},{\"name\":\"Inter_Vungle\",\"value\":\"0\"}]}";
        // The params URL does not exist, so the kept copy from DGParams is used. The interstitial
        // then goes to the other network, and no banner line is logged.
        using (TestGame game = TestGame.Start(paramsUrl: TestGame.ParamsUrl + "/missing", prefs: new object[] { "DGParams", kept }))
        {
            game.Run("send ScriptsContainer ADSManager.ShowInterAds");
            game.Wait(0.1f);
            Assert.Contains("Unity Ads: showing ad YOUR_UNITYADS_INTER_ZONEID", game.Log.ToString());
            Assert.DoesNotContain("Vungle: showing ad", game.Log.ToString());
            game.Wait(3.5f);
            game.NewGame(4, 1);
            game.Run("tap pausebtn", "tap Canvas/PausePanel/HomeButton");
            Assert.DoesNotContain("AdMob: banner", game.Log.ToString());
        }
    }

    [Fact]
    public void ContinuePanelRateButtonAsksForARating()
    {
        using (TestGame game = TestGame.Start())
        {
            // Starting and leaving a game stores a save, so Play opens the continue panel.
            game.NewGame(4, 1);
            game.Run("tap pausebtn", "tap Canvas/PausePanel/HomeButton", "tap Canvas/MenuPanel/Palace4");
            game.Wait(0.5f);
            game.Run("tap Canvas/DifficultyPanel/Play");
            game.Wait(0.5f);
            Assert.True(game.Active("Canvas/ContinuePanel"));
            // RateButton logs one rating call and closes the panel.
            game.Run("tap Canvas/ContinuePanel/RateButton");
            game.Wait(0.5f);
            Assert.Equal(1, Count(game, "[SDKController] 调用评分"));
            Assert.False(game.Active("Canvas/ContinuePanel"));
            game.Run("tap Canvas/DifficultyPanel/Play");
            game.Wait(0.5f);
            Assert.True(game.Active("Canvas/ContinuePanel"));
            // RateCloseButton closes the panel without another rating call.
            game.Run("tap Canvas/ContinuePanel/RateCloseButton");
            game.Wait(0.5f);
            Assert.False(game.Active("Canvas/ContinuePanel"));
            Assert.Equal(1, Count(game, "[SDKController] 调用评分"));
        }
    }

    [Fact]
    public void CrossPromotionShowsThePushedGameOnAStone()
    {
        using (TestGame game = TestGame.Start())
        {
            // Reports that the push succeeded, then sends game info whose 100-pixel icon URL
            // points at the test params server.
            game.Run("send Language GetPushSuccse yes");
            game.NewGame(4, 1);
            string icon = new Uri(new Uri(TestGame.ParamsUrl), "/icon.png").ToString();
            game.Run("send Language GetPushGameInfo {\"platformId\":\"123\",\"trackName\":\"T\",\"description\":\"D\",\"iconUrl100\":\"" + icon + "\",\"iconUrl512\":\"\",\"iconUrl60\":\"\"}");
            // Polls up to 300 times, about 3 seconds of sleeping plus game waits, until the icon
            // download sets PushGameIcon.
            for (int i = 0; i < 300 && Language.language.PushGameIcon == null; i++)
            {
                game.Wait(0.02f);
                Thread.Sleep(10);
            }
            game.Run("tap pausebtn", "tap Canvas/PausePanel/HomeButton");
            game.Wait(0.5f);
            // Exactly one of the two stones shows the pushed game.
            bool one = game.Active("Canvas/MenuPanel/Stone1/Push1");
            Assert.NotEqual(one, game.Active("Canvas/MenuPanel/Stone5/Push5"));
            string stone = one ? "Stone1" : "Stone5";
            Sprite sprite = game.Get<Image>("Canvas/MenuPanel/" + stone + "/Push" + stone.Substring(5)).sprite;
            // The sprite comes from iconUrl100, so it is 100 pixels wide, and the stone's GameId
            // is the platformId.
            Assert.Equal(100, sprite.texture.width);
            Assert.Equal("123", one ? game.Get<Stone1>("Canvas/MenuPanel/Stone1").GameId : game.Get<Stone5>("Canvas/MenuPanel/Stone5").GameId);
        }
    }

    [Fact]
    public void OnlineParamsComeFromServerThenKeptCopyThenDefaults()
    {
        string missing = TestGame.ParamsUrl + "/missing";
        using (TestGame game = TestGame.Start())
        {
            // With the server answering, the params are stored in DGParams and the served values
            // are logged.
            Assert.Contains("\"ZYVersion\"", PlayerPrefs.GetString("DGParams"));
            Assert.Contains("显示Banner", game.Log.ToString());
            Assert.Contains("当前版本:1.0", game.Log.ToString());
        }
        string kept = "{\"dataList\":[{\"name\":\"ShowBanner\",\"value\":\"0\"},{\"name\":\"ZYVersion\",\"value\":\"2.5\"}]}";
        // With a missing URL and a kept copy, the kept values are used.
        using (TestGame game = TestGame.Start(paramsUrl: missing, prefs: new object[] { "DGParams", kept }))
        {
            Assert.Contains("不显示Banner", game.Log.ToString());
            Assert.Contains("当前版本:2.5", game.Log.ToString());
            DGParamManager param = Singleton<DGParamManager>.Instance;
            Assert.Equal("2.5", param.GetParam("ZYVersion"));
            Assert.Equal(0, param.GetParam_Int("ShowBanner"));
            Assert.Equal(0, param.GetParam_Int(DGParamsType.ShowBanner));
            // "2.5" is not an integer, so the given default 7 is returned and a format error is
            // logged.
            Assert.Equal(7, param.GetParam_Int("ZYVersion", 7));
            Assert.Contains("在线参数格式错误=>ZYVersion", game.Log.ToString());
            // InterCount is absent from the kept copy, so GetParam returns the given default,
            // GetParam_Int without a default returns -1, and the missing key is logged.
            Assert.Equal("x", param.GetParam(DGParamsType.InterCount, "x"));
            Assert.Equal(-1, param.GetParam_Int(DGParamsType.InterCount));
            Assert.Contains("在线参数列表中无该值=>InterCount", game.Log.ToString());
        }
        // With no server and no kept copy, the built-in defaults apply, where InterCount is 2.
        using (TestGame game = TestGame.Start(paramsUrl: missing))
        {
            Assert.Contains("显示Banner", game.Log.ToString());
            Assert.Contains("当前版本:1.0", game.Log.ToString());
            Assert.Equal(2, Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.InterCount));
        }
        // An answer that comes late: the defaults serve until it comes, then the answer.
        var late = new TcpListener(IPAddress.Loopback, 0);
        late.Start();
        using (TestGame game = TestGame.Start(paramsUrl: "http://127.0.0.1:" + ((IPEndPoint)late.LocalEndpoint).Port + "/", answered: false))
        {
            game.NewGame(4, 1);
            Assert.True(game.Active("Canvas/GamePanel"));
            Assert.Contains("当前版本:1.0", game.Log.ToString());
            using (TcpClient client = late.AcceptTcpClient())
            {
                byte[] answer = System.Text.Encoding.UTF8.GetBytes("HTTP/1.0 200 OK\r\nConnection: close\r\n\r\n{\"dataList\":[{\"name\":\"InterCount\",\"value\":\"5\"}]}");
                client.GetStream().Write(answer, 0, answer.Length);
            }
            // Waits for the late answer to be read, after which InterCount is 5.
            game.WaitForParams();
            Assert.Equal(5, Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.InterCount));
        }
        late.Stop();
    }

    [Fact]
    public void AnalyticsRecordHintsAndPages()
    {
        using (TestGame game = TestGame.Start(prefs: new object[] { "HintNum", 1 }))
        {
            // Analytics starts at launch with the key and channel shown.
            Assert.Contains("Umeng: start YOUR_UMENG_KEY channel taptap", game.Log.ToString());
            // Opening a new page ends the page opened before it.
            game.Run("send ScriptsContainer UmengSDKManager.OnOpenNewPage Menu", "send ScriptsContainer UmengSDKManager.OnOpenNewPage Game");
            Assert.Contains("Umeng: page begin Menu", game.Log.ToString());
            Assert.Contains("Umeng: page end Menu", game.Log.ToString());
            Assert.Contains("Umeng: page begin Game", game.Log.ToString());
            game.NewGame(4, 1);
            // The B debug key logs a purchase of 5 hints.
            game.Run("key B");
            Assert.Contains("Umeng: buy 5 Hint at 1", game.Log.ToString());
            GroundBlock empty = null;
            // Keeps the last cell in CellTotal order that can take a number. CellX is its column
            // and CellY its row, counted from 0, so one is added for the cell name.
            foreach (GroundBlock cell in GameManager.manager.CellTotal) if (cell.BlockIsCanPlace) empty = cell;
            game.Run("tap r" + (empty.CellY + 1) + "c" + (empty.CellX + 1), "tap hint");
            // The hint is logged as -1, and the count is 1 + 5 - 1 = 5.
            Assert.Contains("Umeng: use -1 Hint at 1", game.Log.ToString());
            Assert.Equal(5, GameData.HintNum);
        }
    }

    [Fact]
    public void LocalizationFollowsTheSystemLanguage()
    {
        WithLang("fr_FR.UTF-8", () =>
        {
            using (TestGame game = TestGame.Start())
            {
                // A French locale sets Localization's language to "fr", while XLocalization falls
                // back to English.
                Assert.Equal("fr", Localization.Instance.curLanguage);
                Assert.Equal("Sudoku", Text(game, "Canvas/MenuPanel/Title"));
                Assert.Equal("English", XLocalization.language);
                Assert.Equal("4x4", XLocalization.Get("Palace4"));
            }
        });
        WithLang("zh_CN.UTF-8", () =>
        {
            using (TestGame game = TestGame.Start())
            {
                // A Chinese locale gives the Chinese title and texts and shows only the Chinese
                // label in settings.
                Assert.Equal("数独", Text(game, "Canvas/MenuPanel/Title"));
                Assert.Equal("Chinese", XLocalization.language);
                Assert.Equal("四宫", XLocalization.Get("Palace4"));
                game.Run("tap Canvas/ButtonPanel/SettingButton");
                Assert.True(game.Active("Canvas/SettingPanel/ChineseLabel"));
                Assert.False(game.Active("Canvas/SettingPanel/EnglishLabel"));
            }
        });
    }

    [Fact]
    public void TestSdkPanelReachesTheController()
    {
        using (TestGame game = TestGame.Start())
        {
            // ShowRateOrInter is sent twice. With ShowInter and ShowRate each adding one, the
            // totals of 2 interstitials and 2 rating calls mean the pair adds one of each. The
            // wait lets each ad finish before the next call.
            foreach (string method in new[] { "ShowVideo", "ShowInter", "PurchaseItem", "Share", "ShowRate", "ShowRateOrInter", "ShowRateOrInter", "ShowBanner", "HideBanner", "Uemng" })
            {
                game.Run("send ScriptsContainer TestSDK." + method);
                game.Wait(3.5f);
            }
            string log = game.Log.ToString();
            Assert.Contains("Vungle: showing ad YOUR_VUNGLE_VIDEO_PLACEMENT", log);
            Assert.Equal(2, Count(game, "Vungle: showing ad YOUR_VUNGLE_INTER_PLACEMENT"));
            Assert.Contains("BillingStore: purchase hint_6 unpaid", log);
            Assert.Contains("ShareService: share", log);
            Assert.Equal(2, Count(game, "[SDKController] 调用评分"));
            Assert.Contains("AdMob: banner defaultBanner shown", log);
            Assert.Contains("AdMob: banner defaultBanner removed", log);
            Assert.Contains("Umeng: event eventID", log);
        }
    }

    [Fact]
    public void UtilitiesRoundTrip()
    {
        // The synchronous GET with a query string and the async GET both reach the params server.
        // The async one is given 10 seconds.
        Assert.Contains("\"ZYVersion\"", HttpUtils.HttpGet(TestGame.ParamsUrl, new Dictionary<string, string> { { "a", "1" } }));
        string async = null;
        var done = new ManualResetEvent(false);
        HttpUtils.AsyncHttpGet(TestGame.ParamsUrl, null, s => { async = s; done.Set(); });
        Assert.True(done.WaitOne(10000));
        Assert.Contains("\"ZYVersion\"", async);

        // The probe listener finds a free port and is closed so that HttpListener can bind it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        // A one-shot background server echoes the request body back, so the POST result is the
        // form body it sent.
        new Thread(() =>
        {
            HttpListenerContext context = listener.GetContext();
            byte[] body = new BinaryReader(context.Request.InputStream).ReadBytes((int)context.Request.ContentLength64);
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }) { IsBackground = true }.Start();
        // The dictionary is sent as a form body in insertion order.
        Assert.Equal("a=1&b=x", HttpUtils.HttpPost_Dic(url, new Dictionary<string, string> { { "a", "1" }, { "b", "x" } }));
        listener.Stop();

        // Each call returns a new id.
        Assert.NotEqual(HttpUtils.GuidTo16String(), HttpUtils.GuidTo16String());
        Assert.NotEqual(HttpUtils.GuidToLongID(), HttpUtils.GuidToLongID());
        // IntToi64 of 4095 must give this two-character string. The next line checks a round trip
        // for a 12-digit value.
        Assert.Equal("--", StringTransform.IntToi64(4095));
        Assert.Equal(123456789012L, StringTransform.i64ToInt(StringTransform.IntToi64(123456789012L)));
        // Zip and UnZip, and WeiJiaMiGuid and WeiYiJieMiGuid, must each give back their input.
        Assert.Equal("4 1 0 2 3 2 4 1", StringTransform.UnZip(StringTransform.Zip("4 1 0 2 3 2 4 1")));
        Assert.Equal("seed 400001", StringTransform.WeiYiJieMiGuid(StringTransform.WeiJiaMiGuid("seed 400001")));
        // GetRow(1) returns the second row of a rectangular array.
        Assert.Equal(new[] { 3, 4 }, new[,] { { 1, 2 }, { 3, 4 } }.GetRow(1));

        // formatTime also stores its argument in OverTimeFloat, as the next assert shows.
        Assert.Equal("01:01", GameData.formatTime(61000));
        Assert.Equal(61000f, GameData.OverTimeFloat);
        Assert.Equal("59:59", GameData.SetOverUITime(3599000));
        using (TestGame game = TestGame.Start(1125, 2436))
        {
            // TimeToSecond stores seconds, not milliseconds, so "02:05" gives 125.
            GameData.data.TimeToSecond("02:05");
            Assert.Equal(125f, GameData.OverTimeFloat);
            // IsAndroid is true for this 2436-high screen and false once ScreenHeight is set to
            // 1334.
            Assert.True(GameData.IsAndroid());
            EngineHost.ScreenHeight = 1334;
            Assert.False(GameData.IsAndroid());
        }
    }

    [Fact]
    public void DebugKeysStoreTheGameAndAddHints()
    {
        using (TestGame game = TestGame.Start(prefs: new object[] { "HintNum", 2 }))
        {
            game.NewGame(6, 2);
            // The S debug key stores the 6x6 game. The stored text starts with the mode and
            // difficulty lines.
            game.Run("key S");
            Assert.Equal("Start2", PlayerPrefs.GetString("Palace6GameInfo"));
            Assert.StartsWith("$mode Palace6\n$difficulty Start2", PlayerPrefs.GetString("Palace6Start2GameInfo"));
            // The B debug key adds 5 hints (2 to 7) and stores the count.
            game.Run("key B");
            Assert.Equal(7, GameData.HintNum);
            Assert.Equal(7, PlayerPrefs.GetInt("HintNum"));
        }
    }
}
