/*
 * Adjusts effect and music volume. Each button moves a GameData volume by 0.1 within 0 to 1.
 * SetStrip then applies both volumes through SourceBase and MusicBase, calls
 * GameData.data.SetVolumeToPre and redraws the fill strips and speaker icons. The panel also shows
 * the language label that matches Language.language.Lan and plays its eject clip and sound when
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class SettingPanel : MonoBehaviour {
    public Image SourceStrip;
    public Image MusicStrip;
    public GameObject SourceImage1;
    public GameObject SourceImage2;
    public GameObject EnglishLabel;//英文显示面板
    public GameObject ChineseLabel;//中文显示面板
    private Animation ani;
    void Awake()
    {
        ani = this.gameObject.GetComponent<Animation>();
    }
    void Start()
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
    }
    private void OnEnable()
    {
        ani.Play("SettingPanel");
        SourceBase.source.PlaySound(SourceBase.source.panelEject);
        SetStrip();
    }
    // Update is called once per frame
    void Update () {
		
	}
    /// <summary>
    /// Runs on every enable as well as after each button, so the strips show values changed
    /// elsewhere before the panel opened.
    /// </summary>
    void SetStrip() {
        SourceBase.source.SetSourceVolum();
        MusicBase.music.SetMusicVolum();
        GameData.data.SetVolumeToPre();
        // Icon tiers for the effect volume: below 0.3 shows no wave image, 0.3 up to 0.6 shows
        // one, and 0.6 or more shows both; for example, 0.5 shows SourceImage1 only.
        if (GameData.SourceVolume<0.3f)
        {
            SourceImage1.SetActive(false);
            SourceImage2.SetActive(false);
        }
        else if (GameData.SourceVolume < 0.6f)
        {
            SourceImage1.SetActive(true);
            SourceImage2.SetActive(false);
        }
        else
        {
            SourceImage1.SetActive(true);
            SourceImage2.SetActive(true);
        }
        // fillAmount uses the same 0 to 1 range as the volumes, so no scaling is needed.
        SourceStrip.fillAmount = GameData.SourceVolume;
        MusicStrip.fillAmount = GameData.MusicVolume;       
    }
    public void SourcePlusOnClick() {

        // Clamped after the step: at 0.95 the sum 1.05 becomes 1.
        GameData.SourceVolume = GameData.SourceVolume + 0.1f;
        if (GameData.SourceVolume>=1.0f)
        {
            GameData.SourceVolume = 1.0f;
        }      
        SetStrip();
    }
    public void SourceMinusOnClick() {
        // Clamped at the floor: at 0.05 the result -0.05 becomes 0, which also hides both wave
        // icons.
        GameData.SourceVolume = GameData.SourceVolume - 0.1f;
        if (GameData.SourceVolume <= 0f)
        {
            GameData.SourceVolume = 0f;
        }
        SetStrip();
    }
    public void MusicPlusOnClick()
    {
        GameData.MusicVolume = GameData.MusicVolume + 0.1f;
        if (GameData.MusicVolume >= 1.0f)
        {
            GameData.MusicVolume = 1.0f;
        }
        SetStrip(); 

    }
    public void MusicMinusOnClick()
    {
        GameData.MusicVolume = GameData.MusicVolume - 0.1f;
        if (GameData.MusicVolume <= 0f)
        {
            GameData.MusicVolume = 0f;
        }
        SetStrip(); 
    }
    public void ShowHidePanelAni()
    {
        ani.Play("SettingHide");
    }
    public void Close_Panel()
    {
        this.gameObject.SetActive(false);
    }
}
