/*
 * Drives the game's menu-side screens from one scene object. Button handlers switch panels on and
 * off, often through each panel's own hide animation, set the shared GameData state, mode and
 * difficulty, and hand gameplay over to GameManager. Start stores the instance in the static
 * manager field, which the purchase callbacks read, and adapts canvas scaling and layout to the
 * device model. OnEnable resets every panel to the menu layout and starts the menu music.
 * GameData.gameState is the shared flag that the pause, continue, return and victory flows set and
 * test, while purchases, ads and rating prompts go through SDKController and ADSManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Runtime.InteropServices;
using UnityEngine.Advertisements;

public class UIManager : MonoBehaviour {

    /// <summary>
    /// Static instance, assigned in Start and null until then; the purchase callbacks in BuyButton
    /// reach the loading and toast panels through it rather than through this.
    /// </summary>
    public static UIManager manager;

    public RawImage background;

    [Header("Object Panel")]
    public GameObject MenuPanel;
    public GameObject GamePanel;
    public GameObject PausePanel;
    public GameObject GameOverPanel;
    public GameObject DifficultyPanel;
    public GameObject SettingPanel;
    public GameObject UserProtocolPanel;
    public GameObject ShopPanel;
    public GameObject LoadingPanel;
    public GameObject ToastPanel;
    public GameObject ChallengePanel;
    public GameObject leafParent;
    public GameObject ContinuePanel;
    public GameObject InvitedPanel;
    public GameObject ButtonPanel;
    public GameObject PromatPanel;
    public GameObject GuidingPanel;

    [Header("Object Component")]
    public GameObject Menu_SourceOff;

    [Header("Sprite")]
    public Sprite ToastTure;
    public Sprite ToastFalse;
    public Texture IpadGround;
    public Texture IpadCellGround;

    public Sprite pickGridGround;
    public Sprite peopleGridGround;
    public Sprite greenGridGround;
    public Sprite YellowGridGround;

    public Sprite[] SignItemSprite;

    [Header("Sprite")]
    public Font ChineseFont;
    public Font EnglishFont;
    public Font ChinesePalaceFont;

    [Header("Parameter")]
    public int currentStartNum = 2;

    /// <summary>
    /// Registers the instance, then applies the device layout once. Unity runs OnEnable before the
    /// first Start, so the panel reset in OnEnable has already happened by this point.
    /// </summary>
    void Start () {
        manager = this;
        setModelFit();
    }
	
	/// <summary>
	/// Keyboard shortcuts: S stores the current game info through GameManager, and B adds five
	/// hints.
	/// </summary>
	void Update () {
        if (Input.GetKeyDown(KeyCode.S)) {
            GameManager.manager.StoreGameInfo();
        }

        if (Input.GetKeyDown(KeyCode.B)) {
            GameData.AddHintNum(5);
        }
    }

    /// <summary>
    /// Each time the object is enabled, it returns to the menu state: only the menu and button
    /// panels stay visible, every other panel is hidden, and DelayShowLeaf turns the leaf panel on
    /// 0.6 seconds later. The mute icon and both volumes are set before the menu music starts.
    /// </summary>
    private void OnEnable(){
        GameData.gameState = GameState.menu;
        MenuPanel.SetActive(true);
        leafParent.SetActive(false);
        Invoke("DelayShowLeaf", 0.6f);
        GamePanel.SetActive(false);
        PausePanel.SetActive(false);
        GameOverPanel.SetActive(false);
        DifficultyPanel.SetActive(false);
        SettingPanel.SetActive(false);
        UserProtocolPanel.SetActive(false);
        ShopPanel.SetActive(false);
        LoadingPanel.SetActive(false);
        ToastPanel.SetActive(false);
        ChallengePanel.SetActive(false);
        ContinuePanel.SetActive(false);
        InvitedPanel.SetActive(false);
        PromatPanel.SetActive(false);
        GuidingPanel.SetActive(false);
        ButtonPanel.SetActive(true);
        SetMenuImage();
        SourceBase.source.SetSourceVolum();
        MusicBase.music.SetMusicVolum();
        MusicBase.music.PlaySound(MusicBase.music.MenuBgm);
    }

    /// <summary>
    /// Called by name through Invoke, so renaming it breaks the string calls in OnEnable,
    /// ReturnMenu and Btn_CloseInfo.
    /// </summary>
    public void DelayShowLeaf() {
        leafParent.SetActive(true);
    }

    /// <summary>
    /// The first press ever only sets the saved flag to 1, shows the prompt panel with the FirstDes
    /// text and returns without choosing a mode. From the second press on, ModeNum is cast to
    /// GameMode, the menu hides and difficulty choice opens.
    /// </summary>
    public void MenuPlayerButton(int ModeNum) {
        if (PlayerPrefs.GetInt("UserIsFirstPlayGame",0) == 0) {
            PlayerPrefs.SetInt("UserIsFirstPlayGame", 1);
            PromatPanel.SetActive(true);
            PromatPanel.GetComponent<PromatPanel>().SetDescribe("FirstDes");
            return;
        } else {
            GameData.gameMode = (GameMode)ModeNum;
            MenuPanel.GetComponent<MenuPanel>().ShowHidePanelAni();
            DifficultyPanel.SetActive(true);
            SourceBase.source.PlaySound(SourceBase.source.MenuClick);
        }
    }

    /// <summary>
    /// Hides whichever of the difficulty, button, leaf and continue panels are active, each through
    /// its own animation, and skips any that are already inactive; GameManager then starts the
    /// game.
    /// </summary>
    public void StartGameButton(){
        if (DifficultyPanel.activeSelf) {
            DifficultyPanel.GetComponent<SelectDifficultyPanel>().ShowStartHidePanelAni();
        }

        if (ButtonPanel.activeSelf) {
            ButtonPanel.GetComponent<ButtonPanel>().ShowHidePanelAni();
        }
        if (leafParent.activeSelf) {
            leafParent.GetComponent<LeafPanel>().ShowHidePanelAni();
        }
        if (ContinuePanel.activeSelf) {
            ContinuePanel.GetComponent<ContinuePanel>().ShowHideToStartAni();
        }
        if (ButtonPanel.activeSelf) {
            ButtonPanel.GetComponent<ButtonPanel>().ShowHidePanelAni();
        }

        GameManager.manager.StartGame();
        SourceBase.source.PlaySound(SourceBase.source.MenuClick);
    }

    /// <summary>
    /// Pausing is signalled only through GameData.gameState and the panel; Time.timeScale is left
    /// as it is here.
    /// </summary>
    public void PauseButtonOnClick(){
        GameData.gameState = GameState.pause;
        PausePanel.SetActive(true);
        SourceBase.source.PlaySound(SourceBase.source.MenuClick);
    }

    /// <summary>
    /// Mirrors PauseButtonOnClick: the state goes back to playing and the pause panel is hidden.
    /// </summary>
    public void ContinueGame() {
        GameData.gameState = GameState.playing;
        PausePanel.SetActive(false);
        SourceBase.source.PlaySound(SourceBase.source.MenuClick);
    }

    public void ReturnMenu() {

        // Progress is stored and the menu music restarted only when leaving a game in progress.
        // From the menu or after game over, nothing is stored and the music is left as it is.
        if (GameData.gameState != GameState.menu && GameData.gameState != GameState.gameover) {
            GameManager.manager.StoreGameInfo();
            MusicBase.music.PlaySound(MusicBase.music.MenuBgm);
        }
        // The grid is cleared in every case, including after game over.
        GameManager.manager.ClearGrid();

        GameData.gameState = GameState.menu;
        SourceBase.source.PlaySound(SourceBase.source.MenuClick);

        // The difficulty and prompt panels close through their animations; the panels below are
        // switched off at once.
        if (DifficultyPanel.activeSelf) {
            DifficultyPanel.GetComponent<SelectDifficultyPanel>().ShowHidePanelAni();
        }
        if (PromatPanel.activeSelf) {
            PromatPanel.GetComponent<PromatPanel>().ShowHidePanelAni();
        }

        GamePanel.SetActive(false);
        PausePanel.SetActive(false);
        GameOverPanel.SetActive(false);
        InvitedPanel.SetActive(false);
        MenuPanel.SetActive(true);
        ButtonPanel.SetActive(true);

        // Uses the same 0.6 second delay as OnEnable before the leaf panel returns.
        Invoke("DelayShowLeaf", 0.6f);
    }

    /// <summary>
    /// Starts a fresh game from pause or game over. The state is set to playing and the game music
    /// begins before GameManager.StartGame runs.
    /// </summary>
    public void Restart() {
        GameData.gameState = GameState.playing;
        MusicBase.music.PlaySound(MusicBase.music.GameBgm);
        PausePanel.SetActive(false);
        GameOverPanel.SetActive(false);
        SourceBase.source.PlaySound(SourceBase.source.MenuClick);
        GameManager.manager.StartGame();
    }

    /// <summary>
    /// Enters the guided tutorial: hides whichever menu-side panels are active, fixes mode Palace4
    /// and difficulty Start1, zeroes OverTimeFloat and SpaceNum, and sets IsGuidingMode before
    /// GameManager reads its text info. The prompt panel's hide animation is called whether or not
    /// that panel is active.
    /// </summary>
    public void StartTeachingCard() {
        if (ButtonPanel.activeSelf) {
            ButtonPanel.GetComponent<ButtonPanel>().ShowHidePanelAni();
        }
        if (leafParent.activeSelf) {
            leafParent.GetComponent<LeafPanel>().ShowHidePanelAni();
        }
        if (MenuPanel.activeSelf) {
            MenuPanel.GetComponent<MenuPanel>().ShowHidePanelAni();
        }
        if (SettingPanel.activeSelf) {
            SettingPanel.GetComponent<SettingPanel>().ShowHidePanelAni();
        }
        GameData.gameMode = GameMode.Palace4;
        GameData.gameDifficulty = GameDifficulty.Start1;
        GameData.OverTimeFloat = 0f;
        GameData.SpaceNum = 0;
        GameData.IsGuidingMode = true;
        PromatPanel.GetComponent<PromatPanel>().ShowHidePanelAni();

        GameManager.manager.ReadTextInfo();
        SourceBase.source.PlaySound(SourceBase.source.MenuClick);
    }

    /// <summary>
    /// Shows the prompt panel with the HelpDes text; unlike the other openers, it plays no click
    /// sound.
    /// </summary>
    public void ShowPromatPanel() {
        PromatPanel.SetActive(true);
        PromatPanel.GetComponent<PromatPanel>().SetDescribe("HelpDes");
    }

    public void SettingButtonOnClick() {
        SettingPanel.SetActive(true);
        SourceBase.source.PlaySound(SourceBase.source.MenuClick);
    }

    /// <summary>
    /// Closes the panel named by the button's string, matched exactly. An unknown name, or Share,
    /// only plays the click.
    /// </summary>
    public void Btn_CloseInfo(string _PanelName) {
        SourceBase.source.PlaySound(SourceBase.source.MenuClick);
        if (_PanelName == "Setting") {
            SettingPanel.GetComponent<SettingPanel>().ShowHidePanelAni();
        } else if (_PanelName == "UserProtocol") {
            UserProtocolPanel.GetComponent<UserProtocolPanel>().ShowHidePanelAni();
            // A zero delay brings the leaf panel back, which Setting_Protocol hid, without the
            // usual 0.6 second wait.
            Invoke("DelayShowLeaf", 0f);
        } else if (_PanelName == "Shop") {
            ShopPanel.GetComponent<ShopPanel>().ShowHidePanelAni();
            // Closing the shop restores normal time speed if it had been changed, for example from
            // 0 back to 1.
            if (Time.timeScale != 1) {
                Time.timeScale = 1;
            }
        } else if (_PanelName == "Challenge") {
            ChallengePanel.GetComponent<ChallengePanel>().ShowHidePanelAni();
            // Leaving challenges rebuilds the menu the same way ReturnMenu does, with the leaf
            // panel following after 0.6 seconds.
            MenuPanel.SetActive(true);
            ButtonPanel.SetActive(true);
            Invoke("DelayShowLeaf", 0.6f);
        } else if (_PanelName == "Continue") {
            // Declining to continue returns the player to the chooser they came from. If
            // GameIsChallenge was set, the flag is cleared and the challenge panel opens;
            // otherwise the difficulty panel opens.
            if (GameData.GameIsChallenge) {
                GameData.GameIsChallenge = false;
                ChallengePanel.SetActive(true);
            } else {
                DifficultyPanel.SetActive(true);
            }
           
            ContinuePanel.GetComponent<ContinuePanel>().ShowHidePanelAni();
        } else if (_PanelName == "Share") {
            
        } else if (_PanelName == "Invited") {
            InvitedPanel.GetComponent<InvitedPanel>().ShowHidePanelAni();
        }
    }

    /// <summary>
    /// Mute is stored as the string "true" or "false". Any value other than "true" counts as sound
    /// on and becomes "true" when toggled. The click plays only after SetVolumeToPre has run.
    /// </summary>
    public void Menu_SourceButton() {
        
        if (GameData.GameIsMute == "true") {
            GameData.GameIsMute = "false";
        } else {
            GameData.GameIsMute = "true";
        }
        SetMenuImage();
        GameData.data.SetVolumeToPre();
        SourceBase.source.PlaySound(SourceBase.source.MenuClick);
    }

    /// <summary>
    /// Shows the sound-off icon only when the mute string is exactly "true".
    /// </summary>
    public void SetMenuImage() {
        if (GameData.GameIsMute == "true") {
            Menu_SourceOff.SetActive(true);
        } else {
            Menu_SourceOff.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the protocol panel and hides the leaf panel, which Btn_CloseInfo shows again when the
    /// protocol panel closes.
    /// </summary>
    public void Setting_Protocol() {
        UserProtocolPanel.SetActive(true);
        leafParent.GetComponent<LeafPanel>().ShowHidePanelAni();
        SourceBase.source.PlaySound(SourceBase.source.MenuClick);
    }

    public void OpenShopPanel() {
        ShopPanel.SetActive(true);
        SourceBase.source.PlaySound(SourceBase.source.MenuClick);
    }

    

    private static Action<bool> bl;
    private static Action<bool> bm;
    private static Action<bool> bn;

    [DllImport("__Internal")]
    private static extern bool isCanRate();

    [DllImport("__Internal")]
    private static extern bool rateWithTip(string message, string btnYes, string btnNO);

    /// <summary>
    /// Passes the button name on to ADSManager.ShowVideoAds unchanged.
    /// </summary>
    public void VunglePlayButton(string btnName) {
        ADSManager.manager.ShowVideoAds(btnName);
    }

    /// <summary>
    /// Product 1 grants 6 hints, product 2 grants 20 and product 3 grants 50; any other id only
    /// plays the click. On success, the callback hides the loading panel, adds the hints and shows
    /// a toast with the ToastTure sprite. On failure it does nothing, so the loading panel is left
    /// as it was.
    /// </summary>
    public void BuyButton(int ProductId) {
        SourceBase.source.PlaySound(SourceBase.source.MenuClick);
        if (ProductId == 1) {
            // The callback reaches the panels through the static manager, so it depends on Start
            // having set that field.
            Singleton<SDKController>.Instance.PurchaseItem(ItemName.Item1, delegate (bool success) {
                if (success) {
                    UIManager.manager.LoadingPanel.SetActive(false);
                    GameData.AddHintNum(6);
                    UIManager.manager.ToastPanel.SetActive(true);
                    UIManager.manager.ToastPanel.GetComponent<ToastScript>().SetPanelUI(UIManager.manager.ToastTure, "购买成功");
                }
            });
        } else if (ProductId == 2) {
            Singleton<SDKController>.Instance.PurchaseItem(ItemName.Item2, delegate (bool success) {
                if (success) {
                    UIManager.manager.LoadingPanel.SetActive(false);
                    GameData.AddHintNum(20);
                    UIManager.manager.ToastPanel.SetActive(true);
                    UIManager.manager.ToastPanel.GetComponent<ToastScript>().SetPanelUI(UIManager.manager.ToastTure, "购买成功");
                }
            });
        } else if (ProductId == 3) {
            Singleton<SDKController>.Instance.PurchaseItem(ItemName.Item3, delegate (bool success) {
                if (success) {
                    UIManager.manager.LoadingPanel.SetActive(false);
                    GameData.AddHintNum(50);
                    UIManager.manager.ToastPanel.SetActive(true);
                    UIManager.manager.ToastPanel.GetComponent<ToastScript>().SetPanelUI(UIManager.manager.ToastTure, "购买成功");
                }
            });
        }
    }

    /// <summary>
    /// Swaps the menu and button panels, through their hide animations, for the challenge panel.
    /// </summary>
    public void ShowChallengePanel() {
        MenuPanel.GetComponent<MenuPanel>().ShowHidePanelAni();
        ButtonPanel.GetComponent<ButtonPanel>().ShowHidePanelAni();
        ChallengePanel.SetActive(true);
        SourceBase.source.PlaySound(SourceBase.source.MenuClick);
    }

    /// <summary>
    /// Waits half a second of real time, so the wait still ends while Time.timeScale is 0, then
    /// asks ADSManager for an interstitial ad.
    /// </summary>
    IEnumerator ShowAds() {
        yield return new WaitForSecondsRealtime(0.5f);
        ADSManager.manager.ShowInterAds();
        yield return null;
    }

    void ShowAdsOrRate() {
        Singleton<SDKController>.Instance.ShowRateOrInterAd();
    }

    /// <summary>
    /// On a win, requests an ad or rating prompt from SDKController first. It then shows the game
    /// over panel, fills it through SetOverUI and sets the state to gameover, which ReturnMenu
    /// checks so that it skips storing progress.
    /// </summary>
    public void ShowVictoryPanel()
    {
        ShowAdsOrRate();
        GameOverPanel.SetActive(true);
        GameOverPanel.GetComponent<GameOverPanel>().SetOverUI();
        GameData.gameState = GameState.gameover;
        SourceBase.source.PlaySound(SourceBase.source.applause);
    }

    /// <summary>
    /// Adjusts the layout to GameData.model. Model.ipad gets an 800 by 550 reference resolution,
    /// its own background texture, the three menu buttons moved to y 50 and the challenge buttons
    /// to y -340, and resized leaf art. Model.iphoneX gets 650 by 800, a resized background,
    /// buttons at y 130 and its own leaf sizes. Model.iphone5 keeps the scene values.
    /// </summary>
    public void setModelFit() {
        
        if (GameData.model == Model.ipad) {
            transform.GetComponent<CanvasScaler>().referenceResolution = new Vector2(800, 550);
            background.texture = IpadGround;
            // Only the y of anchoredPosition changes; reading x back first keeps the horizontal
            // position set in the scene.
            ButtonPanel.transform.Find("SettingButton").GetComponent<RectTransform>().anchoredPosition = new Vector2(ButtonPanel.transform.Find("SettingButton").GetComponent<RectTransform>().anchoredPosition.x, 50);
            ButtonPanel.transform.Find("ShopButton").GetComponent<RectTransform>().anchoredPosition = new Vector2(ButtonPanel.transform.Find("ShopButton").GetComponent<RectTransform>().anchoredPosition.x, 50);
            ButtonPanel.transform.Find("SourceButton").GetComponent<RectTransform>().anchoredPosition = new Vector2(ButtonPanel.transform.Find("SourceButton").GetComponent<RectTransform>().anchoredPosition.x, 50);
            leafParent.transform.Find("OutLine").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 35);
            leafParent.transform.Find("OutLine").GetComponent<RectTransform>().sizeDelta = new Vector2(729, 1025.9f);
            leafParent.transform.Find("Uperground").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 349);
            leafParent.transform.Find("Uperground").GetComponent<RectTransform>().sizeDelta = new Vector2(621.3f, 216.7f);
            ChallengePanel.transform.Find("BackGround/SettingButton").GetComponent<RectTransform>().anchoredPosition = new Vector2(ChallengePanel.transform.Find("BackGround/SettingButton").GetComponent<RectTransform>().anchoredPosition.x, -340);
            ChallengePanel.transform.Find("BackGround/ShopButton").GetComponent<RectTransform>().anchoredPosition = new Vector2(ChallengePanel.transform.Find("BackGround/ShopButton").GetComponent<RectTransform>().anchoredPosition.x, -340);
            ChallengePanel.transform.Find("BackGround/GameCenter").GetComponent<RectTransform>().anchoredPosition = new Vector2(ChallengePanel.transform.Find("BackGround/GameCenter").GetComponent<RectTransform>().anchoredPosition.x, -340);

        } else if (GameData.model == Model.iphone5) {
            
        } else if (GameData.model == Model.iphoneX) {
            transform.GetComponent<CanvasScaler>().referenceResolution = new Vector2(650, 800);
            background.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(576, 1061.1f);
            ButtonPanel.transform.Find("SettingButton").GetComponent<RectTransform>().anchoredPosition = new Vector2(ButtonPanel.transform.Find("SettingButton").GetComponent<RectTransform>().anchoredPosition.x, 130);
            ButtonPanel.transform.Find("ShopButton").GetComponent<RectTransform>().anchoredPosition = new Vector2(ButtonPanel.transform.Find("ShopButton").GetComponent<RectTransform>().anchoredPosition.x, 130);
            ButtonPanel.transform.Find("SourceButton").GetComponent<RectTransform>().anchoredPosition = new Vector2(ButtonPanel.transform.Find("SourceButton").GetComponent<RectTransform>().anchoredPosition.x, 130);
            leafParent.transform.Find("OutLine").GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            leafParent.transform.Find("OutLine").GetComponent<RectTransform>().sizeDelta = new Vector2(652.5f, 910.1f);
            leafParent.transform.Find("Uperground").GetComponent<RectTransform>().anchoredPosition = new Vector2(0,450f);
            leafParent.transform.Find("Uperground").GetComponent<RectTransform>().sizeDelta = new Vector2(568.6f, 501.2f);
        }

        // On every platform except Android, the object found by the name Canvas is then rescaled
        // to a reference of 617 by 800, matched on width alone. If this component sits on that
        // Canvas, this replaces the resolution set above.
        if (GameData.IsAndroid()) {
        } else {
            GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution = new Vector2(617, 800);
            GameObject.Find("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
            // The scale is added to rather than set. A scale of 1 becomes 1.19 in x and y, and a
            // second call would make it 1.38.
            GameObject.Find("Canvas").transform.Find("Leaf/OutLine").transform.localScale += new Vector3(0.19f,0.19f,0);
        }
    }

}
