/*
 * Static HTTP helpers built on HttpWebRequest, plus a few random ID generators. HttpGet and
 * HttpPost_Dic block the caller, while AsyncHttpGet runs the same GET on a new thread and passes
 * the body to a callback on that thread. All three catch exceptions, log an error and yield an
 * empty string, so a caller cannot tell a failure from an empty body. GetDicStringFormat builds
 * the query or form string that each of them sends.
 */
using UnityEngine;
using System.Net;
using System.Threading;
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;

public class HttpUtils : MonoBehaviour
{
    
    private static string GetGuid()
    {
        return Guid.NewGuid().ToString();
    }


    public static string GuidTo16String()
    {
        // Multiplies (byte + 1) over all 16 GUID bytes. In an unchecked context the long product
        // wraps; the current tick count is then subtracted and the result written in lowercase
        // hex.
        long i = 1;
        foreach (byte b in Guid.NewGuid().ToByteArray())
            i *= b + 1;
        return string.Format("{0:x}", i - DateTime.Now.Ticks);
    }

    // 可以用来当ID
    public static long GuidToLongID()
    {
        byte[] buffer = Guid.NewGuid().ToByteArray();
        // Takes the first 8 of the GUID's 16 bytes, so the ID can be negative.
        return BitConverter.ToInt64(buffer, 0);
    }

    public static string HttpGet(string url, Dictionary<string, string> paramsDic)
    {
        string result = string.Empty;
        try
        {
            // Parameters are appended as a query string only when the dictionary is non-null and
            // has entries.
            if (paramsDic != null && paramsDic.Count != 0)
            {
                string tParamsString = GetDicStringFormat(paramsDic);
                url += "?" + tParamsString;
            }
            Debug.Log("HttpGet URL:" + url);

            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            request.Method = "GET";
            request.ContentType = "text/html;charset=UTF-8;";

            HttpWebResponse response = request.GetResponse() as HttpWebResponse;
            Stream tResponseStream = response.GetResponseStream();
            StreamReader tStreamReader = new StreamReader(tResponseStream, Encoding.GetEncoding("utf-8"));
            result = tStreamReader.ReadToEnd();
            tStreamReader.Close();
            response.Close();
        }
        catch
        {
            Debug.LogError("网络异常(HttpGet)");
        }
        return result;
    }

    public static string HttpPost_Dic(string Url, Dictionary<string, string> paramsDic )
    {
        string result =string.Empty ;
        try
        {
            // There is no null check here; a null dictionary throws during formatting and ends in
            // the catch with an empty result.
            string tParamsString = GetDicStringFormat(paramsDic);
            Debug.Log("发送请求信息:"+tParamsString);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // Sends form data over HTTP/1.0. ContentLength must be set from the UTF-8 byte count
            // before the request stream is opened.
            request.ProtocolVersion = HttpVersion.Version10;

            byte[] paramBytes = Encoding.UTF8.GetBytes(tParamsString);
            request.ContentLength = paramBytes.Length;
            Stream tRequestStream = request.GetRequestStream();
            tRequestStream.Write(paramBytes, 0, paramBytes.Length);

            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream tResponseStream = response.GetResponseStream();
            StreamReader responseSR = new StreamReader(tResponseStream, Encoding.GetEncoding("utf-8"));
            result = responseSR.ReadToEnd();
            responseSR.Close();
            tResponseStream.Close();
        }
        catch 
        {
            Debug.LogError("网络异常(HttpPost_Dic)");
        }
        return result;
    }
    
    public static void AsyncHttpGet(string url, Dictionary<string, string> paramsDic,Action<string> callback)
    {
        // Each call starts its own thread and the callback runs on it, so callers must move to
        // Unity's main thread before touching Unity objects.
        Thread thread = new Thread(() =>
        {
            string result = string.Empty;
            try
            {
                if (paramsDic != null && paramsDic.Count != 0)
                {
                    string tParamsString = GetDicStringFormat(paramsDic);
                    url += "?" + tParamsString;
                }
                Debug.Log("HttpGet URL:" + url);

                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                request.Method = "GET";
                request.ContentType = "text/html;charset=UTF-8;";

                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                Stream tResponseStream = response.GetResponseStream();
                StreamReader tStreamReader = new StreamReader(tResponseStream, Encoding.GetEncoding("utf-8"));
                result = tStreamReader.ReadToEnd();
                tStreamReader.Close();
                response.Close();
            }
            catch
            {
                Debug.LogError("网络异常(HttpGet)");
            }
            // Reached after both success and failure, so the callback runs once per call and gets
            // an empty string after an error.
            callback(result);
        });
        thread.Start();
    }

    /// <summary>
    /// Only values are escaped; keys go in raw. For example, {a: "x y", b: "1"} gives
    /// "a=x%20y&amp;b=1", with pairs joined in the dictionary's enumeration order. An empty
    /// dictionary gives an empty string.
    /// </summary>
    public static string GetDicStringFormat(Dictionary<string, string> paramsDic)
    {
        string paramString = string.Empty;

        bool hasFirstParam = false;
        foreach (KeyValuePair<string, string> pair in paramsDic)
        {
            if (hasFirstParam)
            {
                paramString += "&";
            }
            else
            {
                hasFirstParam = true;
            }
            paramString += (pair.Key + "=" + Uri.EscapeDataString(pair.Value));
        }

        return paramString;
    }
}
