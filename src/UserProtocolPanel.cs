/*
 * Shows the user agreement panel with the Chinese or English label from the current language, and
 * plays its slide clip and sound each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class UserProtocolPanel : MonoBehaviour {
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
        ani = this.gameObject.GetComponent<Animation>();
    }
    private void OnEnable()
    {
        ani.Play("ProtocolPanel");
        SourceBase.source.PlaySound(SourceBase.source.panelSlide);
    }
    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// Only starts the hide clip; Close_Panel does the actual deactivation.
    /// </summary>
    public void ShowHidePanelAni()
    {
        ani.Play("ProtocolHide");
    }
    public void Close_Panel()
    {
        this.gameObject.SetActive(false);
      
    }
}
