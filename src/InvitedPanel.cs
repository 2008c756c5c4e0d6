/*
 * Shows the invitation for a shared cell code: the mode name and picture, the difficulty stars,
 * and whether the code can be played. When GameData.data.CellIsTure is set, the grid side is read
 * from the mode name and checked against the grid values. A mismatch, or no code at all, shows
 * NotPlayButton. PlayButtonOnClick hides each active menu panel and starts the shared game through
 * GameManager.StartCellGame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 
/// 功能：邀请页面
/// 
/// </summary>
public class InvitedPanel : MonoBehaviour {

    public GameObject[] star;
    public Sprite[] ModeSprite;
    public GameObject NotPlayButton;
    public Text Mode;
    public Image ModeImage;

    public GameObject EnglishLabel;
    public GameObject ChineseLabel;
    Animation ani;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void Awake()
    {
        ani = gameObject.GetComponent<Animation>();
    }

    private void OnEnable()
    {
        SourceBase.source.PlaySound(SourceBase.source.panelEject);
        ani.Play("InvitedPanel");
        SetUIInfo();
    }

    //设置UI信息
    public void SetUIInfo()
    {
        if (Language.language.Lan == "zh")
        {
            ChineseLabel.SetActive(true);
            EnglishLabel.SetActive(false);
        }
        else
        {
            ChineseLabel.SetActive(false);
            EnglishLabel.SetActive(true);
        }
        if (GameData.data.CellIsTure)
        {
            // Reads the seventh character of the mode name. "Palace" has six letters, so Palace9
            // yields 9, Palace6 yields 6 and Palace4 yields 4. int.Parse throws if that character
            // is not a digit.
            int cellLength = int.Parse(GameData.data.Cell_mode.ToString().Substring(6, 1));

            Debug.Log("数组长度" + GameData.data.Cell_gridValue.Length);
            // The grid must be square: Palace6 needs 6 × 6 = 36 values, and any other count shows
            // NotPlayButton.
            if (GameData.data.Cell_gridValue.Length != cellLength * cellLength)
            {
                NotPlayButton.SetActive(true);
            }
            else
            {
                NotPlayButton.SetActive(false);
            }
            for (int i = 0; i < star.Length; i++)
            {
                // Stars light up to the difficulty's enum value: value 1 lights stars 0 and 1.
                if (i <= (int)GameData.data.Cell_difficulty)
                {
                    star[i].SetActive(true);
                }
                else
                {
                    star[i].SetActive(false);
                }
            }
            if (GameData.data.Cell_mode == GameMode.Palace4)
            {
                Mode.text = XLocalization.Get("Palace4");
                ModeImage.sprite = ModeSprite[0];
            }
            else if (GameData.data.Cell_mode == GameMode.Palace6)
            {
                Mode.text = XLocalization.Get("Palace6");
                ModeImage.sprite = ModeSprite[1];
            }
            else if (GameData.data.Cell_mode == GameMode.Palace9)
            {
                Mode.text = XLocalization.Get("Palace9");
                ModeImage.sprite = ModeSprite[2];
            }

        }
        else
        {
            //将4给图片
            Mode.text = XLocalization.Get("Palace4");
            ModeImage.sprite = ModeSprite[0];
            // With no valid code, the shared data's difficulty is forced to Start1 before the
            // stars are drawn, and NotPlayButton always shows.
            GameData.data.Cell_difficulty = GameDifficulty.Start1;
            for (int i = 0; i < star.Length; i++)
            {
                if (i <= (int)GameData.data.Cell_difficulty)
                {
                    star[i].SetActive(true);
                }
                else
                {
                    star[i].SetActive(false);
                }
            }
            NotPlayButton.SetActive(true);
        }
    }

    //游玩按钮
    public void PlayButtonOnClick()
    {
        // Each panel plays its hide clip only if it is currently active, so the invite can start a
        // game from any of these screens.
        if(UIManager.manager.DifficultyPanel.activeSelf)
        {
            UIManager.manager.DifficultyPanel.GetComponent<SelectDifficultyPanel>().ShowStartHidePanelAni();
        }
        if(UIManager.manager.leafParent.activeSelf)
        {
            UIManager.manager.leafParent.GetComponent<LeafPanel>().ShowHidePanelAni();
        }
        if(UIManager.manager.ButtonPanel.activeSelf)
        {
            UIManager.manager.ButtonPanel.GetComponent<ButtonPanel>().ShowHidePanelAni();
        }
        if(UIManager.manager.MenuPanel.activeSelf)
        {
            UIManager.manager.MenuPanel.GetComponent<MenuPanel>().ShowHidePanelAni();
        }
        if(UIManager.manager.ChallengePanel.activeSelf)
        {
            UIManager.manager.ChallengePanel.GetComponent<ChallengePanel>().ShowStartHidePanelAni();
        }
        ShowHideToStartAni();
        // The game starts right after the hide clips are triggered, without waiting for them to
        // finish.
        GameManager.manager.StartCellGame();

    }

    public void NotPlayButtonOnClick()
    {
        UIManager.manager.ToastPanel.SetActive(true);
        // The toast only reports the bad code; nothing else changes.
        UIManager.manager.ToastPanel.GetComponent<ToastScript>().SetPanelUI(UIManager.manager.ToastFalse,"种子号错误");
    }


    /// <summary>
    /// 动画队列
    /// </summary>
    public void ShowHidePanelAni()
    {
        // Awake runs only once the object has been active, so these methods can be called on a
        // panel that was never shown. The lookup fills ani first.
        if(ani == null)
        {
            ani = gameObject.GetComponent<Animation>();
        }
        ani.Play("InvitedHide");
    }

    public void ShowHideToStartAni()
    {
        if (ani == null)
        {
            ani = gameObject.GetComponent<Animation>();
        }
        ani.Play("InvitedHideToStart");
    }


    public void Close_Panel()
    {
        gameObject.SetActive(false);
    }


}
