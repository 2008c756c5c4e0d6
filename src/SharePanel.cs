/*
 * Fills the share summary screen from GameData each time it is enabled and passes the share button
 * on to the SDK controller.
 */
using UnityEngine;
using UnityEngine.UI;
public class SharePanel : MonoBehaviour {

    public GameObject[] star;
    public Sprite[] ModeSprite;
    public Text CellInfo;
    public Text Time;
    public Text Mode;
    public Image ModeImage;
    private static System.Action<bool> bj;

    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnEnable()
    {
        SetUIInfo();
    }
    public void SetUIInfo()
    {
        // Stars are shown up to and including the difficulty index, so difficulty value 2 shows
        // stars 0 to 2, three in all, matching the count picked on the difficulty panel.
        for (int i = 0; i < star.Length; i++)
        {
            if (i<=(int)GameData.gameDifficulty)
            {
                star[i].SetActive(true);
            }
            else
            {
                star[i].SetActive(false);
            }
        }
        
        CellInfo.text = "********************";
        Time.text = GameData.formatTime(GameData.OverTimeFloat);
        // Each board size sets its label and picks ModeSprite index 0, 1 or 2; any other mode
        // leaves the previous text and sprite in place.
        if (GameData.gameMode == GameMode.Palace4)
        {
            Mode.text = "四宫格";
            ModeImage.sprite = ModeSprite[0];
        }
        else if (GameData.gameMode == GameMode.Palace6)
        {
            Mode.text = "六宫格";
            ModeImage.sprite = ModeSprite[1];
        }
        else if (GameData.gameMode == GameMode.Palace9)
        {
            Mode.text = "九宫格";
            ModeImage.sprite = ModeSprite[2];
        }
    }
    public void SharebuttonOnClick()
    {
        // The callback ignores the success flag, so nothing on screen changes after sharing.
        Singleton<SDKController>.Instance.Share(delegate (bool success)
        {
        });
    }

}
