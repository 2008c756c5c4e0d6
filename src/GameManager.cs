/*
 * Runs a Sudoku game for 4×4, 6×6 and 9×9 boards: it builds the on-screen cells, generates or
 * restores a puzzle, handles pen and pencil input, hints and victory, and saves or restores
 * progress. Each start path first rebuilds the board with GetBackGround, then fills it from a
 * generator, a decoded seed, a saved game or a tutorial text asset. The 4 and 6 sizes are filled
 * row by row with random backtracking; the 9 size is filled recursively with candidate propagation
 * and dug until an exact-cover solver finds one solution. Two grids are shared throughout:
 * _aStartingGrid holds the full answer and _aGridValue the puzzle with 0 for blanks, both indexed
 * [row, column], while CellTotal is indexed [column, row]. generateSeed and ReadSeed turn a puzzle
 * into a shareable string and back.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Singleton reference assigned in Start; other code, including OnApplicationPause here,
    /// reaches the instance through it, so it is null until Start has run.
    /// </summary>
    public static GameManager manager;
    /// <summary>
    /// Board side length read by the generators, the mask and the static candidate helpers;
    /// StartFillTable sets it to 4, 6 or 9 before any of them run, and because it is static every
    /// instance shares it.
    /// </summary>
    public static int CellLength = 9;

    /// <summary>
    /// On-screen cells indexed [column, row], so CellTotal[x, y] matches the cell's CellX and
    /// CellY; GetBackGround reallocates and fills it every time a board is built.
    /// </summary>
    public GroundBlock[,] CellTotal;
    public GameObject BackGround;
    public PalaceScript palace;
    /// <summary>
    /// Target of AddNumToCell, ClearNumToCell and PromptNumToCell; when it is null each of them
    /// returns without doing anything.
    /// </summary>
    public GroundBlock SelectedCell;

    /// <summary>
    /// Running child index GetBackGround uses while it maps the board prefab's cells into
    /// CellTotal; reset to 0 at the start of each build.
    /// </summary>
    public int num;
    private int _iCounterIteration;
    /// <summary>
    /// Puzzle grid [row, column] with 0 for blank cells; the generators first copy the full answer
    /// into it and _generateMask then zeroes cells.
    /// </summary>
    private int[,] _aGridValue;
    /// <summary>
    /// Full answer grid [row, column] the puzzle is dug from; PromptNumToCell reads hint values
    /// from it and generateSeed encodes it after the '!' in the seed.
    /// </summary>
    public int[,] _aStartingGrid;
    //种子号数独数组
    private int[,] _seedToGrid;
    /// <summary>
    /// Set equal to _iMinGiven for each known difficulty; its only reader here is the loop that
    /// fills _aSingleMask.
    /// </summary>
    private int _iLowerBound;
    /// <summary>
    /// Nine flags where the first _iLowerBound entries are 1; with a lower bound of 9 or more every
    /// flag is 1.
    /// </summary>
    private int[] _aSingleMask;

    private int Palace4MaskNum;
    private int Palace6MaskNum;

    /// <summary>
    /// Board prefab instance created by GetBackGround; its first child holds the CellParent whose
    /// children become CellTotal.
    /// </summary>
    private GameObject NewPalace;

    private int _iCurNumActive;
    private int _iEndGameCounter;
    private int _iSolution;
    private int _iNumHintHelp;
    /// <summary>
    /// How many cells stay filled in a generated puzzle; _generateMask derives the blank count per
    /// row from it.
    /// </summary>
    private int _iMinGiven;

    /// <summary>
    /// Maps a row or column index 0 to 8 to the first index of its 3-wide box, e.g. 5 maps to 3;
    /// DealRelativeCell uses it, so it applies only when CellLength is 9.
    /// </summary>
    private int[] nineCells = { 0, 0, 0, 3, 3, 3, 6, 6, 6 };

    /// <summary>
    /// Random source for SetValue in the 9×9 generator; the 4×4, 6×6 and mask code draw from
    /// UnityEngine.Random instead.
    /// </summary>
    private System.Random random = new System.Random();

    /// <summary>
    /// Signature of the per-peer operations DealRelativeCell runs: table is the candidate board,
    /// (i, j) the peer cell and index the row-major index of the cell whose value is being applied;
    /// false means the operation failed.
    /// </summary>
    private delegate bool RelativeCellMethod(Cell[,] table, int i, int j, int index);

    void Start()
    {
        // Set in Start rather than Awake, so code calling GameManager.manager before this object's
        // first Start sees null.
        manager = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 获取应用状态
    /// </summary>
    /// <param name="IsExit"></param>
    void OnApplicationPause(bool IsExit)
    {
        // Unity calls this with true when the app pauses and false when it resumes. A game in
        // progress is saved on both calls; on resume, if the start screen is showing and a shared
        // seed is pending, the seed in GameData.CellNum is decoded and the invitation panel is
        // opened when it is valid.
        Debug.Log("游戏是否暂停" + IsExit);

        if (GameData.gameState == GameState.playing)
        {
            StoreGameInfo();
        }
        if (!IsExit)
        {
            Debug.Log("获取剪切板信息" + GameData.gameState.ToString() + "是否为邀请模式" + GameData.data.IsSharePk.ToString());
            if (GameData.gameState == GameState.start)
            {
                if (GameData.data.IsSharePk)
                {
                    // The pending flag is cleared before decoding, so a seed that throws is tried
                    // only on this one resume and not on every later one.
                    GameData.data.IsSharePk = false;
                    try
                    {
                        // ReadSeed sets CellIsTure itself; the catch covers exceptions such as a
                        // seed without a '!' part, which throws before any flag is set, and marks
                        // the seed invalid.
                        GameData.data.Cell_gridValue = manager.ReadSeed(GameData.CellNum);
                    }
                    catch (Exception)
                    {
                        GameData.data.CellIsTure = false;
                        Debug.Log("种子号格式错误");
                    }

                    // Opens the panel only when decoding finished with every digit parsed, since
                    // ReadSeed clears CellIsTure on any bad digit without throwing.
                    if (GameData.data.CellIsTure)
                    {
                        UIManager.manager.InvitedPanel.SetActive(true);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 获取别人分享过来的剪切板信息
    /// </summary>
    public void GetPlateInfo()
    {
        // Same decode-and-invite sequence as the resume path in OnApplicationPause, but run on
        // demand and without checking game state or the share flag.
        try
        {
            GameData.data.Cell_gridValue = manager.ReadSeed(GameData.CellNum);
        }
        catch (Exception)
        {
            GameData.data.CellIsTure = false;
            Debug.Log("种子号格式错误");
        }

        if (GameData.data.CellIsTure)
        {
            UIManager.manager.InvitedPanel.SetActive(true);
        }
    }
    /// <summary>
    /// 开始游戏
    /// </summary>
    public void StartGame()
    {
        // Generated game: the saved-game flag and guide mode are cleared so that AddNumToCell and
        // PromptNumToCell behave as in normal play.
        GameData.IsLocalGame = false;

        GameData.IsGuidingMode = false;
        // Old board objects must be destroyed before GetBackGround instantiates new ones under the
        // same panel.
        ClearGrid();
        //刷新游戏界面
        UIManager.manager.GamePanel.SetActive(false);
        // Turning the panel off and on again makes Unity run OnDisable and OnEnable on its
        // components, resetting them for the new game.
        UIManager.manager.GamePanel.SetActive(true);

        GameData.gameState = GameState.playing;
        //播放游戏背景音乐
        MusicBase.music.PlaySound(MusicBase.music.GameBgm);

        GameData.OverTimeFloat = 0;
        // Builds CellTotal for the current gameMode; StartFillTable writes into CellTotal, so this
        // has to run before the coroutine starts.
        GetBackGround();
        // Generation runs as a coroutine; it may wait a realtime second before sharing, so the
        // board can still be empty when this method returns.
        StartCreatCellCoroutine();
        // Looks the palace component up again after the board is built, because JudgResultOfGame
        // reads its box lists.
        palace = UIManager.manager.GamePanel.GetComponentInChildren<PalaceScript>();
    }

    public void StartCreatCellCoroutine()
    {
        // Stopping by name only affects coroutines started by name, which is how it is started
        // here, so at most one generation runs at a time.
        StopCoroutine("StartFillTable");
        StartCoroutine("StartFillTable");

        GameData.IsGuidingMode = false;
    }
    /// <summary>
    /// 开始本地游戏
    /// </summary>
    public void StartLocalGame()
    {
        // Restores a saved game from the File_* values LoadGameInfo filled in; IsLocalGame stays
        // true while the saved moves are replayed and is cleared at the end.
        GameData.IsLocalGame = true;

        GameData.IsGuidingMode = false;

        // Same teardown as StartGame, followed by the continue panel's hide animation.
        ClearGrid();

        UIManager.manager.ContinuePanel.GetComponent<ContinuePanel>().ShowHidePanelAni();


        //刷新游戏界面
        UIManager.manager.GamePanel.SetActive(false);
        UIManager.manager.GamePanel.SetActive(true);

        GameData.gameState = GameState.playing;
        //播放游戏背景音乐
        MusicBase.music.PlaySound(MusicBase.music.GameBgm);

        // Mode and difficulty must be set before GetBackGround, because the board prefab and the
        // size of CellTotal are chosen from gameMode.
        GameData.gameMode = GameData.data.File_gameMode;
        GameData.gameDifficulty = GameData.data.File_gameDifficulty;
        GameData.OverTimeFloat = GameData.data.File_gameTime;



        GetBackGround();

        // The saved arrays are used directly, not copied, so later changes to the game grids also
        // change GameData.data.
        _aStartingGrid = GameData.data.File_startingGrid;
        _aGridValue = GameData.data.File_gridValue;

        GameData.SpaceNum = 0;
        //设置数据
        for (int i = 0; i < _aGridValue.GetLength(0); i++)
        {
            for (int j = 0; j < _aGridValue.GetLength(0); j++)
            {

                // Grids are [row, column] while CellTotal is [column, row], hence the swapped
                // indices; only the givens and blanks are written here, player entries are
                // replayed below.
                CellTotal[j, i].BlockNum = _aGridValue[i, j];
                CellTotal[j, i].SetBlockText();
            }
        }

        #region 挑战模式
        // A freshly started challenge shows only the puzzle: it skips replaying saved entries and
        // marks, sets pen mode and clears the new-challenge flag so the next load replays
        // normally.
        if (GameData.GameIsChallenge && GameData.ChallengeIsNew)
        {
            palace = UIManager.manager.GamePanel.GetComponentInChildren<PalaceScript>();
            GameData.operationMode = OperationMode.pen;
            GameData.IsLocalGame = false;
            GameData.ChallengeIsNew = false;
            return;
        }
        #endregion

        // Pen mode makes AddNumToCell place real entries; saved entries go through the same
        // conflict check as live input, so conflicting ones reappear in red.
        GameData.operationMode = OperationMode.pen;//临时给个模式初值
        for (int i = 0; i < CellTotal.GetLength(0); i++)
        {
            for (int j = 0; j < CellTotal.GetLength(1); j++)
            {
                // Only blank cells are replayed. File_NowGrid[i, j] holds the text of CellTotal[j,
                // i] because StoreGameInfo and LoadGameInfo each transpose once; a saved 0 is
                // dropped because AddNumToCell returns when the number equals the blank cell's
                // BlockNum of 0.
                if (CellTotal[j, i].BlockNum == 0)
                {
                    SelectedCell = CellTotal[j, i];
                    AddNumToCell(GameData.data.File_NowGrid[i, j]);
                }
            }
        }

        if (GameData.data.File_JudgInfo.Length > 0)
        {
            // In pencil mode AddNumToCell toggles marks, so a number listed twice for one cell is
            // added and then removed again.
            GameData.operationMode = OperationMode.pencil;//铅笔
            for (int i = 0; i < GameData.data.File_JudgInfo.Length; i++)
            {
                SelectedCell = CellTotal[GameData.data.File_JudgInfo[i].CellX, GameData.data.File_JudgInfo[i].CellY];
                for (int j = 0; j < GameData.data.File_JudgInfo[i].JudgNums.Length; j++)
                {
                    // JudgInfo coordinates are CellX and CellY as written by StoreGameInfo, which
                    // index CellTotal directly.
                    AddNumToCell(GameData.data.File_JudgInfo[i].JudgNums[j]);
                }
            }
        }


        // Replay leaves a cell selected and pencil mode on; both are reset so the player's first
        // input does not land on the last replayed cell.
        SelectedCell = null;
        palace = UIManager.manager.GamePanel.GetComponentInChildren<PalaceScript>();
        GameData.operationMode = OperationMode.pen;
        GameData.IsLocalGame = false;
    }

    /// <summary>
    /// 开始卡牌游戏
    /// </summary>
    public void StartCellGame()
    {
        // Starts a game decoded from a shared seed: ReadSeed must already have stored Cell_mode,
        // Cell_difficulty, Cell_startingGrid and the puzzle in Cell_gridValue.
        ClearGrid();


        //刷新游戏界面
        UIManager.manager.GamePanel.SetActive(false);
        UIManager.manager.GamePanel.SetActive(true);

        GameData.gameState = GameState.playing;
        //播放游戏背景音乐
        MusicBase.music.PlaySound(MusicBase.music.GameBgm);

        // Set before GetBackGround so the board matches the size decoded from the seed's length.
        GameData.gameMode = GameData.data.Cell_mode;
        GameData.gameDifficulty = GameData.data.Cell_difficulty;
        GameData.OverTimeFloat = 0;

        GetBackGround();
        // The decoded arrays are used directly; the puzzle's [row, column] values are written into
        // CellTotal's [column, row] below.
        _aGridValue = GameData.data.Cell_gridValue;
        _aStartingGrid = GameData.data.Cell_startingGrid;

        GameData.SpaceNum = 0;
        //设置数据
        for (int i = 0; i < _aGridValue.GetLength(0); i++)
        {
            for (int j = 0; j < _aGridValue.GetLength(0); j++)
            {

                CellTotal[j, i].BlockNum = _aGridValue[i, j];
                CellTotal[j, i].SetBlockText();

            }


        }
    }

    public void ClearGrid()
    {
        // The banner hidden here is shown again at the end of GetBackGround once the new board
        // exists.
        Singleton<SDKController>.Instance.HideBannerAd();


        // Unity's Destroy takes effect after the current update, so childCount stays the same
        // during this loop and indexing by i reaches every child.
        for (int i = 0; i < UIManager.manager.GamePanel.transform.childCount; i++)
        {
            Debug.Log("删除palace");
            Destroy(UIManager.manager.GamePanel.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// 清除点击属性
    /// </summary>
    public void ClearCellIsClick()
    {
        // Drops the selection and paints every cell white, which removes any highlight set by
        // PromptTheSameNum.
        SelectedCell = null;
        for (int i = 0; i < CellTotal.GetLength(0); i++)
        {
            for (int j = 0; j < CellTotal.GetLength(1); j++)
            {
                CellTotal[j, i].BlockIsClick = false;
                CellTotal[j, i].SetColorToButton(Color.white);
            }
        }
    }

    /// <summary>
    /// 提示所有相同的格子
    /// </summary>
    /// <param name="num">相同的数字</param>
    public void PromptTheSameNum(int num, bool isCanPlace)
    {
        // Highlights every cell showing num: givens in yellow, player-filled cells in green, and
        // cells whose visible text is num while their BlockNum is something else (an entry
        // rejected by AddNumToCell, which keeps BlockNum at 0) also in green.
        for (int i = 0; i < CellTotal.GetLength(0); i++)
        {
            for (int j = 0; j < CellTotal.GetLength(1); j++)
            {
                if (CellTotal[j, i].BlockNum == num)
                {
                    if (CellTotal[j, i].BlockIsCanPlace)
                    {
                        CellTotal[j, i].SetColorToButton(Color.green);
                    }
                    else
                    {
                        CellTotal[j, i].SetColorToButton(Color.yellow);

                    }
                }
                else if (CellTotal[j, i].m_Image.gameObject.activeSelf && int.Parse(CellTotal[j, i].m_Text.text) == num && int.Parse(CellTotal[j, i].m_Text.text) != CellTotal[j, i].BlockNum)
                    CellTotal[j, i].SetColorToButton(Color.green);
            }
        }
    }

    /// <summary>
    /// 将用户选择的值赋予用户选择的方块
    /// </summary>
    /// <param name="num"></param>
    public void AddNumToCell(int num)
    {
        // Applies the selected number to SelectedCell. Pen places a value after a row, column and
        // box conflict check; pencil toggles a small mark. Givens (BlockIsCanPlace false) are
        // never changed.
        if (SelectedCell == null)
            return;

        if (!SelectedCell.BlockIsCanPlace)
            return;
        //笔
        if (GameData.operationMode == OperationMode.pen)
        {
            // Re-entering the value the cell already holds changes nothing, including the blank
            // counter.
            if (SelectedCell.BlockNum == num)
                return;
            // The entry image is moved to the end of the sibling list so it is drawn above the
            // pencil marks.
            SelectedCell.transform.Find("Image").SetAsLastSibling();//因为有时候图片不是最后一个。层级需要设置。
            // JudgResultOfGame only checks for a clash with the cell's row, column and box, not
            // against the answer grid. With no clash, a blank cell lowers SpaceNum; when it
            // reaches 0, ShowGameVictor is called by name one second later.
            if (JudgResultOfGame(SelectedCell.CellX, SelectedCell.CellY, SelectedCell.thePalace, num))//判断正确
            {
                if (SelectedCell.BlockNum == 0)
                    GameData.SpaceNum--;
                SelectedCell.BlockNum = num;
                SelectedCell.AddBlockTrueAnswer(Color.magenta);
                Debug.Log("剩余空格数" + GameData.SpaceNum);
                //显示胜利面板
                if (GameData.SpaceNum <= 0)
                {
                    Debug.Log("游戏胜利");
                    //游戏胜利
                    Invoke("ShowGameVictor", 1);
                }

            }
            else//判断错误
            {
                // With a clash the number is shown in red but not stored: a cell that held a value
                // is emptied and counted blank again. Example: SpaceNum 3, a value is accepted in
                // a blank (2), then a clashing number replaces it, so BlockNum becomes 0 and
                // SpaceNum is back to 3.
                if (SelectedCell.BlockNum == num)
                {
                    return;
                }
                else
                {
                    if (SelectedCell.BlockNum > 0)
                    {
                        SelectedCell.BlockNum = 0;
                        GameData.SpaceNum++;
                    }

                    SelectedCell.AddBlockFalseAnswer(Color.red, num);
                    Debug.Log("剩余空格数" + GameData.SpaceNum);
                }
            }
        }
        else//铅笔
        {
            // Marks are allowed only while the cell shows no entry text.
            if (SelectedCell.m_Text.text != string.Empty)
                return;

            // Brings the mark container above the entry image so new marks stay visible.
            SelectedCell.transform.Find("Sign").SetAsLastSibling();//因为有时候图片不是最后一个。层级需要设置。
            // SignNum and the Sign children are kept in the same order: each added number appends
            // both a list entry and a child, so a number's list index is also its child index.
            if (!SelectedCell.SignNum.Contains(num))
            {
                GameObject NowSign = Instantiate(Resources.Load("Prefabs/SignItem") as GameObject, SelectedCell.transform.Find("Sign"));
                // Sprites are chosen by num - 1, so num must be between 1 and the number of
                // SignItemSprite entries.
                NowSign.GetComponent<Image>().sprite = UIManager.manager.SignItemSprite[num - 1];
                SelectedCell.SignNum.Add(num);
            }
            else
            {
                // Removes the mark for num by destroying the child at the same index as num in
                // SignNum; list order and child order must therefore stay in step.
                for (int j = 0; j < SelectedCell.SignNum.Count; j++)
                {
                    if (SelectedCell.SignNum[j] == num)
                    {
                        Destroy(SelectedCell.transform.Find("Sign").GetChild(j).gameObject);
                        SelectedCell.SignNum.Remove(num);
                    }
                }
            }
        }

    }
    /// <summary>
    /// 清除用户选择的数字
    /// </summary>
    public void ClearNumToCell()
    {
        // Clears the selected editable cell: an entry if one is shown, otherwise all of its pencil
        // marks.
        if (SelectedCell == null)
            return;

        if (SelectedCell.BlockIsCanPlace)
        {
            // Clearing resets the hint-refusal flag, so a later hint refused for board errors
            // charges one hint again.
            GameData.isPromat = false;

            // The active entry image means the cell shows a value, which may be an accepted one
            // (BlockNum > 0) or a rejected one (BlockNum 0); only the former gives a blank back to
            // SpaceNum.
            if (SelectedCell.transform.Find("Image").gameObject.activeSelf)
            {
                if (SelectedCell.BlockNum > 0)
                {
                    GameData.SpaceNum++;
                }
                SelectedCell.BlockNum = 0;
                SelectedCell.AddBlockTrueAnswer(Color.magenta);
            }
            else
            {
                // Marks are destroyed child by child and then the list is emptied, keeping SignNum
                // and the Sign children in step.
                if (SelectedCell.SignNum.Count > 0)
                {
                    for (int j = 0; j < SelectedCell.transform.Find("Sign").childCount; j++)
                    {
                        Destroy(SelectedCell.transform.Find("Sign").GetChild(j).gameObject);
                    }
                    SelectedCell.SignNum.Clear();
                }
            }
        }
    }

    /// <summary>
    /// 提示用户选择的数字
    /// </summary>
    public void PromptNumToCell()
    {
        // Fills the selected cell from the answer grid. The checks run in this order: a selection
        // exists, hints remain (or guide mode), the cell has no entry, the board has no rejected
        // entries, and an answer is stored for the cell.
        if (SelectedCell == null)
        {
            Debug.Log("请选中一个单元格");
            return;
        }

        // With no hints left outside guide mode the shop opens and nothing is revealed.
        if (GameData.HintNum < 1 && !GameData.IsGuidingMode)
        {
            UIManager.manager.OpenShopPanel();
            return;
        }

        // A cell that already shows a value is not hinted; the player gets a pointer effect, a
        // sound and the prompt-button animation.
        if (SelectedCell.m_Image.gameObject.activeSelf)
        {
            Debug.Log("该单元格已有值");

            Instantiate(Resources.Load("Prefabs/point") as GameObject, SelectedCell.transform);
            SourceBase.source.PlaySound(SourceBase.source.promatFalse);
            UIManager.manager.GamePanel.transform.Find("PalaceUperParent(Clone)/PalaceUper/TimeGround/Prompt/PromptImage").GetComponent<Animation>().Play("PromptAnimation");
            return;
        }

        //判断是否有错误格子
        foreach (var cell in CellTotal)
        {
            // A shown text that differs from BlockNum marks an entry AddNumToCell rejected, since
            // such cells keep BlockNum 0. The first refusal costs one hint and sets isPromat, so
            // later refusals are free until ClearNumToCell resets the flag.
            if (cell.m_Image.gameObject.activeSelf && cell.BlockNum != int.Parse(cell.m_Text.text))
            {
                Debug.Log("棋盘有错误");
                Instantiate(Resources.Load("Prefabs/BoardFalse") as GameObject, UIManager.manager.GamePanel.transform);
                SourceBase.source.PlaySound(SourceBase.source.promatFalse);

                if (!GameData.isPromat)//玩家一旦提示出了正确的格子，之前有提示错误，即使错误格子被纠正，依然不会再扣提示次数
                    GameData.AddHintNum(-1);
                GameData.isPromat = true;
                return;
            }

        }
        //开启提示次数
        if (_aStartingGrid[SelectedCell.CellY, SelectedCell.CellX] == 0)
        {
            // A 0 in the answer grid means no answer is stored for this cell, as with the tutorial
            // board in ReadTextInfo, where only three blanks get one; the player sees a toast and
            // no hint is charged.
            UIManager.manager.ToastPanel.SetActive(true);
            UIManager.manager.ToastPanel.GetComponent<ToastScript>().SetPanelUI(UIManager.manager.ToastFalse, XLocalization.Get("提示不可用"));
            return;
        }



        // Only editable cells take a hint; givens fall through to the log below.
        if (SelectedCell.BlockIsCanPlace)
        {
            SourceBase.source.PlaySound(SourceBase.source.Prompt);
            // _aStartingGrid is indexed [row, column], hence CellY before CellX.
            SelectedCell.BlockNum = _aStartingGrid[SelectedCell.CellY, SelectedCell.CellX];
            SelectedCell.AddBlockTrueAnswer(Color.blue);
            // The cell had no entry (checked above), so revealing it always removes one blank.
            GameData.SpaceNum--;
            SelectedCell.transform.Find("Image").SetAsLastSibling();


            // Guide mode reveals for free; otherwise one hint is spent after the value is placed.
            if (!GameData.IsGuidingMode)
            {
                GameData.AddHintNum(-1);
            }
            Debug.Log("剩余空格数" + GameData.SpaceNum);

            // A hint that fills the last blank schedules the same delayed victory as a normal
            // entry.
            if (GameData.SpaceNum <= 0)
            {
                Debug.Log("游戏胜利");
                //游戏胜利
                Invoke("ShowGameVictor", 1);
            }
        }
        else
        {

            Debug.Log("不可提示");
        }

    }


    public void ShowGameVictor()
    {
        // Called by name through Invoke from AddNumToCell and PromptNumToCell.
        UIManager.manager.ShowVictoryPanel();
        // For a challenge, records today's date in PlayerPrefs under a key made of year/month/day
        // without zero padding, updates that day's item (indexed day - 1) and grants one star. The
        // flag is cleared first, so this runs once per challenge.
        if (GameData.GameIsChallenge)
        {
            GameData.GameIsChallenge = false;
            PlayerPrefs.SetString(System.DateTime.Now.Year + "/" + System.DateTime.Now.Month + "/" + System.DateTime.Now.Day, DateItemState.YesSign.ToString());
            ChallengePanel.instance.dateItem[System.DateTime.Now.Day - 1].itemState = DateItemState.YesSign;
            ChallengePanel.instance.dateItem[System.DateTime.Now.Day - 1].SetItemInfo();
            GameData.AddStarNum(1);
        }

    }

    #region 读取文本文件

    public void ReadTextInfo()
    {
        // Tutorial board: the same teardown and rebuild as other start paths, then the puzzle is
        // read from a text asset instead of being generated.
        ClearGrid();
        UIManager.manager.GamePanel.SetActive(false);
        UIManager.manager.GamePanel.SetActive(true);
        GameData.gameState = GameState.playing;
        //播放游戏背景音乐
        MusicBase.music.PlaySound(MusicBase.music.GameBgm);
        // The answer grid is fixed at 4×4, so this path expects a 4×4 puzzle file.
        _aStartingGrid = new int[4, 4];

        GetBackGround();

        // The asset path is subject/<mode>/<difficulty>/<SeedNumber>; a missing asset leaves
        // palaceText null.
        TextAsset palaceText = Resources.Load("subject/" + GameData.gameMode.ToString() + "/" + GameData.gameDifficulty.ToString() + "/" + GameData.SeedNumber) as TextAsset;

        // One puzzle row per line and one number per space-separated token, with 0 for blanks;
        // empty lines are dropped so a trailing newline does not add a row.
        string[] data = palaceText.text.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

        // Sized from the line count, which assumes the file has as many numbers per line as it has
        // lines.
        _aGridValue = new int[data.Length, data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            string[] num = data[i].Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < num.Length; j++)
            {
                // Tokens are written straight to CellTotal[j, i], column j of row i, matching the
                // [column, row] layout.
                CellTotal[j, i].BlockNum = int.Parse(num[j]);
                //记录出题目初始状态
                if (int.Parse(num[j]) != 0)
                    _aStartingGrid[i, j] = int.Parse(num[j]);
                else
                {

                    Debug.Log("为0的坐标j:" + j + "i:" + i);
                    // Only these three blank positions get an answer value; every other blank
                    // keeps 0, which PromptNumToCell treats as "no hint available".
                    if (j == 2 && i == 0)
                    {
                        _aStartingGrid[i, j] = 3;
                    }
                    else if (j == 1 && i == 2)
                    {
                        _aStartingGrid[i, j] = 4;
                    }
                    else if (j == 2 && i == 2)
                    {
                        _aStartingGrid[i, j] = 1;
                    }
                }
                // Here the puzzle is stored as [column, row], the reverse of the [row, column]
                // order the generators and generateSeed use.
                _aGridValue[j, i] = CellTotal[j, i].BlockNum;
                CellTotal[j, i].SetBlockText();
            }

        }

        // Opens the guide panel after the board is fully filled.
        UIManager.manager.GuidingPanel.SetActive(true);
    }
    #endregion


    public void GetBackGround()
    {
        // Reset because it is reused as the running child index in the mapping loop below.
        num = 0;
        // The array is sized from gameMode; a mode outside these three leaves the previous array
        // in place.
        if (GameData.gameMode == GameMode.Palace9)
        {
            CellTotal = new GroundBlock[9, 9];
        }
        else if (GameData.gameMode == GameMode.Palace4)
        {
            CellTotal = new GroundBlock[4, 4];
        }
        else if (GameData.gameMode == GameMode.Palace6)
        {
            CellTotal = new GroundBlock[6, 6];
        }

        // The board prefab is chosen by name from the mode, e.g. Palace6Parent, and the upper bar
        // is created next to it under BackGround.
        NewPalace = Instantiate(Resources.Load("Prefabs/" + GameData.gameMode.ToString() + "Parent") as GameObject, BackGround.transform);
        GameObject NewPalaceUper = Instantiate(Resources.Load("Prefabs/PalaceUperParent") as GameObject, BackGround.transform);
        // Device-specific layout: the iPad board gets a different backdrop, a slight shift and
        // 0.85 scale in every mode; iPhone X moves and scales the upper bar.
        if (GameData.model == Model.ipad)
        {
            NewPalace.transform.GetChild(0).Find("BackGround").GetComponent<RawImage>().texture = UIManager.manager.IpadCellGround;
            NewPalace.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 13);
            if (GameData.gameMode == GameMode.Palace9)
            {
                NewPalace.transform.GetComponent<RectTransform>().localScale = new Vector3(0.85f, 0.85f, 1);
            }
            else if (GameData.gameMode == GameMode.Palace6)
            {
                NewPalace.transform.GetComponent<RectTransform>().localScale = new Vector3(0.85f, 0.85f, 1);
            }
            else if (GameData.gameMode == GameMode.Palace4)
            {
                NewPalace.transform.GetComponent<RectTransform>().localScale = new Vector3(0.85f, 0.85f, 1);
            }
            NewPalaceUper.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -78);
        }
        else if (GameData.model == Model.iphone6)
        {
            NewPalace.transform.GetChild(0).Find("BackGround").GetComponent<RawImage>().texture = UIManager.manager.IpadCellGround;

        }
        else if (GameData.model == Model.iphoneX)
        {
            NewPalace.transform.GetChild(0).Find("BackGround").GetComponent<RawImage>().texture = UIManager.manager.IpadCellGround;
            NewPalace.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 36);
            NewPalaceUper.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 39.7f);
            NewPalaceUper.GetComponent<RectTransform>().localScale = new Vector3(0.95f, 0.95f, 1);
        }


        // CellParent children are read in row-major order: child k becomes CellTotal[k % side, k /
        // side]. Example on 9×9: child 12 becomes CellTotal[3, 1] with CellX 3 and CellY 1.
        for (int i = 0; i < CellTotal.GetLength(0); i++)
        {
            for (int j = 0; j < CellTotal.GetLength(1); j++)
            {
                // The prefab must have at least side × side children under CellParent, each
                // carrying a GroundBlock.
                CellTotal[j, i] = NewPalace.transform.GetChild(0).Find("CellParent").GetChild(num).gameObject.GetComponent<GroundBlock>();
                CellTotal[j, i].CellX = j;
                CellTotal[j, i].CellY = i;
                num++;
            }
        }

        // palace is looked up again under GamePanel so JudgResultOfGame uses this board's box
        // lists.
        palace = null;
        Debug.Log("获取palace");
        palace = UIManager.manager.GamePanel.GetComponentInChildren<PalaceScript>();
        // Restores the banner ClearGrid hid before the rebuild.
        Singleton<SDKController>.Instance.ShowBannerAd();

    }


    public IEnumerator StartFillTable()
    {
        // Coroutine that generates a new puzzle for the current mode and difficulty, then either
        // writes it to the board or shares its seed when share mode is on.
        Debug.Log("生成数独,模式" + GameData.gameMode + "难度" + GameData.gameDifficulty.ToString());

        //判断是什么谜题
        _setVariableForMask();//设置难度数字,给出的格子数量

        // Reset before generation; the blank count is later set by code outside this method.
        GameData.SpaceNum = 0;
        //根据难度随机空格数量
        if (GameData.gameMode == GameMode.Palace4)
        {
            #region 生成4宫格数独
            // Must be set before _generateMask and generateSeed, which size their loops with
            // CellLength.
            CellLength = 4;
            _aStartingGrid = _generatePalace4Grid();//随机生成数组
                                                    //需要进行深拷贝,否则会修改初始数组
            _aGridValue = new int[_aStartingGrid.GetLength(0), _aStartingGrid.GetLength(1)];
            for (int i = 0; i < _aStartingGrid.GetLength(0); i++)
            {
                for (int j = 0; j < _aStartingGrid.GetLength(1); j++)
                {
                    _aGridValue[i, j] = _aStartingGrid[i, j];
                }
            }
            // _generateMask zeroes cells of _aGridValue, so it works on the copy and leaves the
            // answer grid whole.
            _generateMask();//根据初始数组产生值
            // Encodes the puzzle and answer into GameData.CellNum before the board is filled or
            // shared.
            generateSeed();
            // Normal play writes the puzzle into the cells; in share mode the board is left
            // untouched and only the seed is shared.
            if (!GameData.isShareMode)
            {
                for (int i = 0; i < _aGridValue.GetLength(0); i++)
                {
                    for (int j = 0; j < _aGridValue.GetLength(0); j++)
                    {

                        CellTotal[j, i].BlockNum = _aGridValue[i, j];
                        CellTotal[j, i].SetBlockText();
                    }
                }
            }
            else
            {
                // Share mode is one-shot: the flag is cleared so the next generation fills the
                // board again.
                GameData.isShareMode = false;
                // generateSeed has just set CellNum; if it is still empty the coroutine waits one
                // realtime second, which ignores Time.timeScale, before sharing.
                if (GameData.CellNum != string.Empty)
                {
                    ShowShare();
                }
                else
                {
                    yield return new WaitForSecondsRealtime(1f);
                    ShowShare();
                }
            }

            #endregion
        }
        else if (GameData.gameMode == GameMode.Palace6)
        {
            #region 生成6宫格数独
            // Same sequence as the 4×4 branch with 6×6 sizes.
            CellLength = 6;
            _aStartingGrid = _generatePalace6Grid();//随机生成数组
                                                    //需要进行深拷贝,否则会修改初始数组
            _aGridValue = new int[_aStartingGrid.GetLength(0), _aStartingGrid.GetLength(1)];
            for (int i = 0; i < _aStartingGrid.GetLength(0); i++)
            {
                for (int j = 0; j < _aStartingGrid.GetLength(1); j++)
                {
                    _aGridValue[i, j] = _aStartingGrid[i, j];
                }
            }
            _generateMask();
            generateSeed();
            if (!GameData.isShareMode)
            {
                //赋予数据
                for (int i = 0; i < _aGridValue.GetLength(0); i++)
                {
                    for (int j = 0; j < _aGridValue.GetLength(0); j++)
                    {

                        CellTotal[j, i].BlockNum = _aGridValue[i, j];
                        CellTotal[j, i].SetBlockText();
                    }
                }
            }
            else
            {
                GameData.isShareMode = false;
                if (GameData.CellNum != string.Empty)
                {
                    ShowShare();
                }
                else
                {
                    yield return new WaitForSecondsRealtime(1f);
                    ShowShare();
                }
            }
            #endregion
        }
        else
        {
            #region 生成9宫格数独
            // The 9×9 path builds a candidate table and fills it with FillCell; Show then digs the
            // puzzle, so seed creation and board filling happen inside _generateSudoku.
            CellLength = 9;
            //标准数独
            Cell[,] table = new Cell[CellLength, CellLength];

            // Each Cell is created here, before FillCell reads its Candidate list and its Value of
            // 0.
            for (int i = 0; i < CellLength; i++)
            {
                for (int j = 0; j < CellLength; j++)
                {
                    table[i, j] = new Cell();
                }
            }
            //递归填充
            bool flag = FillCell(table, 0);
            // FillCell returns false only when every candidate of the first cell fails; then Show
            // is skipped and the board stays empty.
            Debug.Log("是否生成成功" + flag);

            if (flag)
            {
                Show(table);
            }
            #endregion
        }
        // All work up to here runs in the first frame unless a branch waited above; this final
        // yield ends the coroutine one frame later.
        yield return null;
    }

    public void generateSeed()
    {
        // Seed layout: "<difficulty>$row0$row1...$rowN!ans0$ans1...$ansN". Each row's digits are
        // read as one number and converted by StringTransform.IntToi64.
        string mySeed = (int)GameData.gameDifficulty + "$";
        // The answer rows go in a second string that is appended after '!' at the end.
        string mySeed2 = "!";

        // Rows are read in [row, column] order, so the seed holds the puzzle row by row.
        for (int i = 0; i < _aGridValue.GetLength(0); i++)
        {
            string gridLine = string.Empty;
            string startLine = string.Empty;
            for (int j = 0; j < _aGridValue.GetLength(1); j++)
            {
                gridLine += _aGridValue[i, j].ToString();
                startLine += _aStartingGrid[i, j].ToString();
            }

            //记录0的个数
            int preZero = 0;
            // Counts leading zeros in the row, because parsing the digits as a number drops them.
            // Example: row "003040" gives preZero 2 and the number 3040.
            for (int j = 0; j < gridLine.Length; j++)
            {
                if (gridLine[j] != '0')
                {
                    break;
                }
                else
                {
                    preZero++;
                    continue;
                }
            }
            // Answer rows hold only 1 to 9, so they have no leading zeros and need no zero prefix.
            // A row of at most nine digits always fits in a long.
            long newStartLine = long.Parse(startLine);
            long newGridLine = long.Parse(gridLine);

            // The last row is written without a trailing '$', so splitting on '$' gives exactly
            // one part per row.
            if (i == _aGridValue.GetLength(0) - 1)
            {
                if (preZero > 0)
                {
                    // Leading zeros are written as "<count>*" before the encoded number; ReadSeed
                    // splits on '*' and adds the zeros back.
                    mySeed = mySeed + preZero.ToString() + "*" + StringTransform.IntToi64(newGridLine);
                }
                else
                {
                    mySeed += StringTransform.IntToi64(newGridLine);
                }
                // The answer part also has no trailing '$', so ReadSeed gets exactly side parts
                // for it.
                mySeed2 += StringTransform.IntToi64(newStartLine);
            }
            else
            {
                if (preZero > 0)
                {
                    mySeed = mySeed + preZero.ToString() + "*" + StringTransform.IntToi64(newGridLine) + "$";
                }
                else
                {
                    mySeed = mySeed + StringTransform.IntToi64(newGridLine) + "$";
                }
                mySeed2 = mySeed2 + StringTransform.IntToi64(newStartLine) + "$";
            }
        }

        // The answer part starts with '!' from its initial value, which is where ReadSeed splits
        // the two halves.
        mySeed += mySeed2;
        GameData.CellNum = mySeed;
        Debug.Log("种子号为" + mySeed + "   长度为" + mySeed.Length);
    }
    /// <summary>
    /// 读取种子号数独
    /// </summary>
    public int[,] ReadSeed(string seed)
    {
        // The board size is guessed from the seed's total length: under 40 characters means 4×4,
        // under 70 means 6×6, anything longer 9×9. The mode is set even for an empty seed.
        if (seed.Length < 40)
            GameData.data.Cell_mode = GameMode.Palace4;
        else if (seed.Length < 70)
            GameData.data.Cell_mode = GameMode.Palace6;
        else
            GameData.data.Cell_mode = GameMode.Palace9;

        // An empty seed is marked invalid and returns null; callers check CellIsTure before using
        // the result.
        if (seed == string.Empty)
        {
            GameData.data.CellIsTure = false;
            return null;
        }
        // Marked valid up front; any digit that fails to parse below clears the flag without
        // stopping the decode.
        GameData.data.CellIsTure = true;
        // A seed without '!' makes subSeed[1] throw IndexOutOfRangeException; the callers catch it
        // and mark the seed invalid.
        string[] subSeed = seed.Split('!');

        string[] firstPart = subSeed[0].Split('$');
        string[] secondPart = subSeed[1].Split('$');

        // The first '$' part is the difficulty, so the puzzle has one fewer row than parts; the
        // answer part has one part per row.
        int[,] value = new int[firstPart.Length - 1, firstPart.Length - 1];
        int[,] startValue = new int[secondPart.Length, secondPart.Length];
        //记录游戏难度
        GameData.data.Cell_difficulty = (GameDifficulty)int.Parse(firstPart[0]);
        Debug.Log("游戏难度" + (GameData.data.Cell_difficulty + 1));

        // Reverses generateSeed row by row. Example: "2*X", where X decodes to 3040, becomes
        // "3040", then "003040" once the two zeros are added back, giving the row 0 0 3 0 4 0.
        for (int i = 1; i < firstPart.Length; i++)
        {
            // Without '*' the whole part is the encoded number and no zeros are added.
            string[] Parts = firstPart[i].Split('*');
            int preZero = 0;
            if (Parts.Length > 1)
            {
                preZero = int.Parse(Parts[0]);
                firstPart[i] = Parts[1];
            }
            else
            {
                firstPart[i] = Parts[0];
            }
            // An empty encoded part stays empty, so the row is only the restored leading zeros.
            string stringValue = firstPart[i] == string.Empty ? string.Empty : StringTransform.i64ToInt(firstPart[i]).ToString();
            if (preZero > 0)
            {
                for (int j = 0; j < preZero; j++)
                {
                    stringValue = "0" + stringValue;
                }
            }
            // Each character is one cell digit; a character that does not parse, or a row longer
            // than the grid, ends up in the catch and marks the seed invalid.
            for (int j = 0; j < stringValue.Length; j++)
            {
                try
                {
                    value[i - 1, j] = int.Parse(stringValue[j].ToString());
                }
                catch (Exception)
                {
                    GameData.data.CellIsTure = false;
                }
            }
        }
        // Answer rows have no zero prefix, so each part is decoded directly into one row of
        // digits.
        for (int i = 0; i < secondPart.Length; i++)
        {
            string stringValue = StringTransform.i64ToInt(secondPart[i]).ToString();
            for (int j = 0; j < stringValue.Length; j++)
            {
                try
                {
                    startValue[i, j] = int.Parse(stringValue[j].ToString());
                }
                catch (Exception)
                {
                    GameData.data.CellIsTure = false;
                }
            }

        }


        // The answer grid goes to GameData for StartCellGame; the puzzle is returned so callers
        // can store it themselves.
        GameData.data.Cell_startingGrid = startValue;
        return value;

    }




    #region 生成9*9数独方法
    public bool SetValue(Cell cell)
    {
        // Only unassigned cells may take a value; FillCell and SetUniqueCellCandidate call it only
        // after checking Value is 0.
        if (cell.Value != 0)
            throw new InvalidOperationException(
                "异常！不能重复对一个单元格进行赋值！");
        // A cell with no candidates left cannot be filled; callers treat false as a failed try.
        if (cell.Candidate.Count == 0)
            return false;
        // Picks a random remaining candidate and removes it from the list, so a later retry of
        // this cell cannot pick the same value.
        series = random.Next(0, cell.Candidate.Count);
        setValueCount++;
        cell.Value = cell.Candidate[series];
        cell.Candidate.RemoveAt(series);
        return true;
    }
    private bool DealRelativeCell(RelativeCellMethod cellMethod, Cell[,] table,
                                  int index)
    {
        //当处理对象是设置唯一单元格时，需要在操作出现失败时提前退出，但其他处理方法和他相反
        bool flag = false;
        // Delegates compare equal when they wrap the same method and target, so these checks
        // detect which operation was passed. Only the unique-candidate pass stops at the first
        // failure.
        if (cellMethod == new RelativeCellMethod(SetUniqueCellCandidate))
            flag = true;

        // Remove and Recover keep going after a failure so that every peer is visited. Recover
        // always visits every peer, so Remove must too, or the two would not undo each other.
        bool backjudge = true;
        // index is row-major: row index / CellLength, column index % CellLength.
        Cell cell = table[index / CellLength, index % CellLength];

        //处理行列
        for (int i = 0; i < CellLength; i++)
        {
            // Each loop pass visits one cell of the same column (row i) and one of the same row
            // (column i), skipping the cell itself.
            if (i != index / CellLength)
            {
                if (flag && !backjudge)
                    break;
                backjudge &= cellMethod(table, i, index % CellLength, index);
            }
            if (i != index % CellLength)
            {
                if (flag && !backjudge)
                    break;
                backjudge &= cellMethod(table, index / CellLength, i, index);
            }
        }

        //处理九宫格
        for (int i = nineCells[index / CellLength]; i < nineCells[index / CellLength] + 3; i++)
        {
            // The box pass skips cells that share the row or column, since the loop above already
            // visited them.
            for (int j = nineCells[index % CellLength];
                 j < nineCells[index % CellLength] + 3; j++)
            {
                if (i != index / CellLength && j != index % CellLength)
                {
                    if (flag && !backjudge)
                        break;
                    // The box pass stops making calls once a unique-candidate failure is seen:
                    // each remaining inner loop breaks before calling.
                    backjudge &= cellMethod(table, i, j, index);
                }
            }
        }

        //如果是去除候选数操作，唯一候选数处理
        if (cellMethod == new RelativeCellMethod(RemoveCellCandidate) && backjudge)
        {
            // After a successful removal, any peer left with a single candidate is filled at once
            // through a recursive unique-candidate pass.
            RelativeCellMethod deal = SetUniqueCellCandidate;
            backjudge &= DealRelativeCell(deal, table, index);
        }
        //如果是恢复候选数操作，则撤销对该单元格的赋值
        if (cellMethod == new RelativeCellMethod(RecoverCellCandidate))
            cell.Value = 0;

        // Recover runs its peer updates first and only then clears cell.Value, because
        // RecoverCellCandidate reads that value to know which candidate to give back.
        return backjudge;
    }
    private bool FillCell(Cell[,] table, int index)
    {
        // Fills cells in row-major order with backtracking, starting at index. Cells already
        // filled by propagation are skipped; otherwise each remaining candidate is tried until the
        // rest of the board can be filled.
        RelativeCellMethod Remove = RemoveCellCandidate;
        RelativeCellMethod Recover = RecoverCellCandidate;

        // Past the last cell the whole table is filled.
        if (index >= CellLength * CellLength)
            return true;
        // A value already set by unique-candidate propagation is kept and the search moves on.
        if (table[index / CellLength, index % CellLength].Value != 0)
            return FillCell(table, index + 1);
        bool judge = true;

        // Copy of the candidate list before any try; SetValue removes each tried value, and the
        // copy restores the list when every try fails.
        List<int> candidate = new List<int>();
        candidate.AddRange(table[index / CellLength, index % CellLength].Candidate);
        //记下尝试前的空单元格，每次失败的尝试撤销后它们仍为空
        List<int> blanks = new List<int>();
        // Blanks after this index at this moment; after a failed try any of them that propagation
        // filled is undone below.
        for (int k = index + 1; k < CellLength * CellLength; k++)
        {
            if (table[k / CellLength, k % CellLength].Value == 0)
                blanks.Add(k);
        }
        // judge is always true at the top of the loop: a success returns and a failure flips judge
        // back at the end, so the loop runs until the candidates run out.
        while (table[index / CellLength, index % CellLength].Candidate.Count > 0 && judge)
        {
            SetValue(table[index / CellLength, index % CellLength]);
            // Removes the value from all peers; if a peer ends up with no candidates, the removal
            // is undone and another value is tried.
            judge &= DealRelativeCell(Remove, table, index);
            if (!judge)
                DealRelativeCell(Recover, table, index);
            else
            {
                // Recurse into the rest of the board; on failure this cell's removal is undone
                // before the next try.
                judge &= FillCell(table, index + 1);
                if (!judge)
                    DealRelativeCell(Recover, table, index);
                else
                    return true;
            }
            //尝试失败，撤销其间唯一候选数填入的值及其去除的候选数
            foreach (int k in blanks)
            {
                // Any later blank that received a value during the failed try is cleared through
                // Recover, and its value goes back into its candidate list because SetValue had
                // removed it.
                int circs = table[k / CellLength, k % CellLength].Value;
                if (circs != 0)
                {
                    DealRelativeCell(Recover, table, k);
                    table[k / CellLength, k % CellLength].Candidate.Add(circs);
                }
            }
            // Turns the failure into true so the while loop tries the next candidate.
            judge = !judge;
        }

        // With no candidates left, the saved list is restored so an earlier cell can backtrack
        // into this one with a full list.
        if (table[index / CellLength, index % CellLength].Candidate.Count == 0)
        {
            table[index / CellLength, index % CellLength].Candidate.AddRange(candidate);
            return false;
        }
        return judge;

    }

    /// <summary>
    /// Removes the applying cell's value from one peer's candidates. If the peer did not have it,
    /// the removal is counted in DuplicateDel so Recover gives it back only after every removal for
    /// that value is undone. Returns false when an unfilled peer is left with no candidates.
    /// </summary>
    private static bool RemoveCellCandidate(Cell[,] table, int i, int j, int index)
    {
        int circs = table[index / CellLength, index % CellLength].Value;
        bool judge = true;

        if (table[i, j].Candidate.Contains(circs))
        {
            table[i, j].Candidate.Remove(circs);
            // An assigned peer with no candidates left is fine; only an unfilled one is a dead
            // end.
            if (table[i, j].Candidate.Count == 0 && table[i, j].Value == 0)
                judge = false;
        }

        else if (table[i, j].DuplicateDel.ContainsKey(circs))
            table[i, j].DuplicateDel[circs]++;
        else
            table[i, j].DuplicateDel.Add(circs, 1);

        // Static because it only reads the static CellLength and its arguments.
        return judge;
    }

    /// <summary>
    /// Reverses RemoveCellCandidate for one peer. Example: peer P loses 5 when cell A in its row
    /// takes 5; later cell B in its column also takes 5, so P's DuplicateDel[5] becomes 1. Undoing
    /// B only lowers that count to 0 and removes the key, and P gets 5 back only when A is undone.
    /// </summary>
    private bool RecoverCellCandidate(Cell[,] table, int i, int j, int index)
    {
        int circs = table[index / CellLength, index % CellLength].Value;
        bool judge = true;

        if (table[i, j].DuplicateDel.ContainsKey(circs))
        {
            // The key is removed at zero, so the next recover for this value takes the re-add
            // branch.
            if (--table[i, j].DuplicateDel[circs] == 0)
                table[i, j].DuplicateDel.Remove(circs);
        }
        else if (!table[i, j].Candidate.Contains(circs))
            table[i, j].Candidate.Add(circs);

        // Recovering never fails; the bool return only matches the delegate type.
        return judge;
    }

    /// <summary>
    /// Fills a peer that has exactly one candidate and spreads that value to its own peers; if the
    /// spread fails, the fill is undone and the value goes back into the peer's candidates.
    /// </summary>
    private bool SetUniqueCellCandidate(Cell[,] table, int i, int j, int index)
    {
        RelativeCellMethod Remove = RemoveCellCandidate;
        RelativeCellMethod Recover = RecoverCellCandidate;
        bool judge = true;

        // Assigned peers and peers with several options are left alone and count as success.
        if (table[i, j].Value == 0 && table[i, j].Candidate.Count == 1)
        {
            int circs = table[i, j].Candidate[0];
            // With a single candidate SetValue always picks it and empties the list.
            judge &= SetValue(table[i, j]);
            judge &= DealRelativeCell(Remove, table, i * CellLength + j);

            // Undoing restores the peers' candidates and clears the value inside DealRelativeCell;
            // the removed candidate is added back here.
            if (!judge)
            {
                DealRelativeCell(Recover, table, i * CellLength + j);
                table[i, j].Candidate.Add(circs);
                judge = false;
            }
        }

        return judge;
    }



    //显示九宫格数独
    private void Show(Cell[,] table)
    {
        // Copies the filled candidate table into the answer grid [row, column].
        _aStartingGrid = new int[CellLength, CellLength];
        for (int i = 0; i < CellLength; i++)
        {
            for (int j = 0; j < CellLength; j++)
            {
                _aStartingGrid[i, j] = table[i, j].Value;
            }
        }



        //通过该终盘挖空生成数独题目

        genmat();
        // genmat runs first because SolveGrid, called from _generateSudoku, reads the R and C
        // tables it builds.
        _generateSudoku();

    }

    /// <summary>
    /// 判断数字在行、列和宫内是否重复，重复的格子标红
    /// </summary>
    public bool JudgResultOfGame(int cellX, int cellY, ThePalace thePalace, int num)
    {
        // Marks in red every cell that already holds num in the target's row, column or box and
        // returns false if there is any. Red marks from earlier calls are not cleared here;
        // ReturnLastColor does that.
        bool isRight = true;
        // With CellTotal as [column, row], this pass walks row cellY across all columns.
        for (int i = 0; i < CellTotal.GetLength(0); i++)
        {
            if (CellTotal[i, cellY].BlockNum == num)
            {
                CellTotal[i, cellY].SetTextColor(Color.red);
                isRight = false;
            }
        }
        // This pass walks column cellX down all rows.
        for (int j = 0; j < CellTotal.GetLength(1); j++)
        {
            if (CellTotal[cellX, j].BlockNum == num)
            {
                CellTotal[cellX, j].SetTextColor(Color.red);
                isRight = false;
            }
        }
        // The box members come from the palace component for the cell's box, so palace must belong
        // to the current board.
        GroundBlock[] palaceBlocks = palace.GetPalace(thePalace);
        for (int i = 0; i < palaceBlocks.Length; i++)
        {
            if (palaceBlocks[i].BlockNum == num)
            {
                palaceBlocks[i].SetTextColor(Color.red);
                isRight = false;
            }
        }
        // The target cell's own value is included in these checks; AddNumToCell returns earlier
        // when the target already holds num.
        return isRight;
    }

    /// <summary>
    /// 恢复格子文字颜色
    /// </summary>
    public void ReturnLastColor()
    {
        // Recolors the text of every cell: givens white, editable cells white when the shown text
        // equals BlockNum and red otherwise.
        for (int i = 0; i < CellTotal.GetLength(0); i++)
        {
            for (int j = 0; j < CellTotal.GetLength(1); j++)
            {
                if (CellTotal[j, i].BlockIsCanPlace)
                {
                    // A rejected entry keeps BlockNum 0, so its text (e.g. "7") differs from "0"
                    // and stays red.
                    if (CellTotal[j, i].BlockNum.ToString() == CellTotal[j, i].transform.Find("Image/Text").GetComponent<Text>().text)
                    {
                        CellTotal[j, i].SetTextColor(Color.white);
                    }
                    else
                    {
                        CellTotal[j, i].SetTextColor(Color.red);
                    }
                }
                else
                {
                    CellTotal[j, i].SetTextColor(Color.white);
                }
            }
        }
    }

    public void AnswerSudoku(int[,] gridValue)
    {
        // Solves a puzzle by random row-by-row filling with backtracking and leaves the result in
        // _aStartingGrid; list starts at 1 to 4 and is rebuilt per cell for the grid's size.
        _aStartingGrid = new int[gridValue.GetLength(0), gridValue.GetLength(1)];
        List<int> list = new List<int> { 1, 2, 3, 4 };

        for (int i = 0; i < _aStartingGrid.GetLength(0); i++)
        {
            // Each row pass first resets this row and all rows below to the puzzle values.
            // Array.Copy treats a two-dimensional array as a flat row-major block; for 4×4 and i =
            // 2 it copies 8 values from offset 8, i.e. rows 2 and 3.
            GenerateFaild = false;
            //重填本行及以下各行前恢复为题目原值
            Array.Copy(gridValue, i * gridValue.GetLength(1), _aStartingGrid, i * gridValue.GetLength(1), gridValue.Length - i * gridValue.GetLength(1));
            // Rows and columns are both bounded by GetLength(0), so the grid is assumed square.
            for (int j = 0; j < _aStartingGrid.GetLength(0); j++)
            {
                if (gridValue[i, j] == 0)
                {
                    // Sizes other than 4, 6 and 9 keep the previous list.
                    if (gridValue.GetLength(0) == 4)
                    {
                        list = new List<int> { 1, 2, 3, 4 };
                    }
                    else if (gridValue.GetLength(0) == 6)
                    {
                        list = new List<int> { 1, 2, 3, 4, 5, 6 };
                    }
                    else if (gridValue.GetLength(0) == 9)
                    {
                        list = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
                    }

                    // Drops every value that clashes with the current grid, stepping k back after
                    // each removal so no entry is skipped.
                    for (int k = 0; k < list.Count; k++)
                    {
                        if (!judgPalaceAddSucced(i, j, list[k], _aStartingGrid, _aStartingGrid.GetLength(0)))//判断不可行
                        {
                            list.RemoveAt(k);
                            k--;
                        }
                    }
                    // No value fits this cell, so the filling of earlier rows is abandoned.
                    if (list.Count <= 0)//无可行方案需要回溯为上一个空间
                    {
                        GenerateFaild = true;
                    }
                    else
                    {
                        //生成一个随机数并记录在cell表格内
                        series = UnityEngine.Random.Range(0, list.Count);
                        // series is the shared field, so this also overwrites the index SetValue
                        // last stored.
                        _aStartingGrid[i, j] = list[series];
                        list.RemoveAt(series);
                    }

                    if (GenerateFaild)
                    {
                        // Subtracting 2 before the loop's i++ restarts at the previous row, whose
                        // values are reset by the copy above. Failing in row 0 or 1 sets i to -1,
                        // so the next pass starts at row 0.
                        if (i > 1)
                        {
                            i -= 2;
                        }
                        else
                        {
                            i = -1;
                        }
                        break;
                    }
                }


            }
        }

    }

    private void ShowShare()
    {
        // Hides the loading panel and passes the current seed to the SDK's share call; the same
        // seed is written to the log.
        UIManager.manager.LoadingPanel.SetActive(false);
        Debug.Log("分享" + GameData.CellNum);
        // The share call's result is passed to this callback.
        Singleton<SDKController>.Instance.Share((success) =>
        {
            if (success)
            {

            }
        });
    }
    #endregion

    #region 生成数独方法
    /// <summary>
    /// 设置一些变量
    /// </summary>
    private void _setVariableForMask()
    {
        //这个值表示的是：用来产生出题目的数字
        _iMinGiven = 28;
        // Lower bound defaults to 0, which clears every _aSingleMask flag if the difficulty
        // matches no case below.
        _iLowerBound = 0;
        //设置默认值
        Palace4MaskNum = 3;
        // Fixed defaults; nothing in this method varies them by difficulty.
        Palace6MaskNum = 5;

        //选择难度
        switch (GameData.gameDifficulty)
        {
            // Each difficulty sets the number of given cells per board size, fewer givens for
            // higher levels; e.g. Start1 keeps 12 of 16, 28 of 36 and 46 of 81.
            case GameDifficulty.Start1:
                if (GameData.gameMode == GameMode.Palace4)
                {
                    _iMinGiven = 12;
                }
                else if (GameData.gameMode == GameMode.Palace6)
                {
                    _iMinGiven = 28;
                }
                else
                {
                    _iMinGiven = 46;
                }
                // The lower bound follows the given count at every difficulty.
                _iLowerBound = _iMinGiven;
                break;
            case GameDifficulty.Start2:
                if (GameData.gameMode == GameMode.Palace4)
                {
                    _iMinGiven = 11;
                }
                else if (GameData.gameMode == GameMode.Palace6)
                {
                    _iMinGiven = 24;
                }
                else
                {
                    _iMinGiven = 40;
                }
                _iLowerBound = _iMinGiven;
                break;
            case GameDifficulty.Start3:
                if (GameData.gameMode == GameMode.Palace4)
                {
                    _iMinGiven = 9;
                }
                else if (GameData.gameMode == GameMode.Palace6)
                {
                    _iMinGiven = 21;
                }
                else
                {
                    _iMinGiven = 35;
                }
                _iLowerBound = _iMinGiven;
                break;
            case GameDifficulty.Start4:
                if (GameData.gameMode == GameMode.Palace4)
                {
                    _iMinGiven = 7;
                }
                else if (GameData.gameMode == GameMode.Palace6)
                {
                    _iMinGiven = 18;
                }
                else
                {
                    _iMinGiven = 32;
                }
                _iLowerBound = _iMinGiven;
                break;
            case GameDifficulty.Start5:
                if (GameData.gameMode == GameMode.Palace4)
                {
                    _iMinGiven = 5;
                }
                else if (GameData.gameMode == GameMode.Palace6)
                {
                    _iMinGiven = 15;
                }
                else
                {
                    _iMinGiven = 26;
                }
                _iLowerBound = _iMinGiven;
                break;
        }

        //让9个格子进入预选
        _aSingleMask = new int[9];
        // With any lower bound of 9 or more every flag is set; only the 28 default when no case
        // matches would differ, and there the bound is 0.
        for (int i = 0; i < 9; i++)
        {
            if (i < _iLowerBound)
            {
                _aSingleMask[i] = 1;
            }
            else
            {
                _aSingleMask[i] = 0;
            }
        }

    }
    /// <summary>
    /// 根据难度给数组随机挖空
    /// </summary>
    public void _generateMask()
    {
        //空格的数量
        int blankNum = (CellLength * CellLength - _iMinGiven) / CellLength;
        // The blanks to dig are spread evenly: blankNum per row and extraNum extra cells anywhere.
        // Example 9×9 Start3: 81 - 35 = 46 blanks gives 5 per row and 1 extra; 4×4 Start1: 16 - 12
        // = 4 gives 1 per row and no extra.
        int extraNum = (CellLength * CellLength - _iMinGiven) % CellLength;

        // Works on _aGridValue, which must already hold a full copy of the answer; blank cells are
        // marked by writing 0.
        for (int i = 0; i < _aGridValue.GetLength(0); i++)
        {
            //给每一行随机设置
            List<int> nums = new List<int>();
            // Labels 0 to side-1, one per column; each column draws a label without replacement.
            for (int j = 0; j < CellLength; j++)
            {
                nums.Add(j);
            }
            // A column is blanked when its drawn label is below blankNum, so each row gets exactly
            // blankNum blanks at random positions.
            for (int j = 0; j < _aGridValue.GetLength(1); j++)
            {
                int nIndex = UnityEngine.Random.Range(0, nums.Count);
                // Random.Range with integer bounds excludes the upper bound, so nIndex is always a
                // valid position in nums.
                if (nums[nIndex] < blankNum)
                {
                    _aGridValue[i, j] = 0;
                }
                nums.Remove(nums[nIndex]);
            }
        }
        // Extra blanks are picked at random from cells that are still filled; a blank pick is
        // retried without counting.
        int count = 0;
        while (count < extraNum)
        {
            int i = UnityEngine.Random.Range(0, _aGridValue.GetLength(0));
            int j = UnityEngine.Random.Range(0, _aGridValue.GetLength(1));
            if (_aGridValue[i, j] == 0)
            {
                continue;
            }
            _aGridValue[i, j] = 0;
            count++;
        }
    }
    #endregion


    #region 产生洗牌算法函数
    public void shuffleList<T>(IList<T> list)
    {
        // Fisher–Yates shuffle in place: each step swaps a random element from the first n with
        // position n-1, then shrinks n. Lists of 0 or 1 elements are left as they are.
        int n = list.Count;
        while (n > 1)
        {
            // Range(0, n) is already below n, so the modulo does not change the result.
            int k = UnityEngine.Random.Range(0, n) % n;
            n--;
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }
    #endregion

    #region 四宫格游戏


    /// <summary>
    /// Dead-end flag shared by the 4×4 and 6×6 generators and AnswerSudoku; each sets it false
    /// before a row and true when some cell has no legal value.
    /// </summary>
    private bool GenerateFaild;

    /// <summary>
    /// Last random index, shared by SetValue and the row generators.
    /// </summary>
    private int series;

    /// <summary>
    /// Counts SetValue calls; nothing here reads it.
    /// </summary>
    private int setValueCount;

    /// <summary>
    /// 生成4宫格数独
    /// </summary>
    private int[,] _generatePalace4Grid()
    {
        // Builds a full 4×4 grid [row, column] row by row, picking each cell's value at random
        // from those judgPalaceAddSucced allows given what is already in the table.
        int[,] table = new int[4, 4];

        // Rows are filled in order; a dead end moves index back so earlier rows are refilled.
        for (int index = 0; index < 4; index++)
        {

            GenerateFaild = false;
            for (int j = 0; j < 4; j++)
            {
                // Every cell starts from all four values and drops the ones that clash.
                List<int> indexs = new List<int> { 1, 2, 3, 4 };


                // Stepping i back after RemoveAt keeps the next value from being skipped.
                for (int i = 0; i < indexs.Count; i++)//判断不可行
                {
                    if (!judgPalaceAddSucced(index, j, indexs[i], table, 4))
                    {
                        indexs.RemoveAt(i);
                        i--;
                    }
                }

                // An empty list means the row cannot be finished with the rows above as they are.
                if (indexs.Count <= 0)//无可行方案需要回溯为上一个空间
                {
                    GenerateFaild = true;
                }
                else
                {
                    //生成一个随机数并记录在cell表格内
                    series = UnityEngine.Random.Range(0, indexs.Count);
                    table[index, j] = indexs[series];
                    indexs.RemoveAt(series);
                }

                if (GenerateFaild)
                {

                    // With index above 1, subtracting 2 before the loop's index++ retries the
                    // previous row. At index 0 or 1 it is set to 0, so the next pass starts at row
                    // 1.
                    if (index > 1)
                    {
                        index -= 2;
                    }
                    else
                    {
                        // Cells of abandoned rows are not cleared; each is overwritten when its
                        // row is filled again.
                        index = 0;
                    }
                    break;
                }
            }
        }
        return table;
    }
    #region 判断生成的数字是否可行
    /// <summary>
    /// 判断数字能否填入该格子
    /// </summary>
    /// <param name="x">行</param>
    /// <param name="y">列</param>
    /// <param name="num">数字</param>
    /// <param name="grid">数组</param>
    /// <param name="PalaceNum">宫格边长</param>
    /// <returns></returns>
    private bool judgPalaceAddSucced(int x, int y, int num, int[,] grid, int PalaceNum)
    {
        // 0 is the blank marker and is never a legal value.
        if (num == 0)
        {
            return false;
        }

        //判断行
        for (int i = 0; i < PalaceNum; i++)
        {
            // Looks down column y for num in any other row.
            if (grid[i, y] == num && i != x)
            {
                return false;
            }
        }
        //判断列
        for (int i = 0; i < PalaceNum; i++)
        {
            // Looks along row x for num in any other column.
            if (grid[x, i] == num && i != y)
            {
                return false;
            }
        }

        // Box check for 4×4: rows and columns both split at 2. Cells sharing the target's row or
        // column are skipped there, as the two checks above already covered them.
        if (PalaceNum == 4)
        {
            if (x < 2 && y < 2)//左上角
            {
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        // The target cell itself is skipped too, so re-checking the value a cell
                        // already holds passes.
                        if (grid[i, j] == num && (i != x && j != y))
                        {
                            return false;
                        }
                    }
                }
            }
            else if (x >= 2 && y < 2)//右上角
            {
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        if (grid[i + 2, j] == num && (i + 2 != x && j != y))
                        {
                            return false;
                        }
                    }
                }
            }
            else if (x < 2 && y >= 2)//左下角
            {
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        if (grid[i, j + 2] == num && (i != x && j + 2 != y))
                        {
                            return false;
                        }
                    }
                }
            }
            else if (x >= 2 && y >= 2)//右下角
            {
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        if (grid[i + 2, j + 2] == num && (i + 2 != x && j + 2 != y))
                        {
                            return false;
                        }
                    }
                }
            }

        }
        else if (PalaceNum == 6)
        {
            // Box check for 6×6: boxes are 2 rows by 3 columns. Example: cell (3, 4) has its row
            // in 2..3 and column at least 3, so its box is rows 2-3 and columns 3-5.
            if (x < 2 && y < 3)//左上角
            {
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (grid[i, j] == num && (i != x && j != y))
                        {
                            return false;
                        }
                    }
                }
            }

            else if (x >= 2 && x < 4 && y < 3)//中上角
            {
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (grid[i + 2, j] == num && (i + 2 != x && j != y))
                        {
                            return false;
                        }
                    }
                }
            }
            else if (x >= 4 && y < 3)//右上角
            {
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (grid[i + 4, j] == num && (i + 4 != x && j != y))
                        {
                            return false;
                        }
                    }
                }
            }

            else if (x < 2 && y >= 3)//左下角
            {
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (grid[i, j + 3] == num && (i != x && j + 3 != y))
                        {
                            return false;
                        }
                    }
                }
            }
            else if (x >= 2 && x < 4 && y >= 3)//中下角
            {
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (grid[i + 2, j + 3] == num && (i + 2 != x && j + 3 != y))
                        {
                            return false;
                        }
                    }
                }
            }
            else if (x >= 4 && y >= 3)//右下角
            {
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (grid[i + 4, j + 3] == num && (i + 4 != x && j + 3 != y))
                        {
                            return false;
                        }
                    }
                }
            }
        }
        else if (PalaceNum == 9)
        {
            // Box check for 9×9: 3×3 boxes found by comparing row and column against 3 and 6.
            if (x < 3 && y < 3)//左上角
            {
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (grid[i, j] == num && (i != x && j != y))
                        {
                            return false;
                        }
                    }
                }
            }

            else if (x >= 3 && x < 6 && y < 3)//中上角
            {
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (grid[i + 3, j] == num && (i + 3 != x && j != y))
                        {
                            return false;
                        }
                    }
                }
            }
            else if (x >= 6 && x < 9 && y < 3)//右上角
            {
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (grid[i + 6, j] == num && (i + 6 != x && j != y))
                        {
                            return false;
                        }
                    }
                }
            }

            else if (x < 3 && y >= 3 && y < 6)//左中角
            {
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (grid[i, j + 3] == num && (i != x && j + 3 != y))
                        {
                            return false;
                        }
                    }
                }
            }
            else if (x >= 3 && x < 6 && y >= 3 && y < 6)//中中角
            {
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (grid[i + 3, j + 3] == num && (i + 3 != x && j + 3 != y))
                        {
                            return false;
                        }
                    }
                }
            }
            else if (x >= 6 && x < 9 && y >= 3 && y < 6)//右中角
            {
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (grid[i + 6, j + 3] == num && (i + 6 != x && j + 3 != y))
                        {
                            return false;
                        }
                    }
                }
            }
            else if (x < 3 && y >= 6)//左下角
            {
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (grid[i, j + 6] == num && (i != x && j + 6 != y))
                        {
                            return false;
                        }
                    }
                }
            }
            else if (x >= 3 && x < 6 && y >= 6)//中下角
            {
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (grid[i + 3, j + 6] == num && (i + 3 != x && j + 6 != y))
                        {
                            return false;
                        }
                    }
                }
            }
            else if (x >= 6 && x < 9 && y >= 6)//右下角
            {
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (grid[i + 6, j + 6] == num && (i + 6 != x && j + 6 != y))
                        {
                            return false;
                        }
                    }
                }
            }

        }
        // Reached when no clash is found; for sizes other than 4, 6 and 9 only the row and column
        // are checked.
        return true;
    }
    #endregion

    #region 生成6宫格数独
    /// <summary>  
    /// 随机生成6宫格数独
    /// </summary>  
    private int[,] _generatePalace6Grid()
    {
        // Same algorithm as _generatePalace4Grid with six values and the 2-by-3 boxes of
        // judgPalaceAddSucced.
        int[,] table = new int[6, 6];

        for (int index = 0; index < 6; index++)
        {

            GenerateFaild = false;
            for (int j = 0; j < 6; j++)
            {
                List<int> indexs = new List<int> { 1, 2, 3, 4, 5, 6 };


                for (int i = 0; i < indexs.Count; i++)//判断不可行
                {
                    if (!judgPalaceAddSucced(index, j, indexs[i], table, 6))
                    {
                        indexs.RemoveAt(i);
                        i--;
                    }
                }

                if (indexs.Count <= 0)//无可行方案需要回溯为上一个空间
                {
                    GenerateFaild = true;
                }
                else
                {
                    //生成一个随机数并记录在cell表格内
                    series = UnityEngine.Random.Range(0, indexs.Count);
                    table[index, j] = indexs[series];
                    indexs.RemoveAt(series);
                }

                if (GenerateFaild)
                {

                    // Same backing-up rule as the 4×4 generator: back one row above index 1,
                    // otherwise restart at row 1.
                    if (index > 1)
                    {
                        index -= 2;
                    }
                    else
                    {
                        index = 0;
                    }
                    break;
                }
            }
        }
        return table;
    }
    #endregion
    #endregion





    #region 生成9*9数独方法
    /// <summary>
    /// 生成标准数独
    /// </summary>
    /// <returns></returns>
    private int[] _generateValidGrid()
    {
        // Flat row-major array: cell (i, j) is at i * CellLength + j.
        int[] aGrid = new int[CellLength * CellLength];
        //基于行列值的规则推算简单数独
        for (int i = 0; i < CellLength; i++)
        {
            for (int j = 0; j < CellLength; j++)
            {
                // Base pattern shifts each row by 3 and each band by one more. Example: row 1
                // starts at (3 + 0) % 9 + 1 = 4 and row 3 at (9 + 1) % 9 + 1 = 2; i / 3 is already
                // integer division, so Floor has no effect.
                aGrid[i * CellLength + j] = (int)(i * 3 + Mathf.Floor(i / 3) + j) % CellLength + 1;
            }
        }

        //利用变换对有效数独适当变换

        //① 随机交换两个数字42次
        for (int i = 0; i < 42; i++)
        {
            // Relabels two distinct digits across the whole grid; swapping labels keeps every row,
            // column and box a set of distinct values.
            int r1 = UnityEngine.Random.Range(1, CellLength + 1);
            int r2 = 0;

            do
            {
                r2 = UnityEngine.Random.Range(1, CellLength + 1);

            } while (r1 == r2);

            // Each cell is changed at most once per swap because the two cases are exclusive.
            for (int j = 0; j < CellLength; j++)
            {
                for (int k = 0; k < CellLength; k++)
                {
                    if (aGrid[j * CellLength + k] == r1)
                        aGrid[j * CellLength + k] = r2;
                    else if (aGrid[j * CellLength + k] == r2)
                        aGrid[j * CellLength + k] = r1;
                }
            }
        }
        //② 随机小宫格的行、列变换.
        for (int i = 0; i < 42; i++)
        {
            // Steps two to four index with a fixed width of 9, whatever CellLength is.
            int r1 = UnityEngine.Random.Range(0, 3);
            int r2 = UnityEngine.Random.Range(0, 3);

            // In every row, swaps the column at offset i % 3 inside stack r1 with the column at
            // the same offset inside stack r2.
            for (int j = 0; j < 9; j++)
            {
                int temp = aGrid[j * 9 + (r1 * 3 + i % 3)];
                aGrid[j * 9 + (r1 * 3 + i % 3)] = aGrid[j * 9 + (r2 * 3 + i % 3)];
                aGrid[j * 9 + (r2 * 3 + i % 3)] = temp;
            }
        }
        //③ 随机交换3行或者3列
        for (int i = 0; i < 42; i++)
        {
            // Swaps two columns of the same stack, (i % 3) * 3 + r1 and + r2; r1 may equal r2, in
            // which case nothing changes.
            int r1 = UnityEngine.Random.Range(0, 3);
            int r2 = UnityEngine.Random.Range(0, 3);

            for (int j = 0; j < 9; j++)
            {

                int temp = aGrid[j * 9 + (i % 3 * 3 + r1)];
                aGrid[j * 9 + (i % 3 * 3 + r1)] = aGrid[j * 9 + (i % 3 * 3 + r2)];
                aGrid[j * 9 + (i % 3 * 3 + r2)] = temp;
            }
        }
        //④ 随机交换3栏

        for (int i = 0; i < 42; i++)
        {
            // Swaps two rows of the same band, chosen the same way as the column swap above.
            int r1 = UnityEngine.Random.Range(0, 3);
            int r2 = UnityEngine.Random.Range(0, 3);

            for (int j = 0; j < 9; j++)
            {
                int temp = aGrid[(i % 3 * 3 + r1) * 9 + j];
                aGrid[(i % 3 * 3 + r1) * 9 + j] = aGrid[(i % 3 * 3 + r2) * 9 + j];
                aGrid[(i % 3 * 3 + r2) * 9 + j] = temp;
            }
        }
        return aGrid;
    }
    /// <summary>  
    /// 转换矩阵从线性大小到单位矩阵  
    /// </summary>  
    /// <param name="aGrid"></param>  
    private int[,] _convertToMatrix(int[] aGrid)
    {
        // Unpacks a flat row-major 81-value array into [row, column].
        int[,] Matrix = new int[9, 9];
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                Matrix[i, j] = aGrid[i * 9 + j];
            }
        }
        return Matrix;
    }

    /// <summary>  
    /// 生成精确覆盖所用的行列矩阵
    /// </summary>  
    public void genmat()
    {
        // Exact-cover tables for 9×9: 729 candidate rows (cell, digit) and 324 constraints. C
        // lists the 4 constraints each candidate covers; R lists the 9 candidates that cover each
        // constraint.
        R = new int[9 * 4 * 9, 9];
        C = new int[9 * 9 * 9, 4];

        int[] tct = new int[9 * 4 * 9];

        int i, j, t;
        int r;

        // Candidate index i = 81r + 9j + k for row r, column j and digit k (0-based); t is the
        // number of candidates, 729.
        for (i = r = 0, t = 9 * 9 * 9; r < 9; r++)
        {
            for (j = 0; j < 9; j++)
            {
                for (int k = 0; k < 9; k++, i++)
                {
                    // Constraint groups: 0-80 cell filled, 81-161 digit in box, 162-242 digit in
                    // row, 243-323 digit in column. Example r 0, j 4, k 2 (i = 38) covers 4, 92,
                    // 164 and 281.
                    C[i, 0] = 9 * r + j;
                    // (r / 3 * 3 + j / 3) is the box number 0 to 8.
                    C[i, 1] = (r / 3 * 3 + j / 3) * 9 + k + 9 * 9;
                    C[i, 2] = 9 * r + k + 2 * 9 * 9;
                    C[i, 3] = 9 * j + k + 3 * 9 * 9;
                }
            }
        }
        // tct counts how many candidates have been recorded for each constraint so far.
        for (i = 0; i < 9 * 4 * 9; i++) tct[i] = 0;
        // Each constraint ends up with exactly 9 candidates, filling R[col, 0..8].
        for (i = 0; i < t; i++)
        {//处理
            for (j = 0; j < 4; j++)
            {
                int col = C[i, j];
                // The post-increment stores the candidate and moves that constraint's slot counter
                // on.
                R[col, tct[col]++] = i;
            }
        }

    }
    private int sd_update(int[] sr, int[] sc, int r, int v)
    {

        // Selects (v = 1) or unselects (v = -1) candidate r. sr counts, for each candidate, how
        // many selected choices block it; sc counts, for each constraint, how many unblocked
        // candidates remain. Returns (smallest count seen << 16) | that constraint, or 10 in the
        // high part if none was seen.
        int circs = 0x0;
        int minr = 10;
        int s_minc = 0;

        for (circs = 0; circs < 4; circs++)
        {
            // Adding 128 marks r's constraints as covered; their counts stay far above 10, so the
            // minimum searches never pick them.
            sc[C[r, circs]] += (v << 7);
        }
        for (circs = 0; circs < 4; circs++)
        {
            int col = C[r, circs];
            // Selecting blocks every candidate that shares one of r's constraints, r included.
            if (v > 0)
            {
                for (int j = 0; j < 9; j++)
                {
                    int rr;
                    // A candidate that was already blocked is skipped, so each constraint's count
                    // drops only once per candidate.
                    if ((sr[rr = R[col, j]]++) != 0) continue;
                    for (int c = 0; c < 4; c++)
                    {
                        // While lowering counts, the smallest one is tracked so the caller can
                        // branch on it without a full scan.
                        if ((--sc[C[rr, c]]) < minr) { minr = sc[C[rr, c]]; s_minc = C[rr, c]; }
                    }
                }
            }
            else
            {//取消行/列的元素
                for (int j = 0; j < 9; j++)
                {
                    int rr;
                    // Don't go any further if the row wasn't selected
                    if ((--sr[rr = R[col, j]]) != 0) continue;

                    // Loop through all elements of this row
                    int c1 = C[rr, 0];
                    int c2 = C[rr, 1];
                    int c3 = C[rr, 2];
                    int c4 = C[rr, 3];

                    sc[c1]++;
                    sc[c2]++;
                    sc[c3]++;
                    sc[c4]++;
                }
            }

        }
        // Unselecting never finds a minimum, so it returns 10 in the high part.
        return ((minr << 16) | s_minc);
    }
    /// <summary>
    /// Constraint-to-candidates table filled by genmat.
    /// </summary>
    private int[,] R;
    /// <summary>
    /// Candidate-to-constraints table filled by genmat.
    /// </summary>
    private int[,] C;

    /// <summary>  
    /// 取得数独的解答数目  
    /// </summary>  
    /// <param name="aGrid"></param>  
    public int SolveGrid(int[,] aGrid)
    {
        // Counts solutions of a 9×9 grid with an iterative exact-cover search and stops at 2, so 1
        // means the puzzle is unique. genmat must have built R and C first.
        int i, minc, rtmp, v;
        int cont = 0;
        int mrv;
        int[] c = new int[9 * 9 * 9];   // which numbers are used?
        int[] aRowPos = new int[9 * 4 * 9];   // how many numbers in row/col/block?
        int[] choice = new int[9 * 9];   // which row are we using at each step?
        int[] col_sel = new int[9 * 9];   // which column have we selected
        int[] ret_rows = new int[9 * 9];

        // No candidate is blocked at the start.
        for (i = 0; i < 9 * 9 * 9; i++)
        {
            c[i] = 0;
        }

        for (i = 0; i < 9 * 4 * 9; i++)
        {
            // Every constraint starts with its 9 candidates available.
            aRowPos[i] = 9; // Reset row counter
        }

        int CurRowIdx = 0;
        for (int j = 0; j < 9; j++)
        {
            for (int k = 0; k < 9; k++)//数独矩阵范围限制
            {
                // Convert grid num (1..9) to a value 0..8, or if there is no number defined
                // then value is -1;
                int num = (aGrid[j, k] >= 1 && aGrid[j, k] <= 9) ? aGrid[j, k] - 1 : -1;

                if (num >= 0)
                {
                    // Each given selects candidate cellIndex * 9 + digit before the search starts.
                    sd_update(c, aRowPos, CurRowIdx * 9 + num, 1);
                }

                // Givens reduce the search depth: one level is needed per blank cell.
                if (num >= 0) cont++;
                col_sel[CurRowIdx] = choice[CurRowIdx] = -1;
                ret_rows[CurRowIdx] = num;
                CurRowIdx++;
            }
        }
        // z counts solutions, Level is the search depth and direct is 1 going forward or -1
        // backing up.
        int z = 0;
        int Level = 0;
        int direct = 1;
        // Packs count 10 with constraint 0, forcing a full scan at the first level.
        mrv = 0x000A0000;

        // Search for up to two soloutions
        while (true)
        {
            // Runs until all blanks are covered (a solution) or the search backs up past level 0
            // (no more solutions).
            while (Level >= 0 && Level < 9 * 9 - cont)
            {
                if (direct == 1)
                {
                    // The minimum from the last selection is used directly when it is 0 or 1;
                    // otherwise all 324 constraints are scanned for the fewest options.
                    minc = mrv >> 16;
                    choice[Level] = mrv & 0xffff;
                    if (minc > 1)
                    {
                        // The scan stops early at a constraint with at most one option, since none
                        // can be better.
                        for (i = 0; i < 324; i++)
                        {
                            if (aRowPos[i] < minc)
                            {
                                minc = aRowPos[i];
                                choice[Level] = i;
                                if (minc <= 1) break;
                            }
                        }
                    }
                    // A constraint with no options, or no constraint found under 10, is a dead
                    // end: mark this level empty and back up.
                    if (minc == 0 || minc == 10) col_sel[Level--] = direct = -1;
                }

                // Remove the move made at this level
                i = choice[Level];
                // When backing up, the candidate chosen at this level is unselected before the
                // next one is tried.
                if (direct == -1 && col_sel[Level] >= 0)
                    sd_update(c, aRowPos, R[i, col_sel[Level]], -1);

                // Tries the next unblocked candidate of the chosen constraint after the one used
                // last; col_sel of -1 starts at the first.
                for (rtmp = col_sel[Level] + 1; rtmp < 9; rtmp++)
                {
                    if (c[R[i, rtmp]] == 0) break;
                }

                // A usable candidate is selected and the search moves one level deeper with the
                // new minimum hint.
                if (rtmp < 9)
                {
                    mrv = sd_update(c, aRowPos, R[i, rtmp], 1);
                    col_sel[Level++] = rtmp;
                    direct = 1;
                }
                else
                {
                    // All candidates of this constraint are used up, so back up one more level.
                    col_sel[Level--] = direct = -1;
                }
            }
            // Backing up past the root means the whole tree has been searched.
            if (Level < 0) break;

            // A full depth means one solution; the search backs up from it to look for another.
            z++;
            Level--;
            direct = -1;
            // A second solution is enough to know the puzzle is not unique.
            if (z > 1) return z;
        }
        return z;
    }

    private void _generateSudoku()
    {
        // Digs random masks from the answer until SolveGrid reports exactly one solution. It runs
        // without yielding, so all retries happen within the current frame.
        bool isUnique = false;
        _aGridValue = new int[9, 9];

        // There is no retry limit; the loop ends only on a unique puzzle.
        while (true)
        {
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    _aGridValue[i, j] = _aStartingGrid[i, j];
                }
            }


            // Each try starts from a fresh copy of the answer, so blanks from rejected masks do
            // not carry over.
            _generateMask();


            // Returns 0, 1 or 2; only 1 is accepted.
            int numSolutions = SolveGrid(_aGridValue);

            if (numSolutions == 1)
                isUnique = true;

            // isUnique is never reset, but the loop breaks as soon as it is set.
            if (isUnique)
            {
                // Seed creation and the fill-or-share choice mirror the 4×4 and 6×6 branches of
                // StartFillTable.
                generateSeed();
                //赋予数据
                if (!GameData.isShareMode)
                {
                    for (int i = 0; i < 9; i++)
                    {
                        for (int j = 0; j < 9; j++)
                        {

                            CellTotal[j, i].BlockNum = _aGridValue[i, j];
                            CellTotal[j, i].SetBlockText();
                        }
                    }
                }
                else
                {
                    GameData.isShareMode = false;
                    if (GameData.CellNum != string.Empty)
                    {
                        ShowShare();
                    }
                    else
                    {
                        // Uses Invoke with a 2-second delay because this is a plain method, not
                        // the coroutine, and cannot yield.
                        Invoke("ShowShare", 2f);
                    }

                }

                break;
            }



        }

    }


    #endregion




    #region 存储游戏进度
    /// <summary>
    /// 保存游戏进度
    /// </summary>
    public void StoreGameInfo()
    {
        // Saves progress to PlayerPrefs as text: "$mode", "$difficulty" and "$gametime" lines,
        // then the answer, puzzle and shown-text grids and "$sign" lines with pencil marks, which
        // LoadGameInfo reads back by section name.
        string storeData = string.Empty;

        //mode
        string mode = "$mode " + GameData.gameMode.ToString();

        //gameDifficulty
        string gameDifficulty = "$difficulty " + GameData.gameDifficulty.ToString();

        //OverTimeFloat
        string gameTime = "$gametime " + GameData.OverTimeFloat.ToString();

        //_aStartingGrid
        string startingGrid = "$startingGrid \n";
        // Both grids are written transposed: text line i lists [0, i], [1, i] and so on.
        // LoadGameInfo reads element k of line j into [k, j], which restores the original
        // indexing.
        for (int i = 0; i < _aStartingGrid.GetLength(0); i++)
        {
            for (int j = 0; j < _aStartingGrid.GetLength(1); j++)
            {
                // Values are separated by spaces; the trailing space is dropped by the loader's
                // split.
                startingGrid = startingGrid + _aStartingGrid[j, i] + " ";
            }
            startingGrid += "\n";
        }

        //_aGridValue
        string gridValue = "$gridValue \n";
        for (int i = 0; i < _aGridValue.GetLength(0); i++)
        {
            for (int j = 0; j < _aGridValue.GetLength(1); j++)
            {
                gridValue = gridValue + _aGridValue[j, i] + " ";
            }
            gridValue += "\n";
        }

        //cell.m_Text.text
        string nowGrid = "$nowGrid \n";
        // Written even when no cell has marks, so the section is always present and loads as an
        // empty array.
        string JudgMentGrid = "$sign ";
        for (int i = 0; i < CellTotal.GetLength(0); i++)
        {
            for (int j = 0; j < CellTotal.GetLength(1); j++)
            {
                // Line i lists the shown text of column i from top to bottom; empty text is saved
                // as 0, which replay later ignores.
                if (CellTotal[i, j].m_Text.text == string.Empty)
                    nowGrid += "0 ";
                else
                    nowGrid = nowGrid + CellTotal[i, j].m_Text.text + " ";


                //获取记号数组
                if (CellTotal[i, j].SignNum.Count > 0)
                {
                    // Each marked cell gets one line "x y m1 m2 ...", with CellX and CellY
                    // followed by its marks in SignNum order.
                    JudgMentGrid = JudgMentGrid + "\n" + CellTotal[i, j].CellX.ToString() + " " + CellTotal[i, j].CellY.ToString() + " ";
                    for (int k = 0; k < CellTotal[i, j].SignNum.Count; k++)
                    {
                        JudgMentGrid = JudgMentGrid + CellTotal[i, j].SignNum[k].ToString() + " ";

                    }
                }
            }
            nowGrid += "\n";
        }



        // Sections are joined with newlines; each label begins with '$', which is what the loader
        // splits on.
        storeData = mode + '\n' + gameDifficulty + '\n' + gameTime + '\n' + startingGrid + gridValue + nowGrid + JudgMentGrid;
        Debug.Log("存档信息\n" + storeData + "\n存储成功");

        // Challenge saves use their own key per mode and difficulty, so they never overwrite
        // normal saves.
        if (GameData.GameIsChallenge)
        {
            PlayerPrefs.SetString(GameData.gameMode.ToString() + GameData.gameDifficulty.ToString() + "ChallengeInfo", storeData);

        }
        else
        {
            PlayerPrefs.SetString(GameData.gameMode.ToString() + GameData.gameDifficulty.ToString() + "GameInfo", storeData);
            // Normal saves also store their difficulty under a per-mode key so LoadGameInfo can
            // find the latest save for that mode.
            PlayerPrefs.SetString(GameData.gameMode.ToString() + "GameInfo", GameData.gameDifficulty.ToString());
        }
    }
    #endregion

    #region 加载游戏信息
    /// <summary>
    /// 加载游戏信息
    /// </summary>
    public void LoadGameInfo()
    {
        // Fills GameData.data.File_* from the saved text; StartLocalGame then uses those values.
        // Sections are recognized by their labels, in any order.
        string storeData = string.Empty;
        if (GameData.GameIsChallenge)
        {
            storeData = PlayerPrefs.GetString(GameData.gameMode.ToString() + GameData.gameDifficulty.ToString() + "ChallengeInfo", "null");
        }
        else
        {
            // The key is rebuilt from the mode and the difficulty stored by StoreGameInfo; a
            // missing save returns the literal "null", which matches no section and leaves the
            // File_* values as they were.
            storeData = PlayerPrefs.GetString(GameData.gameMode.ToString() + PlayerPrefs.GetString(GameData.gameMode + "GameInfo") + "GameInfo", "null");
        }



        //制作临时条数
        string[] judgData = storeData.Split(new string[] { "$" }, StringSplitOptions.RemoveEmptyEntries);
        // Each part after splitting on '$' is one section beginning with its label.
        Debug.Log("读取文档信息\n" + storeData + "信息数组长度" + judgData.Length + "\n" + judgData);

        // Sections not recognized below are ignored.
        for (int i = 0; i < judgData.Length; i++)
        {
            //获取游戏模式
            if (judgData[i].StartsWith("mode"))
            {
                // Removing the label and trimming leaves the enum name written by StoreGameInfo;
                // Enum.Parse throws on an unknown name.
                string tempMode = judgData[i].Replace("mode", string.Empty).Trim();
                GameData.data.File_gameMode = (GameMode)Enum.Parse(typeof(GameMode), tempMode);
            }
            else if (judgData[i].StartsWith("difficulty"))
            {
                string tempDifficulty = judgData[i].Replace("difficulty", string.Empty).Trim();
                GameData.data.File_gameDifficulty = (GameDifficulty)Enum.Parse(typeof(GameDifficulty), tempDifficulty);
            }
            else if (judgData[i].StartsWith("gametime"))
            {
                string tempGameTime = judgData[i].Replace("gametime", string.Empty).Trim();
                GameData.data.File_gameTime = float.Parse(tempGameTime);
            }
            else if (judgData[i].StartsWith("startingGrid"))
            {
                string tempStartingGrid = judgData[i].Replace("startingGrid", string.Empty).Trim();
                Debug.Log("startingGrid\n" + tempStartingGrid);
                string[] tempStartingGridData = tempStartingGrid.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                // The grid is sized from the number of lines, which assumes as many values per
                // line as there are lines.
                GameData.data.File_startingGrid = new int[tempStartingGridData.Length, tempStartingGridData.Length];
                for (int j = 0; j < tempStartingGridData.Length; j++)
                {
                    string[] startingGridLine = tempStartingGridData[j].Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                    for (int k = 0; k < startingGridLine.Length; k++)
                    {
                        // Element k of line j goes to [k, j], undoing the transposed write in
                        // StoreGameInfo.
                        GameData.data.File_startingGrid[k, j] = int.Parse(startingGridLine[k]);
                    }
                }
            }
            else if (judgData[i].StartsWith("gridValue"))
            {
                string tempGridValue = judgData[i].Replace("gridValue", string.Empty).Trim();
                Debug.Log("gridValue\n" + tempGridValue);
                string[] tempGridValueData = tempGridValue.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                GameData.data.File_gridValue = new int[tempGridValueData.Length, tempGridValueData.Length];
                for (int j = 0; j < tempGridValueData.Length; j++)
                {
                    string[] gridValueLine = tempGridValueData[j].Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                    for (int k = 0; k < gridValueLine.Length; k++)
                    {
                        GameData.data.File_gridValue[k, j] = int.Parse(gridValueLine[k]);
                    }
                }
            }
            else if (judgData[i].StartsWith("nowGrid"))
            {
                string tempNowGrid = judgData[i].Replace("nowGrid", string.Empty).Trim();
                Debug.Log("nowGrid\n" + tempNowGrid);
                string[] tempNowGridData = tempNowGrid.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                // File_NowGrid[a, b] ends up holding the text of CellTotal[b, a], which is why
                // StartLocalGame reads [i, j] for CellTotal[j, i].
                GameData.data.File_NowGrid = new int[tempNowGridData.Length, tempNowGridData.Length];
                for (int j = 0; j < tempNowGridData.Length; j++)
                {
                    string[] nowGridLine = tempNowGridData[j].Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                    for (int k = 0; k < nowGridLine.Length; k++)
                    {
                        // Parsing fails on any shown text that is not an integer.
                        GameData.data.File_NowGrid[k, j] = int.Parse(nowGridLine[k]);
                    }
                }
            }
            else if (judgData[i].StartsWith("sign"))//设置记号数组
            {
                string tempSignData = judgData[i].Replace("sign", string.Empty).Trim();
                string[] tempSignGridData = tempSignData.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                // An empty "$sign" section gives zero entries, so StartLocalGame skips mark
                // replay.
                GameData.data.File_JudgInfo = new FileJudgData[tempSignGridData.Length];
                for (int j = 0; j < tempSignGridData.Length; j++)
                {
                    string[] signData = tempSignGridData[j].Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                    List<int> judgNums = new List<int>();
                    for (int k = 0; k < signData.Length; k++)
                    {
                        // The first two tokens are the cell's x and y; every later token is a
                        // mark.
                        if (k >= 2)
                        {
                            // Each character is parsed as its own digit, so marks are assumed to
                            // be single digits.
                            for (int index = 0; index < signData[k].Length; index++)
                            {
                                judgNums.Add(int.Parse(signData[k][index].ToString()));
                            }
                        }
                    }
                    GameData.data.File_JudgInfo[j] = new FileJudgData();//初始化防止报错
                    // The object is created first because the array starts with null entries, then
                    // filled with the cell coordinates and its marks.
                    GameData.data.File_JudgInfo[j].GetJudgData(int.Parse(signData[0]), int.Parse(signData[1]), judgNums.ToArray());

                }

            }
        }
        Debug.Log("读取文档信息\n游戏模式:" + GameData.data.File_gameMode + "\n游戏难度:" + GameData.data.File_gameDifficulty + "\n所用时间:" + GameData.data.File_gameTime);
    }
    #endregion
}
