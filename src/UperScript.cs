/*
 * Drives the top bar. While the game is playing, it shows GameData.OverTimeFloat plus this frame's
 * time in milliseconds, capped at MAX_TIME. It rewrites the hint count whenever GameData.HintNum
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UperScript : MonoBehaviour
{
    /// <summary>
    /// 5999000 ms is 99 min 59 s.
    /// </summary>
    const float MAX_TIME = 5999000f;

    //存放时间的文本
    public Text time;
    public float _iTimeElaps;
    //记录走法的文本
    public Text Moves;

    //提示次数文本
    public Text PromptNumText;
    // Use this for initialization
    void Start()
    {
        GameData.isPromat = false;
    }

    private void OnEnable()
    {
        SetPromptNumText();
    }

    // Update is called once per frame
    int lastHintNum = 0;
    void Update()
    {
        if (GameData.gameState == GameState.playing)
        {
            // The value is read from GameData each frame and never written back by this script, so
            // the display advances only as OverTimeFloat does.
            _iTimeElaps = GameData.OverTimeFloat;
            _iTimeElaps += Time.deltaTime * 1000;

            if (_iTimeElaps > MAX_TIME)
            {
                _iTimeElaps = MAX_TIME;
            }
            refreshTime(GameData.formatTime(_iTimeElaps));
        }

        // lastHintNum starts at 0, so a starting count of 0 is shown by OnEnable rather than here.
        if (lastHintNum != GameData.HintNum)
        {
            lastHintNum = GameData.HintNum;
            SetPromptNumText();
        }

    }
    //点击提示按钮  把正确的数字输出
    public void Prompt()
    {
        if (GameData.IsGuidingMode)
        {
            UIManager.manager.GuidingPanel.SetActive(false);

        }

        GameManager.manager.PromptNumToCell();
    }
    /// <summary>
    /// 设置提示数量的Text
    /// </summary>
    public void SetPromptNumText()
    {
        PromptNumText.text = GameData.HintNum.ToString();
    }

    //时间刷新函数 外部调用就
    public void refreshTime(string szValue)
    {
        time.text = szValue;
    }


    //点击中间的暂停键时执行
    public void PauseButton()
    {
        UIManager.manager.PauseButtonOnClick();
    }
}
