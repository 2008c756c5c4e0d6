/*
 * Loads the game's online parameters. Defaults are set at Awake so lookups work at once. A
 * background GET then replaces them with the server list, the PlayerPrefs cache, or the defaults
 * again. A parsed server response is written back to the cache for the next start. Lookups scan
 * the current list by name and return a caller-supplied default when the name is missing or, for
 * the integer versions, unparseable.
 */
using UnityEngine;
using QuateRo;
using LitJson;
using Operation.DGParam.Manager;

public class DGParamManager : Singleton<DGParamManager> {

    private DGParamsData paramsData;

    void Awake(){
        // Set before the request, so GetParam calls made before the reply arrives still find
        // values.
        paramsData = GetDefaultParams();
        InitialParams();
    }

    private void InitialParams()
    {
        HttpUtils.AsyncHttpGet(ParamsDefine.DGPARAMS_URL, null, delegate (string cbString)
        {
            // AsyncHttpGet calls back on its worker thread, so the work moves to the main thread,
            // where PlayerPrefs and paramsData are used.
            UFThreadLoom.QueueOnMainThread(()=>{
                DGParamsData tData = null;
                // AsyncHttpGet turns any network failure into an empty string, so this branch
                // falls back to the cached copy.
                if (cbString == string.Empty)
                {
                    tData = GetParamsFromLocal();
                }
                else
                {
                    try
                    {
                        tData = JsonMapper.ToObject<DGParamsData>(cbString);
                        if (tData != null)
                        {
                            // Only a response that parsed is cached, so a body that throws during
                            // parsing never overwrites the stored copy.
                            SaveParamsToLocal(tData);
                        }
                    }
                    catch
                    {
                        tData = GetParamsFromLocal();
                    }
                }
                // If neither the server nor the cache yields data, the built-in defaults are used
                // again.
                if (tData == null)
                {
                    paramsData = GetDefaultParams();
                }
                else
                {
                    paramsData = tData;
                }

                string log = "获取在线参数:";
                foreach (DGParamUnit unit in paramsData.dataList)
                {
                    log += " || " + unit.name + " : " + unit.value;
                }
                Debug.Log(log);
            });
        });
    }

    public string GetParam(string pType, string defaultVal = "")
    {
        // Linear scan; if names repeat, the first entry wins.
        foreach (DGParamUnit unit in paramsData.dataList)
        {
            if (unit.name == pType)
            {
                return unit.value;
            }
        }
        Debug.Log("在线参数列表中无该值=>"+pType);
        return defaultVal;
    }

    public string GetParam(DGParamsType pType, string defaultVal = "")
    {
        foreach (DGParamUnit unit in paramsData.dataList)
        {
            // Matches on the enum member's name; for example, DGParamsType.InterCount looks for
            // the entry named InterCount.
            if (unit.name == pType.ToString())
            {
                return unit.value;
            }
        }
        Debug.Log("在线参数列表中无该值=>" + pType.ToString());
        return defaultVal;
    }

    public int GetParam_Int(string pType, int defaultVal = -1)
    {
        foreach (DGParamUnit unit in paramsData.dataList)
        {
            if (unit.name == pType)
            {
                int value;
                // A name that exists with a non-integer value returns the default at once, without
                // checking later entries. For example, "2" gives 2, while "abc" gives -1 unless
                // another default is passed.
                if (int.TryParse(unit.value, out value))
                {
                    return value;
                }
                else
                {
                    Debug.Log("在线参数格式错误=>" + pType);
                    return defaultVal;
                }
            }
        }
        Debug.Log("在线参数列表中无该值=>" + pType);
        return defaultVal;
    }

    public int GetParam_Int(DGParamsType pType, int defaultVal = -1)
    {
        foreach (DGParamUnit unit in paramsData.dataList)
        {
            if (unit.name == pType.ToString())
            {
                int value;
                if (int.TryParse(unit.value, out value))
                {
                    return value;
                }
                else
                {
                    Debug.Log("在线参数格式错误=>" + pType.ToString());
                    return defaultVal;
                }
            }
        }
        Debug.Log("在线参数列表中无该值=>" + pType.ToString());
        return defaultVal;
    }

    /// <summary>
    /// Every value is "1" except ZYVersion "1.0" and InterCount "2"; GetParam_Int on ZYVersion
    /// therefore fails TryParse and returns its default.
    /// </summary>
    private DGParamsData GetDefaultParams()
    {
        DGParamsData pData=new DGParamsData();
        pData.dataList.Add(new DGParamUnit(DGParamsType.ZYVersion.ToString(), "1.0", string.Empty));
        pData.dataList.Add(new DGParamUnit(DGParamsType.ZYIrate.ToString(), "1", string.Empty));
        pData.dataList.Add(new DGParamUnit(DGParamsType.ZYBug.ToString(), "1", string.Empty));
        pData.dataList.Add(new DGParamUnit(DGParamsType.ZYAdgame.ToString(), "1", string.Empty));
        pData.dataList.Add(new DGParamUnit(DGParamsType.Inter_UnityAds.ToString(), "1", string.Empty));
        pData.dataList.Add(new DGParamUnit(DGParamsType.Inter_Admob.ToString(), "1", string.Empty));
        pData.dataList.Add(new DGParamUnit(DGParamsType.Inter_Vungle.ToString(), "1", string.Empty));
        pData.dataList.Add(new DGParamUnit(DGParamsType.Video_UnityAds.ToString(), "1", string.Empty));
        pData.dataList.Add(new DGParamUnit(DGParamsType.Video_Vungle.ToString(), "1", string.Empty));
        pData.dataList.Add(new DGParamUnit(DGParamsType.ShowBanner.ToString(), "1", string.Empty));
        pData.dataList.Add(new DGParamUnit(DGParamsType.InterCount.ToString(), "2", string.Empty));
        pData.dataList.Add(new DGParamUnit(DGParamsType.MiniProgram.ToString(), "1", string.Empty));
        pData.dataList.Add(new DGParamUnit(DGParamsType.VerifyMode.ToString(), "1", string.Empty));
        return pData;
    }

    /// <summary>
    /// Reads back the JSON that SaveParamsToLocal stored under the same key.
    /// </summary>
    private DGParamsData GetParamsFromLocal()
    {
        string paramString = PlayerPrefs.GetString(ParamsDefine.DGPARAMS_SAVE_STRING, string.Empty);
        DGParamsData pData = JsonMapper.ToObject<DGParamsData>(paramString);

        return pData;
    }
    private void SaveParamsToLocal(DGParamsData pData)
    {
        string paramString = JsonMapper.ToJson(pData);
        PlayerPrefs.SetString(ParamsDefine.DGPARAMS_SAVE_STRING, paramString);
        // Writes the preferences to disk now instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }
}
