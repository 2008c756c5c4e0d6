// The player (stubs/Player), standing in for the Unity host: the Loading and Game scenes built in code, as the scene
// files would load them: the objects, components, field links and clips that the scripts look up or bind.
using System.Collections.Generic;
using System.Linq;
using Operation.DGParam;
using QuateRo;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    static class Scenes
    {
        /// <summary>Each panel's clips: its opening clip and the hide clips that close it.</summary>
        static readonly Dictionary<string, string> PanelClips = new Dictionary<string, string>
        {
            { "Leaf", "leafParent LeafHide>Close_Panel" },
            { "MenuPanel", "MenuPanel MenuPanelHide>Close_MenuPanel" },
            { "ButtonPanel", "ButtonPanel ButtonPanelHide>Close_Panel" },
            { "DifficultyPanel", "DifficultPanel DifficultHideToMenu>Close_Panel DifficultHide>Close_Panel" },
            { "ChallengePanel", "ChallengePanel ChallengeToMenu>Close_Panel ChallengeHide>Close_Panel" },
            { "ContinuePanel", "ContinuePanel ContniueHide>Close_Panel ContinueHideToStart>Close_Panel" },
            { "InvitedPanel", "InvitedPanel InvitedHide>Close_Panel InvitedHideToStart>Close_Panel" },
            { "SettingPanel", "SettingPanel SettingHide>Close_Panel" },
            { "UserProtocolPanel", "ProtocolPanel ProtocolHide>Close_Panel" },
            { "ShopPanel", "ShopPanel>PauseGame ShopHide>Close_Panel" },
            { "GameOverPanel", "GameOverPanel GameOverHide>Close_Panel" },
            { "PromatPanel", "PromatPanel PromatPanelHide>Close_Panel" },
        };

        static GameObject Panel(GameObject canvas, string name, bool active, params System.Type[] scripts)
        {
            GameObject panel = Make(name, canvas, scripts);
            string clips;
            if (PanelClips.TryGetValue(name, out clips)) Clips(panel, clips);
            return active ? panel : Off(panel);
        }

        public static void Loading()
        {
            Make("Language", null, typeof(Language));
            GameObject scripts = Make("ScriptsContainer", null, typeof(ScriptsContainer), typeof(GameData), typeof(SDKController),
                typeof(DGParamManager), typeof(UFThreadLoom), typeof(ADSManager), typeof(StringTransform), typeof(Localization),
                typeof(Demo_DGParam), typeof(TestSDK));
            Get<Localization>(scripts).localization = Resources.Load("Localization") as TextAsset;
            Get<Demo_DGParam>(scripts).paramManager = Get<DGParamManager>(scripts);
            MusicBase music = Art(Get<MusicBase>(Make("MusicBase", null, typeof(AudioSource), typeof(MusicBase))));
            music.audioSource = Get<AudioSource>(music.gameObject);
            Art(Get<SourceBase>(Make("SourceBase", null, typeof(AudioSource), typeof(SourceBase))));
            GameObject canvas = Make("Canvas", null, EngineHost.ScreenWidth / 2f, EngineHost.ScreenHeight / 2f, typeof(LoadingUIManager));
            Make("LoadingImage", canvas, typeof(Image));
            Make("LoadingManager", null, typeof(LoadingManager));
        }

        public static void Game()
        {
            GameObject canvas = Make("Canvas", null, EngineHost.ScreenWidth / 2f, EngineHost.ScreenHeight / 2f, typeof(CanvasScaler), typeof(UIManager));
            UIManager ui = Art(Get<UIManager>(canvas));
            ui.SignItemSprite = Sprites(Enumerable.Range(1, 9).Select(i => "Sign" + i).ToArray());
            ui.background = Get<RawImage>(Make("Background", canvas, typeof(RawImage)));

            ui.leafParent = Panel(canvas, "Leaf", false, typeof(LeafPanel));
            Make("OutLine", ui.leafParent, typeof(Image));
            Make("Uperground", ui.leafParent, typeof(Image));

            GameObject menu = ui.MenuPanel = Panel(canvas, "MenuPanel", true, typeof(MenuPanel));
            MenuPanel mp = Get<MenuPanel>(menu);
            Label(menu, "Title", "", "Title");
            string[] sides = { "4", "6", "9" };
            // MenuPlayerButton takes the GameMode value: Palace4 = 1, Palace6 = 2, Palace9 = 3.
            for (int mode = 1; mode <= 3; mode++) Btn(menu, "Palace" + sides[mode - 1], canvas, "MenuPlayerButton", mode.ToString(), sides[mode - 1] + "x" + sides[mode - 1]);
            Btn(menu, "Challenge", canvas, "ShowChallengePanel", "", null, "Challenge");
            mp.Stone1 = Clips(Make("Stone1", menu, -250, -450, typeof(Image), typeof(Stone1)), "1animation>Close_Panel");
            mp.Push1 = Off(Make("Push1", mp.Stone1, typeof(Image)));
            mp.Stone5 = Clips(Make("Stone5", menu, 250, -450, typeof(Image), typeof(Stone5)), "5animation>Close_Panel");
            mp.Push5 = Off(Make("Push5", mp.Stone5, typeof(Image)));

            GameObject buttons = ui.ButtonPanel = Panel(canvas, "ButtonPanel", true, typeof(ButtonPanel));
            Btn(buttons, "SettingButton", canvas, "SettingButtonOnClick", "", null, "Setting");
            Btn(buttons, "ShopButton", canvas, "OpenShopPanel", "", null, "Shop");
            ui.Menu_SourceOff = Off(Make("Menu_SourceOff", Btn(buttons, "SourceButton", canvas, "Menu_SourceButton"), typeof(Image)));

            ui.GamePanel = Off(Make("GamePanel", canvas));

            GameObject difficulty = ui.DifficultyPanel = Panel(canvas, "DifficultyPanel", false, typeof(SelectDifficultyPanel));
            SelectDifficultyPanel sd = Get<SelectDifficultyPanel>(difficulty);
            sd.total = Get<Image>(Make("Total", difficulty, typeof(Image)));
            sd.DifficultSprite = Sprites("Difficulty1", "Difficulty2", "Difficulty3", "Difficulty4", "Difficulty5");
            sd.stars = Stars(difficulty, 2, typeof(Star2), typeof(Star3), typeof(Star4), typeof(Star5));
            Btn(difficulty, "Minus", difficulty, "MinusStarNum", "", "-");
            Btn(difficulty, "Add", difficulty, "AddStarNum", "", "+");
            Btn(difficulty, "Play", difficulty, "PlayGameButton", "", null, "Play");
            Btn(difficulty, "Seed", difficulty, "SeedButton");
            Btn(difficulty, "SharePk", difficulty, "SharePkButton", "", null, "Share");
            Btn(difficulty, "Back", canvas, "ReturnMenu");

            GameObject challenge = ui.ChallengePanel = Panel(canvas, "ChallengePanel", false, typeof(ChallengePanel));
            ChallengePanel ch = Art(Get<ChallengePanel>(challenge));
            ch.YesSignColor = Color.green;
            ch.NoSignColor = Color.black;
            ch.WillSignColor = Color.white;
            ch.TodaySignColor = Color.yellow;
            GameObject board = Make("BackGround", challenge, typeof(Image));
            Label(board, "Title", "", "Challenge");
            Btn(board, "PlayButton", challenge, "PlayButtonOnClick", "", null, "Play");
            Btn(board, "SettingButton", canvas, "SettingButtonOnClick");
            Btn(board, "ShopButton", canvas, "OpenShopPanel");
            Make("GameCenter", board, typeof(Image));
            Btn(board, "CloseButton", canvas, "Btn_CloseInfo", "Challenge");
            ch.DateParent = Make("DateParent", board);
            ch.StarImage = Make("StarImage", board, typeof(Image));
            ch.StarNum = Label(board, "StarNum", "0");
            ch.TodayDate = Label(board, "TodayDate", "");

            GameObject resume = ui.ContinuePanel = Panel(canvas, "ContinuePanel", false, typeof(ContinuePanel));
            ContinuePanel cp = Get<ContinuePanel>(resume);
            cp.ModeText = Label(resume, "ModeText", "");
            cp.star = Stars(resume, 5);
            Btn(resume, "ContinueButton", resume, "ContinueButton", "", null, "Continue");
            Btn(resume, "NewGameButton", resume, "NewGameButton", "", null, "NewGame");
            Btn(resume, "CloseButton", canvas, "Btn_CloseInfo", "Continue");
            Btn(resume, "RateButton", resume, "pingLun");
            Btn(resume, "RateCloseButton", resume, "guanBi");

            GameObject invited = ui.InvitedPanel = Panel(canvas, "InvitedPanel", false, typeof(InvitedPanel));
            InvitedPanel ip = Get<InvitedPanel>(invited);
            Labels(invited, out ip.EnglishLabel, out ip.ChineseLabel, "INVITATION", "邀请");
            ip.Mode = Label(invited, "Mode", "");
            ip.ModeImage = Get<Image>(Make("ModeImage", invited, typeof(Image)));
            ip.ModeSprite = Sprites("ModePalace4", "ModePalace6", "ModePalace9");
            ip.star = Stars(invited, 5);
            Btn(invited, "PlayButton", invited, "PlayButtonOnClick", "", null, "Play");
            ip.NotPlayButton = Btn(invited, "NotPlayButton", invited, "NotPlayButtonOnClick");
            Btn(invited, "CloseButton", canvas, "Btn_CloseInfo", "Invited");

            GameObject setting = ui.SettingPanel = Panel(canvas, "SettingPanel", false, typeof(SettingPanel));
            SettingPanel sp = Get<SettingPanel>(setting);
            Labels(setting, out sp.EnglishLabel, out sp.ChineseLabel, "SETTINGS", "设置");
            sp.SourceStrip = Get<Image>(Make("SourceStrip", setting, typeof(Image)));
            sp.SourceImage1 = Make("SourceImage1", setting, typeof(Image));
            sp.SourceImage2 = Make("SourceImage2", setting, typeof(Image));
            sp.MusicStrip = Get<Image>(Make("MusicStrip", setting, typeof(Image)));
            foreach (string b in new[] { "SourceMinus", "SourcePlus", "MusicMinus", "MusicPlus" }) Btn(setting, b, setting, b + "OnClick");
            Btn(setting, "ProtocolButton", canvas, "Setting_Protocol");
            Btn(setting, "HelpButton", canvas, "ShowPromatPanel", "", null, "Help");
            Btn(setting, "CloseButton", canvas, "Btn_CloseInfo", "Setting");

            GameObject protocol = ui.UserProtocolPanel = Panel(canvas, "UserProtocolPanel", false, typeof(UserProtocolPanel));
            UserProtocolPanel up = Get<UserProtocolPanel>(protocol);
            Labels(protocol, out up.EnglishLabel, out up.ChineseLabel, "USER AGREEMENT", "用户协议");
            Btn(protocol, "CloseButton", canvas, "Btn_CloseInfo", "UserProtocol");

            GameObject shop = ui.ShopPanel = Panel(canvas, "ShopPanel", false, typeof(ShopPanel));
            ShopPanel sh = Get<ShopPanel>(shop);
            Labels(shop, out sh.EnglishLabel, out sh.ChineseLabel, "SHOP", "商店");
            for (int i = 1; i <= 3; i++) Btn(shop, "Buy" + i, canvas, "BuyButton", i.ToString());
            Btn(shop, "VideoButton", canvas, "VunglePlayButton", "VungleToProp");
            Btn(shop, "CloseButton", canvas, "Btn_CloseInfo", "Shop");

            GameObject pause = ui.PausePanel = Panel(canvas, "PausePanel", false, typeof(PausePanel));
            PausePanel pp = Get<PausePanel>(pause);
            Labels(pause, out pp.EnglishLabel, out pp.ChineseLabel, "PAUSED", "暂停");
            Btn(pause, "ContinueButton", canvas, "ContinueGame", "", null, "Continue");
            Btn(pause, "RestartButton", canvas, "Restart", "", null, "Restart");
            Btn(pause, "HomeButton", canvas, "ReturnMenu", "", null, "Home");

            GameObject over = ui.GameOverPanel = Panel(canvas, "GameOverPanel", false, typeof(GameOverPanel));
            GameOverPanel op = Get<GameOverPanel>(over);
            Labels(over, out op.EnglishLabel, out op.ChineseLabel, "COMPLETE", "完成");
            op.TheTime = Label(over, "TheTime", "");
            op.BestTime = Label(over, "BestTime", "");
            op.CellInfo = Label(over, "CellInfo", "");
            Btn(over, "HomeButton", canvas, "ReturnMenu", "", null, "Home");
            Btn(over, "NewGameButton", canvas, "Restart", "", null, "NewGame");
            GameObject overShare = Btn(over, "ShareButton", over, "ShareButton", "", null, "Share");
            Btn(over, "CopyButton", over, "copyButton");

            GameObject share = Panel(canvas, "SharePanel", false, typeof(SharePanel));
            SharePanel shp = Get<SharePanel>(share);
            shp.Mode = Label(share, "Mode", "");
            shp.ModeImage = Get<Image>(Make("ModeImage", share, typeof(Image)));
            shp.ModeSprite = Sprites("ModePalace4", "ModePalace6", "ModePalace9");
            shp.star = Stars(share, 5);
            shp.Time = Label(share, "Time", "");
            shp.CellInfo = Label(share, "CellInfo", "");
            Btn(share, "ShareButton", share, "SharebuttonOnClick", "", null, "Share");
            Btn(share, "CloseButton", share, "SetActive", "false");
            Bind(overShare, share, "SetActive", "true");

            GameObject promat = ui.PromatPanel = Panel(canvas, "PromatPanel", false, typeof(PromatPanel));
            PromatPanel pr = Get<PromatPanel>(promat);
            Labels(promat, out pr.EnglishLabel, out pr.ChineseLabel, "TIPS", "提示");
            pr.PromatDescribe = Label(promat, "PromatDescribe", "");
            Btn(promat, "TutorialButton", canvas, "StartTeachingCard", "", null, "Tutorial");
            Btn(promat, "CloseButton", promat, "ShowHidePanelAni");

            GameObject guiding = ui.GuidingPanel = Panel(canvas, "GuidingPanel", false, typeof(GuidingPanel));
            GuidingPanel gp = Art(Get<GuidingPanel>(guiding));
            gp.Background = Make("Background", guiding, typeof(Image));
            gp.GuidingTotal = new[] { Get<Image>(Make("Total", gp.Background, typeof(Image))) };
            gp.IphoneGuidingImage = Textures("IphoneGuiding", 14);
            gp.IphoneXguidingImage = Textures("IphoneXGuiding", 14);
            gp.Guiding = new GameObject[14];
            gp.GuidingImage = new RawImage[14];
            for (int i = 0; i < 14; i++)
            {
                GameObject page = gp.Guiding[i] = Off(Make("Guiding" + i, guiding, typeof(Image)));
                gp.GuidingImage[i] = Get<RawImage>(Make("Image", page, typeof(RawImage)));
                if (i != 0 && i != 3 && i != 9 && i != 12) continue;
                page.AddComponent<GuidingNo1>();
                Bind(Clips(page, "GuidingNo1 GuidingNo1Hide>CloseTransform"), guiding, "confirmBtnOnClick", i.ToString());
            }

            ui.LoadingPanel = Off(Make("LoadingPanel", canvas, typeof(Image)));
            GameObject toast = ui.ToastPanel = Off(Make("ToastPanel", canvas, typeof(ToastScript)));
            ToastScript ts = Get<ToastScript>(toast);
            ts.ToastImage = Get<Image>(Make("ToastImage", toast, typeof(Image)));
            ts.ToastText = Label(toast, "ToastText", "");

            Get<GameManager>(Make("GameManager", null, typeof(GameManager))).BackGround = ui.GamePanel;
        }
    }
}
