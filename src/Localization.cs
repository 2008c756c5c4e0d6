/*
 * Detects the device language at Awake, loads every language block from an XML text asset into a
 * per-language dictionary, then reports the chosen code through a static event. Lookups try the
 * current language, then English, then return an empty string. The event fires inside Awake, so
 * listeners must subscribe to the static event before this component wakes.
 */
using UnityEngine;
using QuateRo;

/// <summary>
/// 本地化脚本
/// </summary>
public class Localization : Singleton<Localization> {

    /// <summary>
    /// 语言文件
    /// </summary>
    public TextAsset localization;

    public delegate void LocalizationEvent(string str);
    public static event LocalizationEvent OnGetSystemLanguage;

    private string _curLanguage = "en";
    /// <summary>
    /// 当前语言
    /// </summary>
    public string curLanguage { get { return _curLanguage; } }

    /// <summary>
    /// 当前语言的本地化字典
    /// </summary>
    System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> localizationDic = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>();

    void Awake()
    {
        Init();
    }

    #region main function
    private void Init()
    {
        //获取系统语言
        _curLanguage = GetSystemLanguage();
        //解析语言文件
        ParseLocalizationXML(localization);
        if(OnGetSystemLanguage!=null)OnGetSystemLanguage(curLanguage);
    }

    /// <summary>
    /// 获取系统语言
    /// </summary>
    /// <returns></returns>
    private string GetSystemLanguage()
    {
        // Maps to two-letter codes: all three Chinese variants become "zh", and any language not
        // listed becomes "en".
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
                return "zh";
            case SystemLanguage.ChineseSimplified:
                return "zh";
            case SystemLanguage.ChineseTraditional:
                return "zh";
            case SystemLanguage.English:
                return "en";
            case SystemLanguage.Japanese:
                return "ja";
            case SystemLanguage.Korean:
                return "ko";
            case SystemLanguage.French:
                return "fr";
            case SystemLanguage.German:
                return "de";
            case SystemLanguage.Italian:
                return "it";
            case SystemLanguage.Spanish:
                return "es";
            default:
                return "en";
        }
    }

    #endregion

    #region public
    /// <summary>
    /// 根据ID获得当前语言的本地化文本
    /// </summary>
    /// <param name="localization_id"></param>
    /// <returns></returns>
    public string GetLocalizationText(string localization_id)
    {
        string localizationText = string.Empty;
        // The indexer throws KeyNotFoundException if the XML has no block for the current
        // language, or none at all when parsing was skipped. TryGetValue leaves null for a missing
        // ID, which is why the checks below test for null.
        localizationDic[curLanguage].TryGetValue(localization_id, out localizationText);
        if (localizationText == null || localizationText == string.Empty)
        {
            // English is the fallback, so the file is expected to contain an "en" block.
            localizationDic["en"].TryGetValue(localization_id, out localizationText);
        }
        // Missing in both languages: the method logs and uses an empty string, so the replace
        // below never sees null. A stored literal backslash-n, as in Hi\nThere, comes out on two
        // lines.
        if (localizationText == null || localizationText == string.Empty)
        {
            Debug.LogError("缺少本地化文件ID: " + localization_id);
            localizationText = string.Empty;
        }
        //转换换行
        localizationText = localizationText.Replace("\\n", System.Environment.NewLine);
        return localizationText;
    }

    /// <summary>
    /// 根据字体类型获得字体
    /// </summary>
    /// <param name="fontType"></param>
    /// <returns></returns>
    public Font GetFont(FontType fontType)
    {
        switch (fontType)
        {
            case FontType.Chinese:
                return null;
            case FontType.English:
                return null;
            default:
                return null;
        }
    }

    /// <summary>
    /// 解析xml格式的localization文件，将其中的值赋值到字典localizationDic中
    /// </summary>
    /// <param name="localeText"></param>
    private void ParseLocalizationXML(TextAsset localeText)
    {
        if (localeText == null)
        {
            Debug.LogError ("语言文件为空");
            return;
        }
        string content = localeText.text;
        XMLReader r = new XMLReader();
        // Takes the first child of the parse result as the root. Each of its children is one
        // language, keyed by its id attribute, and each grandchild maps a tag name to its CDATA
        // text.
        XMLNode xmlNode = r.read(content).children[0] as XMLNode;
        foreach (XMLNode langNode in xmlNode.children)//解析zh,en
        {
            System.Collections.Generic.Dictionary<string, string> textDic = new System.Collections.Generic.Dictionary<string, string>();
            foreach (XMLNode contentNode in langNode.children)//解析object1,object2
            {
                // Dictionary.Add throws on a repeated tag within one language, and below on a
                // repeated language id.
                textDic.Add(contentNode.tagName, contentNode.cdata);
            }
            localizationDic.Add(langNode.attributes["id"], textDic);
        }
    }

    public bool IsChinese()
    {
        // True for every Chinese variant, because GetSystemLanguage folds them all into "zh".
        return curLanguage == "zh";
    }

    #endregion
}
