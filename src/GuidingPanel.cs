/*
 * Runs a step-by-step tutorial over the game board. Enabling it shows the backdrop, disables every
 * board cell's Button and the game panel's bottom and timer buttons, and opens the first tutorial
 * page. Each confirm click passes the current step index. The click closes that page (through a
 * hide clip for steps 0, 3, 9 and 12), opens the next one and toggles the backdrop. It then
 * unlocks only the button or cell the next page asks the player to press. Start swaps in English
 * sprites and device-specific textures and sizes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 
/// 功能：教程的开始
/// 
/// </summary>
public class GuidingPanel : MonoBehaviour {

    public GameObject Background;
    //教程组
    public GameObject[] Guiding;
    //教程图片
    public RawImage[] GuidingImage;
    /// <summary>
    /// Iphone版
    /// </summary>
    public Texture[] IphoneGuidingImage;
    /// <summary>
    /// IphoneX版
    /// </summary>
    public Texture[] IphoneXguidingImage;

    /// <summary>
    /// When the language is en, every entry takes EnglishTotal; otherwise the scene's sprites stay.
    /// </summary>
    public Image[] GuidingTotal;
    public Sprite EnglishTotal;

    // Use this for initialization
    void Start () {
        SetImage();
	}

    private void OnEnable()
    {
        Background.SetActive(true);

        GroundBlock cell;
        // Cells come from GameManager's two-dimensional grid, where dimension 0 gives rows and
        // dimension 1 gives columns. Every cell's Button component is disabled, so the cells stay
        // visible but can't be tapped.
        GroundBlock[,] cells = GameManager.manager.CellTotal;
        int rows = cells.GetLength(0);
        int columns = cells.GetLength(1);
        //关闭所有脚本
        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < columns; j++)
            {
                cell = cells[i, j];
                cell.transform.GetComponent<Button>().enabled = false;
            }
        }
        //关闭所有教程
        foreach(GameObject obj in Guiding)
        {
            obj.SetActive(false);
        }
        // Bottom-bar children 0 to 2 carry their Button directly and children 3 to 6 carry it on
        // their first child, so seven buttons are disabled in total.
        for(int i=0;i<7;i++)
        {
            if (i < 3)
            {
                UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(i).GetComponent<Button>().enabled = false;
            }
            else
            {
                UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(i).GetChild(0).GetComponent<Button>().enabled = false;
            }

        }
        // Timer-area children 3 and 4 are locked as well; step 11 below re-enables child 3.
        UIManager.manager.GamePanel.transform.GetChild(1).GetChild(0).Find("TimeGround").GetChild(3).GetComponent<Button>().enabled = false;
        UIManager.manager.GamePanel.transform.GetChild(1).GetChild(0).Find("TimeGround").GetChild(4).GetComponent<Button>().enabled = false;

        //开启第一个教程
        Guiding[0].SetActive(true);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// 提示的点击功能
    /// </summary>
    /// <param name="OperationSteps">教程数字</param>
    public void confirmBtnOnClick(int OperationSteps)
    {
        Debug.Log("教程数字" + OperationSteps);
        //这里面的0，3，9，12都是带有动画的教程
        if (OperationSteps == 0|| OperationSteps == 3 || OperationSteps == 9 || OperationSteps == 12)
        {
            // Pages 0, 3, 9 and 12 play the hide clip of their GuidingNo1 component instead of
            // being deactivated at once.
            Guiding[OperationSteps].GetComponent<GuidingNo1>().PlayHideAni();
        }
        else
        {
            Guiding[OperationSteps].SetActive(false);
        }
        // Guiding needs an entry at OperationSteps + 1, so each index passed here must have a
        // following page.
        Guiding[OperationSteps+1].SetActive(true);

        //这里是关掉背景板的地方
        if (OperationSteps == 2 || OperationSteps == 8 || OperationSteps == 11)
        {
            Background.SetActive(true);
        }
        else {
            Background.SetActive(false);
        }

        //此处为教程的步骤，1为封闭菜单栏的第三个键功能，会打开倒序功能的按钮
        if (OperationSteps == 1)
        {
            // Step 1 unlocks bottom-bar child 5 and relocks cell (2,0), which step 0 unlocked.
            // Cells are matched by their own CellX and CellY, not by their array position.
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(5).GetChild(0).GetComponent<Button>().enabled = true;
            GroundBlock cell;
            GroundBlock[,] cells = GameManager.manager.CellTotal;
            int rows = cells.GetLength(0);
            int columns = cells.GetLength(1);
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    cell = cells[i, j];
                    //将倒序功能封闭
                    if (cell.CellX == 2 && cell.CellY == 0)
                    {
                        cell.transform.GetComponent<Button>().enabled = false;
                    }
                }
            }
        }
        //这里是教程的功能，4为封闭倒序功能的按钮，会打开撤销步骤的按钮
        else if (OperationSteps == 4)
        {
            // Step 4 unlocks bottom-bar child 1 and relocks cell (1,2), which step 2 unlocked.
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(1).GetComponent<Button>().enabled = true;

            GroundBlock cell;
            GroundBlock[,] cells = GameManager.manager.CellTotal;
            int rows = cells.GetLength(0);
            int columns = cells.GetLength(1);
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    cell = cells[i, j];
                    //将撤销步骤封闭
                    if (cell.CellX == 1 && cell.CellY == 2)
                    {
                        cell.transform.GetComponent<Button>().enabled = false;
                    }
                }
            }
        }
        //这里是教程的功能，5为封闭最后撤销步骤的按钮，会打开解密步骤的按钮
        else if (OperationSteps == 5)
        {
            // Step 5 moves the unlocked bottom-bar button from child 1 to child 4 and relocks
            // child 5.
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(1).GetComponent<Button>().enabled = false;
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(4).GetChild(0).GetComponent<Button>().enabled = true;
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(5).GetChild(0).GetComponent<Button>().enabled = false;
        }
        //这里是教程的功能，6为解密按钮，会打开打乱步骤的按钮
        else if (OperationSteps == 6)
        {
            // Step 6 moves the unlocked bottom-bar button from child 4 to child 2.
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(2).GetComponent<Button>().enabled = true;
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(4).GetChild(0).GetComponent<Button>().enabled = false;
        }
        //这里是教程的功能，7为打乱按钮，会打开重置步骤的按钮
        else if (OperationSteps == 7)
        {
            // Step 7 moves it back from child 2 to child 4.
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(2).GetComponent<Button>().enabled = false;
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(4).GetChild(0).GetComponent<Button>().enabled = true;
        }
        //这里是教程的功能，9为重置功能，会打开小灯天数的简介教程步骤
        else if (OperationSteps == 9)
        {
            // Step 9 moves it from child 4 to child 0, leaving child 0 as the only unlocked
            // bottom-bar button.
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(0).GetComponent<Button>().enabled = true;
            UIManager.manager.GamePanel.transform.GetChild(0).GetChild(0).Find("Buttom").GetChild(4).GetChild(0).GetComponent<Button>().enabled = false;
        }else if(OperationSteps == 11)
        {
            // Step 11 unlocks timer-area child 3, the only timer button this method re-enables.
            UIManager.manager.GamePanel.transform.GetChild(1).GetChild(0).Find("TimeGround").GetChild(3).GetComponent<Button>().enabled = true;
        }
        //这里用于关闭教程，重现交互功能
        else
        {
            // Steps without a branch above land here. Only steps 0 and 2 change a cell, so steps
            // 3, 8, 10 and 12 just swap pages and set the backdrop.
            if (OperationSteps == 0)
            {
                GroundBlock cell;
                GroundBlock[,] cells = GameManager.manager.CellTotal;
                int rows = cells.GetLength(0);
                int columns = cells.GetLength(1);
                for (int i = 0; i < rows; i++)
                {
                    for (int j = 0; j < columns; j++)
                    {
                        cell = cells[i, j];
                        // Step 0 unlocks cell (2,0), the first board cell the player can tap after
                        // OnEnable locked them all.
                        if (cell.CellX == 2 && cell.CellY == 0)
                        {
                            cell.transform.GetComponent<Button>().enabled = true;
                        }
                    }
                }
            }
            else if (OperationSteps == 2)
            {
                GroundBlock cell;
                GroundBlock[,] cells = GameManager.manager.CellTotal;
                int rows = cells.GetLength(0);
                int columns = cells.GetLength(1);
                for (int i = 0; i < rows; i++)
                {
                    for (int j = 0; j < columns; j++)
                    {
                        cell = cells[i, j];
                        // Step 2 keeps (2,0) locked and unlocks (1,2).
                        if (cell.CellX == 2 && cell.CellY == 0)
                        {
                            cell.transform.GetComponent<Button>().enabled = false;
                        }
                        else if (cell.CellX == 1 && cell.CellY == 2)
                        {
                            cell.transform.GetComponent<Button>().enabled = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置图片纹理
    /// </summary>
    public void SetImage()
    {
        if (Language.language.Lan == "en")
        {
            for (int i = 0; i < GuidingTotal.Length; i++)
            {
                GuidingTotal[i].sprite = EnglishTotal;
            }
        }
        // Only iphone and iphoneX swap textures and sizes; any other model keeps the scene's
        // textures. Each texture array needs at least as many entries as GuidingImage.
        if (GameData.model == Model.iphone)
        {
            for(int i=0;i<GuidingImage.Length;i++)
            {
                GuidingImage[i].texture = IphoneGuidingImage[i];
                GuidingImage[i].transform.GetComponent<RectTransform>().sizeDelta = new Vector2(887.6f, 923.88f);
                GuidingImage[i].transform.GetComponent<RectTransform>().offsetMax = Vector2.zero;
                GuidingImage[i].transform.GetComponent<RectTransform>().offsetMin = Vector2.zero;
            }
        }
        else if(GameData.model == Model.iphoneX)
        {
            for (int i = 0; i < GuidingImage.Length; i++)
            {
                GuidingImage[i].texture = IphoneXguidingImage[i];
                GuidingImage[i].transform.GetComponent<RectTransform>().sizeDelta = new Vector2(921.6f, 1064.4f);
                GuidingImage[i].transform.GetComponent<RectTransform>().offsetMax = Vector2.zero;
                GuidingImage[i].transform.GetComponent<RectTransform>().offsetMin = Vector2.zero;
            }
        }
    }
}
