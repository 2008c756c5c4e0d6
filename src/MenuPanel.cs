/*
 * Drives the main menu panel. Each time it is enabled it replays its slide-in clip and sound, sets
 * the shared GameData back to the non-challenge menu state and, when push data is ready, fills one
 * of two promo slots. Disabling it asks Language.language to refresh its game info.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuPanel : MonoBehaviour {
    private Animation ani;
    public GameObject Stone1;
    public GameObject Stone5;
    public GameObject Push5;
    public GameObject Push1;
    void Awake()
    {
        ani = transform.GetComponent<Animation>();     
    }
    void OnEnable()
    {
        ani.Play("MenuPanel");
        SourceBase.source.PlaySound(SourceBase.source.panelSlide);
        GameData.gameState = GameState.menu;
        GameData.GameIsChallenge = false;
        // Both push slots are hidden first, so at most one is visible, and none is visible when
        // the push check below fails.
        Push1.SetActive(false);
        Push5.SetActive(false);
        if (Language.PushInitIsOk && Language.language.PushGameInfos.gameId != null)
        {
            // Random.Range with int bounds excludes the upper bound, so gameIndex is 0 or 1 with
            // even odds: 0 fills slot 1 and 1 fills slot 5.
            int gameIndex = Random.Range(0, 2);
            if (gameIndex == 0)
            {
                Push1.SetActive(true);
                Push1.GetComponent<Image>().sprite = Language.language.PushGameIcon;
                Stone1.GetComponent<Stone1>().GameId = Language.language.PushGameInfos.gameId;
            }
            else if (gameIndex == 1)
            {
                Push5.SetActive(true);
                Push5.GetComponent<Image>().sprite = Language.language.PushGameIcon;
                Stone5.GetComponent<Stone5>().GameId = Language.language.PushGameInfos.gameId;
            }
            // Both stones are activated whenever push data exists, but only the chosen one
            // receives the game id.
            Stone1.SetActive(true);
            Stone5.SetActive(true);
        }      
    }
	void Update () {
		
	}

    public void ShowHidePanelAni()
    {
        ani.Play("MenuPanelHide");
    }
    public void Close_MenuPanel()
    {
        this.gameObject.SetActive(false);
    }
    private void OnDisable()
    {
        Language.language.GetShowGameInfo();
    }
}

/// <summary>
/// Serializable, so its icon and URL can be set in the Inspector wherever it is used as a field.
/// </summary>
[System.Serializable]
public class GameInfo
{
    public Sprite GameIcon;
    public string GameURL;
}
