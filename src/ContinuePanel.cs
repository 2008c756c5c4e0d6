/*
 * Asks whether to resume a saved game or start over, for both the daily challenge and normal play.
 * SetUIInfo loads the save through GameManager and shows its mode and difficulty. ContinueButton
 * hides whichever panel opened this one and resumes with StartLocalGame. NewGameButton either
 * flags the challenge as new before making the same call, or resets the normal save keys and
 * restarts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 
/// 功能：是否继续游戏面板
/// 
/// </summary>
public class ContinuePanel : MonoBehaviour {
    public GameObject[] star;
    public Text ModeText;
    Animation ani;

    private void Awake()
    {
        ani = gameObject.GetComponent<Animation>();
    }
    

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    private void OnEnable()
    {
        // Reset on every show, so ChallengeIsNew is true only after NewGameButton runs in
        // challenge mode.
        GameData.ChallengeIsNew = false;
        ani.Play("ContinuePanel");
        SourceBase.source.PlaySound(SourceBase.source.panelEject);
    }

    public void ContinueButton()
    {
        // GameIsChallenge is set by ChallengePanel's play button and cleared whenever that panel
        // is shown; it decides which panel behind this one gets hidden.
        if (GameData.GameIsChallenge)
        {
            UIManager.manager.ChallengePanel.GetComponent<ChallengePanel>().ShowStartHidePanelAni();
        }
        else
        {
            UIManager.manager.DifficultyPanel.GetComponent<SelectDifficultyPanel>().ShowStartHidePanelAni();
        }
        UIManager.manager.leafParent.GetComponent<LeafPanel>().ShowHidePanelAni();
        ShowHideToStartAni();
        if(UIManager.manager.ButtonPanel.activeSelf)
        {
            UIManager.manager.ButtonPanel.GetComponent<ButtonPanel>().ShowHidePanelAni();
        }
        GameManager.manager.StartLocalGame();
    }

    public void NewGameButton()
    {
        if (GameData.GameIsChallenge)
        {
            GameData.ChallengeIsNew = true;
            GameManager.manager.StartLocalGame();
            UIManager.manager.ChallengePanel.GetComponent<ChallengePanel>().ShowStartHidePanelAni();
            UIManager.manager.leafParent.GetComponent<LeafPanel>().ShowHidePanelAni();
            if (UIManager.manager.ButtonPanel.activeSelf)
            {
                UIManager.manager.ButtonPanel.GetComponent<ButtonPanel>().ShowHidePanelAni();
            }
        }
        else
        {
            // Overwrites rather than deletes the two save keys, which are the same keys
            // GameOverPanel deletes on completion.
            PlayerPrefs.SetString(GameData.gameMode.ToString() + GameData.gameDifficulty.ToString() + "GameInfo", "null");
            PlayerPrefs.SetInt(GameData.gameMode.ToString() + "GameInfo", 0);
            UIManager.manager.StartGameButton();
        }
    }

    //设置UI信息
    public void SetUIInfo()
    {
        GameManager.manager.LoadGameInfo();
        for(int i=0;i<star.Length;i++)
        {
            // Stars light up to the difficulty's enum value: value 0 lights star 0 only, and value
            // 2 lights stars 0 to 2.
            if (i <= (int)GameData.data.File_gameDifficulty)
            {
                star[i].SetActive(true);
            }
            else
            {
                star[i].SetActive(false);
            }
        }
        // A mode other than these three leaves ModeText unchanged.
        if (GameData.data.File_gameMode == GameMode.Palace4)
        {
            ModeText.text = XLocalization.Get("Palace4");
        }else if(GameData.data.File_gameMode == GameMode.Palace6)
        {
            ModeText.text = XLocalization.Get("Palace6");
        }else if(GameData.data.File_gameMode == GameMode.Palace9)
        {
            ModeText.text = XLocalization.Get("Palace9");
        }
    }

    public void ShowHidePanelAni()
    {
        ani.Play("ContniueHide");
    }

    public void ShowHideToStartAni()
    {
        ani.Play("ContinueHideToStart");
    }


    public void Close_Panel()
    {
        gameObject.SetActive(false);
    }

    public void guanBi()
    {
        ShowHidePanelAni();
    }

    public void pingLun()
    {
        ShowHidePanelAni();
        // The rating result passed to the callback is not used.
        Singleton<SDKController>.Instance.ShowRate((bool success) =>
        {
        });
    }
}
