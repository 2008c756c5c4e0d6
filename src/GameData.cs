/*
 * Holds the game's global state as static fields that are read across the program, and persists
 * part of it through PlayerPrefs. Start registers the instance in data, classifies the screen
 * shape into a Model, then loads volume, hint and star counts and performs the daily challenge
 * reset. Hint and star changes are written to PlayerPrefs at once. Volume settings are written
 * only when SetVolumeToPre runs, which also pushes them to SourceBase and MusicBase. Time helpers
 * convert between milliseconds, "mm:ss" strings and seconds.
 */
using UnityEngine;
using System;

/// <summary>
/// 游戏数据，保存一些全局数据、
/// 
/// </summary>
public class GameData : MonoBehaviour {
    public static GameData data;

    [Header("GameDataInfo")]
    public static Model model;
    public static GameMode gameMode= GameMode.Palace9;
    public static GameDifficulty gameDifficulty=GameDifficulty.Start4;
    public static OperationMode operationMode;

    public static int SpaceNum;//挖空格子个数
    public static string SeedNumber = "400001";
    public static bool GameIsPlaying = false;
    public static bool GameIsChallenge;
    public static bool ChallengeIsNew;
    public static GameState gameState;//游戏状态

    public static int HintNum;
    public static int StarNum;

    public static float OverTimeFloat;
    public static float BestTime = 0;

    public static float SourceVolume = 1;
    public static float MusicVolume = 1;
    /// <summary>
    /// Kept as the text "true" or "false" because SourceBase and MusicBase pass it to bool.Parse,
    /// which throws on anything else.
    /// </summary>
    public static string GameIsMute="false";
    public static bool isPromat;
    public int MovesTimes;

    public static string CellNum;

    public static bool IsLocalGame;
    public static bool isShareMode;

    public static bool IsGuidingMode;

    [Header("FileGameInfo")]
    public GameMode File_gameMode=GameMode.Palace4;
    public GameDifficulty File_gameDifficulty;
    public float File_gameTime;
    public int[,] File_startingGrid;
    public int[,] File_gridValue;
    public int[,] File_NowGrid;
    public FileJudgData[] File_JudgInfo;

    //实时游戏信息
    [Header("CellInfo")]
    public GameMode Cell_mode = GameMode.Palace4;
    public int[,] Cell_gridValue;
    public int[,] Cell_startingGrid;

    public GameDifficulty Cell_difficulty;
    public bool CellIsTure;
    public bool IsSharePk;

    // Use this for initialization
    void Start() {
        data = this;
        GetModel();
		LoadLocalData ();
    }

    // Update is called once per frame
    void Update() {
    }

	/// <summary>
	/// Volume is loaded first, then hint/star counts, then the challenge date check.
	/// </summary>
	public void LoadLocalData(){
		LoadVolumeFromPre ();
        loadUserInfo ();
        loadLastChallengeDate();
	}
	public void SetLocalData(){
		SetVolumeToPre();
	}

    public void loadUserInfo ()
    {
		HintNum = PlayerPrefs.GetInt ("HintNum", 0);
		StarNum = PlayerPrefs.GetInt("StarNum",0);
    }

    /// <summary>
    /// Compares "year/month/day" without zero padding against the stored date. On a new day it
    /// blanks the challenge record only for the current mode and difficulty key (with the defaults,
    /// "Palace9Start4ChallengeInfo"), then stores today's date so later loads that day skip the
    /// reset.
    /// </summary>
    public void loadLastChallengeDate()
    {
        string date = PlayerPrefs.GetString("LastChallengeDate", "null");
        string thisDate = System.DateTime.Now.Year.ToString() + "/" + System.DateTime.Now.Month.ToString() + "/" + System.DateTime.Now.Day.ToString();
        Debug.Log("LastChallengeDate"+date+ "   ThisChallengeDate" + thisDate);
        if (thisDate != date)
        {
            PlayerPrefs.SetString(gameMode.ToString() + gameDifficulty.ToString() + "ChallengeInfo", "null");
            Debug.Log("设置挑战本地文档为空");
        }
        PlayerPrefs.SetString("LastChallengeDate", thisDate);
    }

    /// <summary>
    /// A positive amount is reported as a buy, and zero or a negative amount as a use, passing the
    /// negative number through as is; the new total is saved immediately.
    /// </summary>
    public static void AddHintNum(int hint) {

        if(hint > 0) {
            UmengSDKManager.instance.UmengSDK_Buy("Hint", hint, 1);
        }   
        else {
            UmengSDKManager.instance.UmengSDK_USE("Hint", hint, 1);           
        }
        HintNum += hint;
        PlayerPrefs.SetInt("HintNum", HintNum);
    }
    public static void AddStarNum(int star) {
        StarNum += star;
        PlayerPrefs.SetInt("StarNum",StarNum);
    }


