/*
 * Once at Start, fills a UI Text on the same object, or a TextMesh if there is no Text, with the
 * localized string for localizationID. An empty ID leaves the text as it is, and later language
 * changes are not applied.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITextExtension : MonoBehaviour {

    public string localizationID;

    private void Start()
    {
        Initial();
    }

    /// <summary>
    /// 初始化时检查是否需要本地化文本
    /// </summary>
    void Initial()
    {
        CheckLocalization();
    }

    void CheckLocalization()
    {
        if (string.IsNullOrEmpty(localizationID)){return;}

        //UI Text
        if (GetComponent<Text>() != null)
        {
            GetComponent<Text>().text = Localization.Instance.GetLocalizationText(localizationID);
        }
        //TextMesh
        else if (GetComponent<TextMesh>() != null)
        {
            GetComponent<TextMesh>().text = Localization.Instance.GetLocalizationText(localizationID);
        }
    }
}
