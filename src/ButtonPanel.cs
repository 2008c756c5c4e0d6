/*
 * Drives this panel's Animation: the entry clip plays on every enable, ShowHidePanelAni plays the
 * hide clip, and Close_Panel deactivates the object.
 */
using UnityEngine;

/// <summary>
/// 
/// 功能：按钮面板
/// 
/// </summary>
public class ButtonPanel : MonoBehaviour
{

    Animation ani;
    private void Awake()
    {
        ani = gameObject.GetComponent<Animation>();
    }

    private void OnEnable()
    {
        ani.Play("ButtonPanel");
    }

    public void ShowHidePanelAni()
    {
        ani.Play("ButtonPanelHide");
    }

    public void Close_Panel()
    {
        gameObject.SetActive(false);
    }


}
