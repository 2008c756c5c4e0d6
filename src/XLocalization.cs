/*
 * Loads a tab-separated table lazily on the first Get and returns text for the current language.
 * An unknown key comes back unchanged, and any language other than Chinese reads the English
 * column.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 脚本中文本的本地化，表格为Resources/XLocalization.txt：
/// 每行 key[Tab]English[Tab]Chinese，#开头为注释，文本中的\n为换行
/// </summary>
public class XLocalization {

    //当前语言："English" 或 "Chinese"，由Language设置
    public static string language = "English";

    private static Dictionary<string, string[]> table;

    public static string Get(string key) {
        if(table == null) {
            LoadTable();
        }
        string[] texts;
        if(!table.TryGetValue(key, out texts)) {
            return key;
        }
        return language == "Chinese" ? texts[1] : texts[0];
    }

    private static void LoadTable() {
        table = new Dictionary<string, string[]>();
        TextAsset asset = Resources.Load("XLocalization") as TextAsset;
        // Splitting on \n and then trimming \r accepts both LF and CRLF files.
        string[] lines = asset.text.Split('\n');
        foreach(string line in lines) {
            string tLine = line.TrimEnd('\r');
            if(tLine == string.Empty || tLine.StartsWith("#")) { continue; }
            string[] parts = tLine.Split('\t');
            // A line with fewer than three tab-separated fields throws IndexOutOfRangeException,
            // and a repeated key keeps the later line.
            table[parts[0]] = new string[] { parts[1].Replace("\\n", "\n"), parts[2].Replace("\\n", "\n") };
        }
    }
}
