/*
 * Lets the player pick a difficulty as a star count. UIManager.manager.currentStartNum holds that
 * count, and every change goes through SetStarsImage, which writes GameData.gameDifficulty, swaps
 * the title sprite and size, and shows or hides the stars. Enabling the panel clears both share
 * flags and redraws it, and the plus and minus buttons step the count and redraw it.
 * PlayGameButton then starts a fresh game or opens the continue panel, and SharePkButton sets
 * share mode and starts cell creation.
 */
using UnityEngine;
using UnityEngine.UI;
public class SelectDifficultyPanel : MonoBehaviour {
    public GameObject[] stars;
    public Sprite[] DifficultSprite;
    public Image total;
    private Animation ani;

    void Awake()
    {
        ani = this.gameObject.GetComponent<Animation>();
    }
    private void OnEnable()
    {
        ani.Play("DifficultPanel");
        SourceBase.source.PlaySound(SourceBase.source.panelSlide);
        SetStarsImage();
        GameData.isShareMode = false;
        GameData.data.IsSharePk = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SetStarsImage()
    {
        // The enum is zero-based while the star count starts at 1, so 3 stars gives GameDifficulty
        // value 2, and DifficultSprite needs five entries for counts 1 to 5.
        GameData.gameDifficulty = (GameDifficulty)(UIManager.manager.currentStartNum - 1);
        total.sprite = DifficultSprite[UIManager.manager.currentStartNum - 1];

        // Counts 1 and 3 get a 320x75 title, and counts 2, 4 and 5 get 320x80; any other count
        // leaves the size unchanged.
        switch (UIManager.manager.currentStartNum)
        {
            case 1:
                total.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(320, 75);
                break;
            case 2:
                total.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(320, 80);
                break;
            case 3:
                total.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(320, 75);
                break;
            case 4:
                total.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(320, 80);
                break;
            case 5:
                total.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(320, 80);
                break;
        }
        for (int i = 0; i < stars.Length; i++)
        {
            // Stars below the count are activated directly; stars at or above it are not
            // deactivated here but are asked to play their hide clip.
            if (i < UIManager.manager.currentStartNum)
            {
                stars[i].SetActive(true);

            }
            else
            {
               
                // Index i maps to component Star(i+1), so stars[1] must carry Star2 and so on up
                // to stars[4] with Star5. Index 0 has no case because the count never falls below
                // 1, so the first star is always active.
                switch (i)
                {
                    case 1:
                        // A null ani ends the whole method, not just this case, so every star
                        // after it is left as it was.
                        if (stars[i].GetComponent<Star2>().ani == null)
                        {
                            return;
                        }
                        // Skipping while any clip plays means repeated clicks do not restart a
                        // hide clip that is already running.
                        if (!stars[i].GetComponent<Star2>().ani.isPlaying)
                        {
                            stars[i].GetComponent<Star2>().ShowHidePanelAni();
                        }
                        break;
                    case 2:
                        if (stars[i].GetComponent<Star3>().ani == null)
                        {
                            return;
                        }
                        if (!stars[i].GetComponent<Star3>().ani.isPlaying)
                        {
                            stars[i].GetComponent<Star3>().ShowHidePanelAni();
                        }
                        break;
                    case 3:
                        if (stars[i].GetComponent<Star4>().ani == null)
                        {
                            return;
                        }
                        if (!stars[i].GetComponent<Star4>().ani.isPlaying)
                        {
                            stars[i].GetComponent<Star4>().ShowHidePanelAni();
                        }
                        break;
                    case 4:
                        if (stars[i].GetComponent<Star5>().ani == null)
                        {
                            return;
                        }
                        if (!stars[i].GetComponent<Star5>().ani.isPlaying)
                        {
                            stars[i].GetComponent<Star5>().ShowHidePanelAni();
                        }
                        break;
                }

            }
        }
    }
    public void AddStarNum()
    {
        // Example: at 5 stars the count becomes 6, is clamped back to 5 and no click sound plays,
        // but SetStarsImage still runs.
        UIManager.manager.currentStartNum++;
        if (UIManager.manager.currentStartNum > 5)
        {
            UIManager.manager.currentStartNum = 5;

        }
        else
        {
            SourceBase.source.PlaySound(SourceBase.source.Star);
        }
        SetStarsImage();
        
    }


    public void MinusStarNum()
    {
        // Mirrors AddStarNum: 1 is the floor, and the sound plays only when the count actually
        // dropped.
        UIManager.manager.currentStartNum--;
        if (UIManager.manager.currentStartNum < 1)
        {
            UIManager.manager.currentStartNum = 1;
        }
        else
        {
            SourceBase.source.PlaySound(SourceBase.source.Star);
        }
        SetStarsImage();
    }

    public void PlayGameButton()
    {
        Debug.Log("获取数据" + GameData.gameMode.ToString() + PlayerPrefs.GetString(GameData.gameMode.ToString() + "GameInfo", "0") + "GameInfo  :" + PlayerPrefs.GetString(GameData.gameMode.ToString() + PlayerPrefs.GetString(GameData.gameMode.ToString() + "GameInfo", "0") + "GameInfo", "null"));
        // The key is the mode name plus "GameInfo". A stored "0", which is also the default when
        // the key is absent, starts a new game. Any other value opens the continue panel, which
        // must be activated before its SetUIInfo runs.
        if (PlayerPrefs.GetString(GameData.gameMode.ToString() + "GameInfo", "0") == "0")
        {
            UIManager.manager.StartGameButton();
        }
        else
        {
            UIManager.manager.ContinuePanel.SetActive(true);
            UIManager.manager.ContinuePanel.GetComponent<ContinuePanel>().SetUIInfo();
        }
    }

    public void SeedButton()
    {
        UIManager.manager.InvitedPanel.SetActive(true);
    }
    public void ShowHidePanelAni()
	{
		ani.Play("DifficultHideToMenu");
	}
    public void ShowStartHidePanelAni()
    {
        ani.Play("DifficultHide");
    }
    public void Close_Panel()
    {
        this.gameObject.SetActive(false);
    }

    public void SharePkButton()
    {
        SourceBase.source.PlaySound(SourceBase.source.MenuClick);
        // Both share flags are set here and cleared again by OnEnable the next time the panel
        // opens.
        GameData.isShareMode = true;
        GameData.data.IsSharePk = true;
        UIManager.manager.LoadingPanel.SetActive(true);
        GameManager.manager.StartCreatCellCoroutine();
    }
}
