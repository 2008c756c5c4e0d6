/*
 * Represents one cell of the board as a child Image with a Text under it: the Image is shown while
 * the cell holds a number and hidden while it is empty. Board setup goes through SetBlockText, and
 * placed answers go through AddBlockTrueAnswer or AddBlockFalseAnswer. These end in CellAddAnima
 * or CellDeletAnima, which scale the Image with a temporary XTweenScale. Taps reach OnPointerDown,
 * which records the selection in GameManager.manager.SelectedCell and moves the highlights through
 * PalaceScript.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GroundBlock : PalaceParent, IPointerDownHandler, IPointerUpHandler
{
    //格子数字(默认为0)
    public Text m_Text;
    //格子背景
    public Image m_Image;

    ButtomScript myButtom;

    private Animation numAni;
    // Use this for initialization
    void Start()
    {
    }

    private void OnEnable()
    {
        // These lookups run again on each enable, and the Find paths fix the child layout the cell
        // object must have.
        m_Text = transform.Find("Image/Text").GetComponent<Text>();
        m_Image = transform.Find("Image").GetComponent<Image>();
        myButtom = transform.parent.parent.Find("Buttom").GetComponent<ButtomScript>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void SetBlockText()
    {
        if (m_Text == null)
        {
            m_Text = transform.Find("Image/Text").GetComponent<Text>();
        }
        // Each call on an empty cell adds one to GameData.SpaceNum, so calling it twice for the
        // same cell counts that cell twice.
        if (BlockNum == 0)
        {
            m_Text.text = string.Empty;
            //某格子无数字就给格子数量加一
            GameData.SpaceNum++;
            BlockIsCanPlace = true;
        }
        else
        {
            BlockIsCanPlace = false;
            m_Text.text = BlockNum.ToString();

            Invoke("CellAddAnima", 1f);
        }
    }
    public void CellDeletAnima()
    {
        if (m_Image == null)
        {
            m_Image = transform.Find("Image").GetComponent<Image>();
        }
        // The tween is added again when missing because the previous one is destroyed after 0.2 s
        // here or 0.3 s in CellAddAnima.
        if (m_Image.gameObject.GetComponent<XTweenScale>() == null)
        {
            m_Image.gameObject.AddComponent<XTweenScale>();
        }
        XTweenScale tween = m_Image.gameObject.GetComponent<XTweenScale>();
        tween.from = Vector3.one;
        tween.to = new Vector3(0.1f, 0.1f, 0.1f);
        tween.duration = 0.2f;
        // DeletCell fires when the 0.2 s shrink ends; it hides the Image and clears the text so
        // the cell reads as empty.
        Invoke("DeletCell", 0.2f);
        Destroy(tween, 0.2f);
    }

    public void DeletCell()
    {
        m_Image.gameObject.SetActive(false);
        m_Text.text = string.Empty;
    }

    public void CellAddAnima()
    {
        if (m_Image == null)
        {
            m_Image = transform.Find("Image").GetComponent<Image>();

        }
        if (m_Image.gameObject.GetComponent<XTweenScale>() == null)
        {
            m_Image.gameObject.AddComponent<XTweenScale>();
        }
        // pickGridGround is used for cells the player may fill and peopleGridGround for given
        // numbers.
        if (BlockIsCanPlace)
        {
            m_Image.sprite = UIManager.manager.pickGridGround;
        }
        else
        {
            m_Image.sprite = UIManager.manager.peopleGridGround;
        }

        XTweenScale tween = m_Image.gameObject.GetComponent<XTweenScale>();
        tween.from = new Vector3(0.1f, 0.1f, 0.1f);
        tween.to = Vector3.one;
        tween.duration = 0.2f;
        m_Image.gameObject.SetActive(true);
        // The Image grows from 0.1 to full scale over 0.2 s, and removing the tween after 0.3 s
        // lets the next call add a fresh one.
        Destroy(tween, 0.3f);
    }

    //加入正确答案
    public override void AddBlockTrueAnswer(Color color)
    {

        if (BlockNum == 0)
        {

            CellDeletAnima();
        }
        else
        {
            m_Text.text = BlockNum.ToString();

            if (GameData.IsLocalGame)
            {

                // In a local game the reveal waits one second, as in SetBlockText.
                Invoke("CellAddAnima", 1f);
            }
            else
            {

                // Blue marks a preselected entry: it is drawn in magenta and uses the
                // BlockGenerate animation instead of the scale tween.
                if (color == Color.blue)//预选
                {
                    //颜色保存
                    color = Color.magenta;

                    if (m_Image == null)
                    {
                        m_Image = transform.Find("Image").GetComponent<Image>();
                    }
                    m_Image.gameObject.SetActive(true);
                    transform.Find("Image").GetComponent<Animation>().Play("BlockGenerate");
                }
                else
                {
                    CellAddAnima();
                }
            }
        }
        // The colour is applied after every branch, which is where the magenta swap above takes
        // effect.
        m_Text.color = color;
    }

    public override void AddBlockFalseAnswer(Color color, int num)
    {
        // The text shows num rather than BlockNum, so a wrong entry is displayed without changing
        // the cell's stored number.
        m_Text.text = num.ToString();
        if (GameData.IsLocalGame)
        {

            Invoke("CellAddAnima", 1f);
        }
        else
        {
            CellAddAnima();
        }
        m_Text.color = color;
    }

    public void SetTextColor(Color color)
    {

        m_Text.color = color;
    }


    public override void SetButtonImage()
    {
        if (BlockIsClick)
        {
            m_Image.color = Color.blue;
        }
        else
        {
            m_Image.color = Color.white;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {

        //是否可以交互
        if (!transform.GetComponent<Button>().enabled)
        {
            return;
        }

        // Any accepted tap clears GameData.isPromat and restores the previous selection's colours
        // before acting on this cell.
        GameData.isPromat = false;

        //点击音效
        SourceBase.source.PlaySound(SourceBase.source.ClickBoard);
        //先将上一次选择的格子的颜色返回去
        GameManager.manager.ReturnLastColor();

        // The PalaceScript reference is fetched from the game panel on the first tap that finds it
        // null.
        if (GameManager.manager.palace == null)
        {
            GameManager.manager.palace = UIManager.manager.GamePanel.GetComponentInChildren<PalaceScript>();
        }

        //是否被点击
        if (BlockIsClick)//点击后取消提示框
        {

            // Tapping the selected cell again deselects it and hides its highlight.
            BlockIsClick = false;
            //格子点击信息清空
            GameManager.manager.SelectedCell = null;
            GameManager.manager.palace.HidePromptBox();
            GameManager.manager.ClearCellIsClick();
        }
        else   //清除格子点中信息  点击后出现提示框
        {
            if (GameData.IsGuidingMode)
            {
                // In guiding mode, tapping cell (2,0) advances the guide with step 1, and tapping
                // cell (1,2) advances it with step 4.
                if (CellX == 2 && CellY == 0)
                {
                    UIManager.manager.GuidingPanel.GetComponent<GuidingPanel>().confirmBtnOnClick(1);
                }
                else if (CellX == 1 && CellY == 2)
                {
                    UIManager.manager.GuidingPanel.GetComponent<GuidingPanel>().confirmBtnOnClick(4);
                }
            }

            // The old selection and highlight are cleared before this cell becomes SelectedCell
            // and its own highlight is shown.
            GameManager.manager.ClearCellIsClick();
            GameManager.manager.palace.HidePromptBox();


            BlockIsClick = true;
            GameManager.manager.SelectedCell = this;
            GameManager.manager.palace.ShowPromptBox(CellX, CellY, thePalace);


            //先判定此格子是否能放置数字
            if (m_Image.gameObject.activeSelf)  //格子被占用时为true
            {

                // With BlockNum 0, an active Image means the player entered the number, so it is
                // read back from the text and judged; a given number is only highlighted.
                if (BlockNum == 0)
                {
                    GameManager.manager.JudgResultOfGame(CellX, CellY, thePalace, int.Parse(m_Text.text));
                    GameManager.manager.PromptTheSameNum(int.Parse(m_Text.text), BlockIsCanPlace);
                }
                else if (BlockNum > 0)
                {
                    GameManager.manager.PromptTheSameNum(BlockNum, BlockIsCanPlace);
                }
            }
        }
    }

    public void SetColorToButton(Color color)
    {
        // Green and yellow replace only the sprite and keep the current tint. White restores the
        // placeable or given sprite and resets the tint, and any other colour only tints.
        if (color == Color.green)
        {
            m_Image.sprite = UIManager.manager.greenGridGround;
        }
        else if (color == Color.white)
        {
            if (BlockIsCanPlace)
            {
                m_Image.sprite = UIManager.manager.pickGridGround;
                m_Image.color = color;
            }
            else
            {
                m_Image.sprite = UIManager.manager.peopleGridGround;
            }
            m_Image.color = color;
        }
        else if (color == Color.yellow)
        {
            m_Image.sprite = UIManager.manager.YellowGridGround;
        }
        else
        {

            m_Image.color = color;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {

    }
}
