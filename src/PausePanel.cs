using UnityEngine;
using UnityEngine.UI;

public class PausePanel : MonoBehaviour {

    public GameObject EnglishLabel;//英文显示面板
    public GameObject ChineseLabel;//中文显示面板

    // Use this for initialization
    void Start () {
		if(Language.language.Lan == "zh")
        {
            ChineseLabel.SetActive(true);
            EnglishLabel.SetActive(false);
        }
        else
        {
            ChineseLabel.SetActive(false);
            EnglishLabel.SetActive(true);
        }
	}
    void OnEnable(){
        GameData.gameState = GameState.pause;

    }
	// Update is called once per frame
	void Update () {
		
	}
}
