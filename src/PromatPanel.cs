/*
 * Shows a pop-up prompt. It picks the Chinese or English label from the current language, plays
 * its eject clip and sound on each enable, and displays a localized message whose font follows the
 * language.
 */
using UnityEngine;
using UnityEngine.UI;
public class PromatPanel : MonoBehaviour {
    public Text PromatDescribe;    

    public GameObject EnglishLabel;//英文显示面板
    public GameObject ChineseLabel;//中文显示面板
 
    private Animation ani;

    void Awake()
    {
        ani = this.gameObject.GetComponent<Animation>();  
    }
    // Use this for initialization
    void Start() {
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
    private void OnEnable()
    {
        ani.Play("PromatPanel");
        SourceBase.source.PlaySound(SourceBase.source.panelEject);
    }
    // Update is called once per frame
    void Update () {
		
	}
    /// <summary>
    /// Takes a localization key rather than final text; XLocalization.Get resolves it, and the font
    /// is swapped so Chinese and English each render with their own face.
    /// </summary>
    public void SetDescribe(string des)
    {
        PromatDescribe.text = XLocalization.Get(des);

        if (Language.language.Lan == "zh")
        {
            PromatDescribe.font = UIManager.manager.ChinesePalaceFont;
        }
        else {
            PromatDescribe.font = UIManager.manager.EnglishFont;
        }
    }
    public void ShowHidePanelAni()
    {
        ani.Play("PromatPanelHide");

    }
    public void Close_Panel()
    {
        this.gameObject.SetActive(false);

    }
}
