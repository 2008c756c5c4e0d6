/*
 * Shows the shop panel with the language label that matches the current language, and plays its
 * open clip and sound on enable. It also sets Time.timeScale through PauseGame and Close_Panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShopPanel : MonoBehaviour {
	private Animation ani;

    public GameObject EnglishLabel;//英文显示面板
    public GameObject ChineseLabel;//中文显示面板

    // Use this for initialization
    void Start () {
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
    }

	void Awake()
	{
		ani = this.transform.GetComponent<Animation>();

	}
	void OnEnable()
	{
		ani.Play("ShopPanel");
		SourceBase.source.PlaySound(SourceBase.source.panelEject);
	}
	// Update is called once per frame
	void Update () {
		
	}
	public void  ShowHidePanelAni(){

		ani.Play("ShopHide");

	}
	public void Close_Panel()
	{
        // Restores normal time before hiding, undoing PauseGame; opening the panel does not pause
        // by itself, so time stops only if PauseGame was called.
        Time.timeScale = 1f;
        this.gameObject.SetActive(false);

	}
    public void PauseGame()
    {
        Time.timeScale = 0f;
    }
}
