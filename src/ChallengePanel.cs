/*
 * Builds a sign-in calendar for the current month and gates one daily challenge game behind it.
 * Start creates one DateItem per day from the Prefabs/Item resource, reads each day's stored state
 * from PlayerPrefs and works out missed, today and future states from the current day. SetUIInfo
 * shows the star count and today's date, and switches the play button between its playable and
 * unplayable sprites. PlayButtonOnClick fixes the mode and difficulty, then either starts a new
 * game or opens the continue panel when a challenge save exists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 
/// 功能：挑战页面
/// 
/// </summary>
public class ChallengePanel : MonoBehaviour
{
    /// <summary>
    /// Overwritten in each Awake, so it points at the last ChallengePanel woken.
    /// </summary>
    public static ChallengePanel instance;
    //机关黑块的父物体
    public GameObject DateParent;

    public GameObject StarImage;

    //黑块脚本
    public DateItem[] dateItem;

    //签到状态下的Sign小图片
    public Sprite YesSignGround;
    public Sprite NoSignGround;
    public Sprite WillSignGround;
    public Sprite TodaySignGround;
    //开始签到按钮的状态
    public Sprite CanPlayGround;
    public Sprite CantPlayGround;
    //签到状态下的Sign小图片颜色
    public Color YesSignColor;
    public Color NoSignColor;
    public Color WillSignColor;
    public Color TodaySignColor;

    //签到状态下的Sign小图片阴影颜色
    public Shadow YesSignShadow1;
    public Shadow YesSignShadow2;
    public Shadow TodaySignShadow1;
    public Shadow TodaySignShadow2;

    //几号有签到机会
    private int TheMonthHaveDays;

    //总共签到的数量
    public Text StarNum;
    //今日DATE（A.D.年.月.号）
    public Text TodayDate;

    Animation ani;

    private void Awake()
    {
        instance = this;
        ani = gameObject.GetComponent<Animation>();
    }

    // Use this for initialization
    void Start()
    {
        //获得该月有多少天
        TheMonthHaveDays = getTheMonthHaveDays();
        //实例化Date及subdate，赋值信息
        AddDateItem();
    }

    /// <summary>
    /// Runs on every show. On the first activation it runs before Start, so SetUIInfo sees an
    /// unbuilt calendar here. GameIsChallenge is cleared here and set again only by
    /// PlayButtonOnClick.
    /// </summary>
    private void OnEnable()
    {
        ani.Play("ChallengePanel");
        SourceBase.source.PlaySound(SourceBase.source.panelSlide);
        GameData.GameIsChallenge = false;
        SetUIInfo();
    }

    // Update is called once per frame
    void Update()
    {

    }

    //获取本月有几天
    public int getTheMonthHaveDays()
    {
        // The result is always 28 to 31, which SetUIInfo relies on to tell a built calendar from
        // an empty array.
        return DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);
    }

    /// <summary>
    /// 实例化Date及subdate，赋值信息
    /// </summary>
    public void AddDateItem()
    {
        // Index i-1 holds day i, the mapping that PlayButtonOnClick and SetUIInfo use with
        // DateTime.Now.Day-1.
        dateItem = new DateItem[TheMonthHaveDays];
        for (int i = 1; i <= TheMonthHaveDays; i++)
        {
            GameObject DateItemObj = Instantiate(Resources.Load("Prefabs/Item"), DateParent.transform) as GameObject;
            DateItem item = DateItemObj.GetComponent<DateItem>();
            // Days are 1-based. A stored value other than WillSign or YesSign leaves itemState as
            // the prefab set it.
            item.Date = i;
            //获取信息是否签到
            string theDateState = PlayerPrefs.GetString(DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + i, DateItemState.WillSign.ToString());
            
            //判断是否签到,否默认将来可签到
            if (theDateState == DateItemState.WillSign.ToString())
            {
                //判断这个日期是否过去
                if(DateTime.Now.Day > i)
                {
                    // Example on the 10th: unsigned days 1 to 9 become NoSign, day 10 becomes
                    // TodaySign, and days 11 onward become WillSign.
                    item.itemState = DateItemState.NoSign;
                }
                else if(DateTime.Now.Day == i)//是否是今天
                {
                    item.itemState = DateItemState.TodaySign;
                }
                else
                {
                    //都不是，应该是将来 
                    item.itemState = DateItemState.WillSign;
                }
            }
            else if(theDateState == DateItemState.YesSign.ToString())
            {
                //记录过日期信息
                item.itemState = DateItemState.YesSign;
            }

            //赋值信息
            item.SetItemInfo();

            //将黑块挑战赋值
            dateItem[i - 1] = item;
        }
        //设置UI信息
       SetUIInfo();
    }


    //游玩按钮
    public void PlayButtonOnClick()
    {
        if (dateItem[DateTime.Now.Day-1].itemState == DateItemState.TodaySign)
        {
            //判断是否有记录
            GameData.gameMode = GameMode.Palace9;
            GameData.gameDifficulty = GameDifficulty.Start4;
            GameData.GameIsChallenge = true;
            Debug.Log("读档信息:\n" + PlayerPrefs.GetString(GameData.gameMode.ToString() + GameData.gameDifficulty.ToString() + "ChallengeInfo", "null"));
            // A missing key returns the default "null", meaning no saved challenge. In that case a
            // fresh game starts and the leaf and challenge panels play their hide clips.
            if (PlayerPrefs.GetString(GameData.gameMode.ToString() + GameData.gameDifficulty.ToString() + "ChallengeInfo", "null").Equals("null"))
            {
                GameManager.manager.StartGame();
                UIManager.manager.leafParent.GetComponent<LeafPanel>().ShowHidePanelAni();
                ShowStartHidePanelAni();
            }
            else
            {
                UIManager.manager.ContinuePanel.SetActive(true);
                UIManager.manager.ContinuePanel.GetComponent<ContinuePanel>().SetUIInfo();
            }
        }
        else
        {
            // When today is not TodaySign, for example because it is already signed, the button
            // switches to the unplayable sprite and the star hides, and no game starts.
            gameObject.transform.GetChild(0).Find("PlayButton").GetComponent<Image>().sprite = CantPlayGround;
            StarImage.SetActive(false);
            return;
        }
    }

    //刷新UI
    public void SetUIInfo()
    {
         StarNum.text = GameData.StarNum.ToString();
        TodayDate.text = "A.D."+DateTime.Now.Year+"."+DateTime.Now.Month+"."+DateTime.Now.Day;
        // Every month has at least 28 days, so a length over 20 happens only after AddDateItem has
        // filled the array. Before that, the button state is left alone.
        if (dateItem.Length > 20)
        {
            if (dateItem[DateTime.Now.Day - 1].itemState == DateItemState.TodaySign)
            {
                gameObject.transform.GetChild(0).Find("PlayButton").GetComponent<Image>().sprite = CanPlayGround;
                StarImage.SetActive(true);
            }
            else
            {
                gameObject.transform.GetChild(0).Find("PlayButton").GetComponent<Image>().sprite = CantPlayGround;
                StarImage.SetActive(false);
            }
        }
       
    }
   
    /// <summary>
    /// 动画队列
    /// </summary>

    public void ShowHidePanelAni()
    {
        ani.Play("ChallengeToMenu");
    }

    public void ShowStartHidePanelAni()
    {
        ani.Play("ChallengeHide");
    }

   public void Close_Panel()
    {
        gameObject.SetActive(false);
    }
}