    /// <summary>
    /// Missing keys fall back to not muted and full volume for both sound and music.
    /// </summary>
    public void LoadVolumeFromPre() {
        GameIsMute = PlayerPrefs.GetString("GameIsMute", "false");
        SourceVolume = PlayerPrefs.GetFloat("SourceVolume",1);
        MusicVolume = PlayerPrefs.GetFloat("MusicVolume",1);
    }

    /// <summary>
    /// Saves the settings and then applies them to the sound-effect and music players, so both
    /// singletons must already exist.
    /// </summary>
    public void SetVolumeToPre() {
        PlayerPrefs.SetString("GameIsMute",GameIsMute);
        PlayerPrefs.SetFloat("SourceVolume",SourceVolume);
        PlayerPrefs.SetFloat("MusicVolume",MusicVolume);
        SourceBase.source.SetSourceVolum();
        MusicBase.music.SetMusicVolum();
    }

    /// <summary>
    /// Rounds height/width to two decimals and matches exact ratios: 1334/750 ≈ 1.7787 → 1.78 →
    /// iphone; 2048/1536 → 1.33 → ipad; 2436/1125 ≈ 2.17 → iphoneX. A ratio matching no branch,
    /// such as 1.70, leaves model unchanged.
    /// </summary>
    public void GetModel()
    {
        /// iPhone(Retina,屏幕倍率为2) 640 * 960
        /// iPhone3,4(Retina3.5，屏幕倍率为2)  640 * 960
        /// iPhone5,6(Retina4.0,屏幕倍率为2)  640 * 1136
        /// iPhone 7,8(Retina4.7，屏幕倍率为2)  750 * 1334
        /// iPhone6,7,8 Plus(Retina5.5，屏幕倍率为3)  1125 * 1920
        /// iPhone X(Retina5.85，屏幕倍率为3)  1125 * 2436
        float rateFloat = (float)Screen.height / Screen.width;
        rateFloat = (float)System.Math.Round(rateFloat, 2);//四舍五入保留2位小数
        if (rateFloat == 1.6f)//[3:5]
        {
            model = Model.iphone;
        }
        else if (rateFloat == 1.78f)//[9:16] iPhone5 5s 6 6s 7 8  640 * 1136   750 * 1334
        {
            model = Model.iphone;//750 * 1334
        }
        else if (rateFloat == 1.5f)
        {
            model = Model.iphone;
        }
        else if (rateFloat == 1.33f)//[3:4] ipad
        {
            model = Model.ipad;//1536 * 2048         
        }
        else if (rateFloat == 1.67f)///[1080:1794]   /[5:9]  vivo y55
        {
            model = Model.iphone;

        }
        else if (rateFloat == 1.25f)
        {
            model = Model.ipad;
        }
        else if (rateFloat >= 2f)//[11:24]
        {
            model = Model.iphoneX;
        }

        
    }

    /// <summary>
    /// Turns "mm:ss" into seconds, for example "02:05" → 125; a string without a colon or with
    /// non-numeric parts throws.
    /// </summary>
    public void TimeToSecond(string time)
    {
        string[] str = time.Split(':');
        OverTimeFloat = int.Parse(str[0]) * 60 + int.Parse(str[1]);
    }

    // 毫秒到标准时分秒格式
    public static string formatTime(float iMillisec)
    {
        // OverTimeFloat receives the raw millisecond value here.
        OverTimeFloat = iMillisec;
        TimeSpan timeSp = TimeSpan.FromMilliseconds(iMillisec);
        // Minutes are not wrapped at an hour: 125000 ms gives "02:05", and 90 minutes gives
        // "90:00".
        return string.Format("{0:D2}:{1:D2}", (int)timeSp.TotalMinutes, timeSp.Seconds);
    }

    /// <summary>
    /// Same format as formatTime without writing OverTimeFloat.
    /// </summary>
    public static string SetOverUITime(float iMillisec)
    {
        TimeSpan timeSp = TimeSpan.FromMilliseconds(iMillisec);
        return string.Format("{0:D2}:{1:D2}", (int)timeSp.TotalMinutes, timeSp.Seconds);
    }

    /// <summary>
    /// Compares the long side with the short side, so orientation does not matter; 1080×2160 gives
    /// 2.0 and returns true.
    /// </summary>
    public static bool IsAndroid()
    {
        var h =(float)(Screen.height > Screen.width ? Screen.height : Screen.width);
        var w =(float)( Screen.height > Screen.width ? Screen.width : Screen.height);
        return h / w >= 2f ? true : false;
    }
}
