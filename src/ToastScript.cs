/*
 * SetPanelUI fills the icon and text and restarts the 1.5-second timer, so repeated calls extend
 * the display; it does not activate the object itself.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示框：显示图标和文字，1.5秒后自动隐藏
/// </summary>
public class ToastScript : MonoBehaviour {
    public Image ToastImage;
    public Text ToastText;

    public void SetPanelUI(Sprite sprite, string text) {
        ToastImage.sprite = sprite;
        ToastText.text = text;
        CancelInvoke("HidePanel");
        Invoke("HidePanel", 1.5f);
    }

    void HidePanel() {
        gameObject.SetActive(false);
    }
}
