/*
 * Shows the level-complete screen. Enabling it marks the game as over, empties GameData.CellNum
 * and deletes the two save keys for the current mode and difficulty. SetOverUI then picks the
 * language label, keeps the lower of the stored and new finish times as the best time, and fills
 * in both time texts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 
/// 功能：关卡成功页面管理
/// 
/// </summary>
public class GameOverPanel : MonoBehaviour
{
    public Text BestTime;
    public Text TheTime;
    public Text CellInfo;

    public GameObject EnglishLabel;
    public GameObject ChineseLabel;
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
        ani.Play("GameOverPanel");
        GameData.gameState = GameState.gameover;
        GameData.CellNum = string.Empty;
        SourceBase.source.PlaySound(SourceBase.source.panelSlide);
        // These are the same key names that ContinuePanel.NewGameButton overwrites; here they are
        // removed entirely.
        PlayerPrefs.DeleteKey(GameData.gameMode.ToString() + GameData.gameDifficulty.ToString() + "GameInfo");
        PlayerPrefs.DeleteKey(GameData.gameMode.ToString() + "GameInfo");
        Debug.Log("清除数据"+GameData.gameMode.ToString()+GameData.gameDifficulty.ToString() + "GameInfo");
    }


    public static void CopyToClipboard(string input)
    {
    }

    //设置游戏数据
    public void SetOverUI()
    {
        // The language code "zh" shows the Chinese label; any other code shows the English one.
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

        //判断时间是否需要记录
        GameData.BestTime = PlayerPrefs.GetFloat(GameData.gameMode.ToString() + GameData.gameDifficulty.ToString() + "BestTime", 1e+08f);
        // A missing best time defaults to 1e+08, so the first completion always records. For
        // example, a stored 95 and a new 88 saves 88, while a new 100 leaves 95.
        if (GameData.BestTime > GameData.OverTimeFloat)
        {
            GameData.BestTime = GameData.OverTimeFloat;
            PlayerPrefs.SetFloat(GameData.gameMode.ToString() + GameData.gameDifficulty.ToString() + "BestTime", GameData.BestTime);
            Debug.Log("刷新记录");
        }
        Debug.Log("bestTime" + GameData.BestTime + "overTime" + GameData.OverTimeFloat);

        BestTime.text = XLocalization.Get("BEST TIME:")+GameData.SetOverUITime(GameData.BestTime);
        // The Chinese font and position reset apply only when a UIManager instance exists;
        // otherwise the best-time text keeps its scene styling.
        if ((Language.language.Lan == "zh") && (UIManager.manager) != null)
        {
            BestTime.font = UIManager.manager.ChinesePalaceFont;
            BestTime.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }
        TheTime.text = GameData.formatTime(GameData.OverTimeFloat);

        CellInfo.text = "********************";
    }

    public void copyButton()
    {
        UIManager.manager.ToastPanel.SetActive(true);
        UIManager.manager.ToastPanel.GetComponent<ToastScript>().SetPanelUI(UIManager.manager.ToastTure,"复制成功");
    }

    //分享按钮
    public void ShareButton()
    {
        // The share result is ignored.
        Singleton<SDKController>.Instance.Share((bool success) =>
        {
        });
    }

    /// <summary>
    /// 动画队列
    /// </summary>

    public void ShowHidePanelAni()
    {
        ani.Play("GameOverHide");
    }



    public void Close_Panel()
    {
        gameObject.SetActive(false);
    }
}
