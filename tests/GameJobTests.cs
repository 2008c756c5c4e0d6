/*
 * Drives the game through the TestGame harness with text commands ("tap", "drag", "send", "key")
 * and timed Wait calls, then checks the result in the GameManager and GameData singletons,
 * PlayerPrefs and the UI tree. The helpers build on each other. Seeded loads a shared seed through
 * the invitation panel. Solve reads the hidden answer grid by reflection and taps every empty
 * cell. Board prints the grid row by row, and Clock formats milliseconds the way the timer bar
 * does. Each test opens its own game in a using block, but reads static state that the game code
 * shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameJobTests
{
    // 4x4: 1 . 4 2 / . 2 1 3 / 2 1 . 4 / 3 4 . 1; answers r1c2 3, r2c1 4, r3c3 3, r4c3 2.
    const string Seed = "0$QS$1*DV$g4$1J!U+$BB1$hW$1d";
    /// <summary>
    /// Path prefix of the in-game top bar, which holds the Time text and the Prompt group with the
    /// hint count.
    /// </summary>
    const string Bar = "Canvas/GamePanel/PalaceUperParent(Clone)/PalaceUper/TimeGround/";

    /// <summary>
    /// The prefs array holds name/value pairs, such as "HintNum", 1. The seed goes to the
    /// ScriptsContainer's GetCellNum, which opens the invitation panel. The tap on PlayButton then
    /// starts that board. The 3 second wait lets the board load before a test taps cells.
    /// </summary>
    static TestGame Seeded(string seed = Seed, params object[] prefs)
    {
        TestGame game = TestGame.Start(prefs: prefs);
        game.Run("send ScriptsContainer GetCellNum " + seed);
        game.Wait(0.5f);
        game.Run("tap Canvas/InvitedPanel/PlayButton");
        game.Wait(3f);
        return game;
    }

    /// <summary>
    /// Cells are named "r&lt;row&gt;c&lt;column&gt;", both counted from 1.
    /// </summary>
    static GroundBlock Cell(TestGame game, string name) { return game.Get<GroundBlock>(name); }

    static string Text(TestGame game, string path) { return game.Get<Text>(path).text; }

    /// <summary>
    /// Minutes are total minutes, so they are not wrapped at 60. Seconds come from the Seconds part
    /// and are not rounded. For example, 61000 ms gives "01:01" and 5999000 ms gives "99:59".
    /// </summary>
    static string Clock(float ms)
    {
        TimeSpan t = TimeSpan.FromMilliseconds(ms);
        return ((int)t.TotalMinutes).ToString("00") + ":" + t.Seconds.ToString("00");
    }

    /// <summary>
    /// Counts the active children under panel/Stars, which is the number of stars shown, for
    /// example 2 for difficulty Start2.
    /// </summary>
    static int Stars(TestGame game, string panel)
    {
        Transform row = game.Find(panel + "/Stars").transform;
        return Enumerable.Range(0, row.childCount).Count(i => row.GetChild(i).gameObject.activeSelf);
    }

    /// <summary>
    /// CellTotal is indexed [column, row], so the outer Range walks rows. An empty text prints as
    /// "." and rows are joined by "/", giving strings such as "1.42/.213/21.4/34.1". Wrong entries
    /// show too, because it reads the cell text rather than BlockNum.
    /// </summary>
    static string Board()
    {
        GroundBlock[,] cells = GameManager.manager.CellTotal;
        int n = cells.GetLength(0);
        return string.Join("/", Enumerable.Range(0, n).Select(r => string.Concat(Enumerable.Range(0, n).Select(c =>
            cells[c, r].m_Text.text == "" ? "." : cells[c, r].m_Text.text))));
    }

    /// <summary>
    /// _aStartingGrid is indexed [row, column], the other way round from CellTotal. Both loops use
    /// GetLength(0), so the board must be square. Any cell that already shows text is left as it
    /// is, so this completes a board only when no wrong numbers are on it.
    /// </summary>
    static void Solve(TestGame game)
    {
        GameManager gm = GameManager.manager;
        int[,] answer = TestGame.Field<int[,]>(gm, "_aStartingGrid");
        for (int r = 0; r < answer.GetLength(0); r++)
            for (int c = 0; c < answer.GetLength(0); c++)
                if (gm.CellTotal[c, r].m_Text.text == "") game.Run("tap r" + (r + 1) + "c" + (c + 1), "tap n" + answer[r, c]);
    }

    /// <summary>
    /// Pauses, then leaves through the pause panel's Home button. The waits let each panel open
    /// before the next tap.
    /// </summary>
    static void Home(TestGame game)
    {
        game.Run("tap pausebtn");
        game.Wait(0.5f);
        game.Run("tap Canvas/PausePanel/HomeButton");
        game.Wait(1f);
    }

    [Fact]
    public void NewPuzzleIsValidWithTheGivensOfItsDifficulty()
    {
        // Each triple is board size, star count and the givens expected: 4x4 at 1 star keeps 12,
        // 6x6 at 3 stars keeps 21, and 9x9 at 2 stars keeps 40.
        foreach (int[] c in new[] { new[] { 4, 1, 12 }, new[] { 6, 3, 21 }, new[] { 9, 2, 40 } })
        {
            using (TestGame game = TestGame.Start())
            {
                // Marks where the log stood before NewGame, so the banner check at the end only
                // looks at lines from this game.
                int logStart = game.Log.ToString().Length;
                game.NewGame(c[0], c[1]);
                // Box width and height per size: 4 gives 2x2, 6 gives 3 wide by 2 high, 9 gives
                // 3x3.
                int n = c[0], bw = n == 4 ? 2 : 3, bh = n == 9 ? 3 : 2, givens = 0;
                GameManager gm = GameManager.manager;
                // board is always 9x9 because only the 9x9 case passes it to SolveGrid.
                int[,] answer = TestGame.Field<int[,]>(gm, "_aStartingGrid"), board = new int[9, 9];
                var seen = new HashSet<string>();
                for (int r = 0; r < n; r++)
                {
                    for (int col = 0; col < n; col++)
                    {
                        int v = answer[r, col], given = gm.CellTotal[col, r].BlockNum;
                        Assert.InRange(v, 1, n);
                        // Uses & rather than &&, so all three Add calls run. Any value repeated in
                        // a row, column or box fails the check. The box index is r / bh * (n / bw)
                        // + col / bw; for 6x6, r 3 and col 4 give 1 * 2 + 1 = 3.
                        Assert.True(seen.Add("r" + r + v) & seen.Add("c" + col + v) & seen.Add("b" + (r / bh * (n / bw) + col / bw) + v));
                        // BlockNum 0 marks an empty cell. Only givens must match the answer grid.
                        if (given == 0) continue;
                        Assert.Equal(v, given);
                        board[r, col] = given;
                        givens++;
                    }
                }
                Assert.Equal(c[2], givens);
                // SpaceNum holds the number of empty cells, which is the cells minus the givens.
                Assert.Equal(n * n - givens, GameData.SpaceNum);
                // Only the 9x9 givens are passed to SolveGrid, and the test expects 1 back.
                if (n == 9) Assert.Equal(1, gm.SolveGrid(board));
                Assert.Equal("GameBgm", MusicBase.music.audioSource.clip.name);
                Assert.Equal(GameState.playing, GameData.gameState);
                // The clock has already passed one second of game time by the time NewGame
                // returns.
                Assert.True(GameData.OverTimeFloat > 1000f);
                Assert.Equal(Clock(GameData.OverTimeFloat), Text(game, Bar + "Time"));
                Assert.Contains("banner defaultBanner shown", game.Log.ToString().Substring(logStart));
            }
        }
    }

    [Fact]
    public void NewPuzzle9x9IsFullAfterItsSearchTakesBackATry()
    {
        using (TestGame game = TestGame.Start())
        {
            // With this seed a try fails after lone candidates were filled in; they must be taken back with it.
            typeof(GameManager).GetField("random", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(GameManager.manager, new System.Random(661));
            // The seeded generator must be in place before NewGame, because the board is generated
            // from it.
            game.NewGame(9, 2);
            int[,] answer = TestGame.Field<int[,]>(GameManager.manager, "_aStartingGrid");
            Assert.NotNull(answer);
            var seen = new HashSet<string>();
            for (int r = 0; r < 9; r++)
                for (int c = 0; c < 9; c++)
                    Assert.True(answer[r, c] >= 1 && answer[r, c] <= 9 && seen.Add("r" + r + answer[r, c]) & seen.Add("c" + c + answer[r, c]) & seen.Add("b" + (r / 3 * 3 + c / 3) + answer[r, c]));
            // 40 digits on the board match the givens of a 9x9 puzzle at 2 stars.
            Assert.Equal(40, Board().Count(char.IsDigit));
        }
    }

    [Fact]
    public void SelectingACellShowsItsPromptsAndTheSameNumbers()
    {
        using (TestGame game = Seeded())
        {
            // r1c2 is filled with its answer 3, then r4c1 is selected, which holds a given 3.
            game.Run("tap r1c2", "tap n3", "tap r4c1");
            PalaceScript ps = GameManager.manager.palace;
            Assert.Same(Cell(game, "r4c1"), GameManager.manager.SelectedCell);
            // r4c1 lights row prompt 3, column prompt 0 and box prompt 2. With 2x2 boxes, row
            // index 3 / 2 = 1 and column 0 give box 1 * 2 + 0 = 2. The next line checks that no
            // other prompt is lit.
            Assert.True(ps.PromptX[3].activeSelf && ps.PromptY[0].activeSelf && ps.PromptPalace[2].activeSelf);
            Assert.Equal(3, ps.PromptX.Concat(ps.PromptY).Concat(ps.PromptPalace).Count(p => p.activeSelf));
            UIManager ui = UIManager.manager;
            // Cells holding the selected cell's number are highlighted. r1c2 holds an entered 3
            // and r2c4 a given 3, while r1c1 keeps the plain ground.
            Assert.Same(ui.greenGridGround, Cell(game, "r1c2").m_Image.sprite);
            Assert.Same(ui.YellowGridGround, Cell(game, "r2c4").m_Image.sprite);
            Assert.Same(ui.peopleGridGround, Cell(game, "r1c1").m_Image.sprite);

            // Tapping the selected cell again clears the selection and every highlight.
            game.Run("tap r4c1");
            Assert.Null(GameManager.manager.SelectedCell);
            Assert.DoesNotContain(ps.PromptX.Concat(ps.PromptY).Concat(ps.PromptPalace), p => p.activeSelf);
            Assert.Same(ui.peopleGridGround, Cell(game, "r2c4").m_Image.sprite);
        }
    }

    [Fact]
    public void NumbersEnteredByTapAndDragAreJudgedAndTheLastOneWins()
    {
        using (TestGame game = Seeded())
        {
            // A correct number sets BlockNum and shows magenta. Dragging a number button onto a
            // cell enters it the same way.
            game.Run("tap r1c2", "tap n3");
            Assert.Equal(3, Cell(game, "r1c2").BlockNum);
            Assert.Equal(Color.magenta, Cell(game, "r1c2").m_Text.color);
            game.Run("drag n4 r2c1");
            Assert.Equal(4, Cell(game, "r2c1").BlockNum);
            Assert.Equal(Color.magenta, Cell(game, "r2c1").m_Text.color);
            game.Wait(0.5f);

            // The answer at r3c3 is 3. A 2 there clashes with the given 2 at r3c1, so both show
            // red and BlockNum stays 0. SpaceNum is 4 empty cells minus the 2 correct entries.
            game.Run("tap r3c3", "tap n2");
            Assert.Equal("2", Cell(game, "r3c3").m_Text.text);
            Assert.Equal(0, Cell(game, "r3c3").BlockNum);
            Assert.Equal(Color.red, Cell(game, "r3c3").m_Text.color);
            Assert.Equal(Color.red, Cell(game, "r3c1").m_Text.color);
            Assert.Equal(2, GameData.SpaceNum);

            // r3c3 is still selected, so n3 replaces the wrong 2, and the drag fills the last
            // cell. The game-over panel appears only after a delay of between 0.5 and 1.5 seconds.
            game.Run("tap n3", "drag n2 r4c3");
            game.Wait(0.5f);
            Assert.False(game.Active("Canvas/GameOverPanel"));
            game.Wait(1f);
            Assert.Equal("1342/4213/2134/3421", Board());
            Assert.True(game.Active("Canvas/GameOverPanel"));
        }
        // 1 . . . / . . 1 3 / 2 1 3 4 / 3 4 2 1: r1c2 takes 2 or 3 without a clash; a change counts the cell once.
        using (TestGame game = Seeded("0$Po$2*N$hW$1d!U+$BB1$hW$1d"))
        {
            game.Run("tap r1c2", "tap n2");
            game.Wait(0.5f);
            game.Run("tap n3");
            Assert.Equal(3, Cell(game, "r1c2").BlockNum);
            // Five empty cells minus the one filled gives 4, even though the cell was filled
            // twice.
            Assert.Equal(4, GameData.SpaceNum);
        }
    }

    [Fact]
    public void PencilModeAddsAndRemovesMarks()
    {
        using (TestGame game = Seeded())
        {
            // In pencil mode, marks go into SignNum in tap order with one child under Sign per
            // mark. BlockNum stays 0.
            game.Run("tap pencil", "tap r1c2", "tap n3", "tap n1");
            GroundBlock cell = Cell(game, "r1c2");
            Assert.Equal(OperationMode.pencil, GameData.operationMode);
            Assert.True(game.Find("pencil").transform.Find("Sign2").gameObject.activeSelf);
            Assert.Equal(new[] { 3, 1 }, cell.SignNum);
            Assert.Equal(2, cell.transform.Find("Sign").childCount);
            Assert.Equal(0, cell.BlockNum);

            // Tapping a number that is already marked removes that mark. The remaining child is
            // then redrawn with the sprite for mark 1.
            game.Run("tap n3");
            game.Wait(0.1f);
            Assert.Equal(new[] { 1 }, cell.SignNum);
            Assert.Equal("Sign1", cell.transform.Find("Sign").GetChild(0).GetComponent<Image>().sprite.name);

            // The cell is still selected, so after switching back to pen, n3 enters a number.
            game.Run("tap pen", "tap n3");
            Assert.Equal(OperationMode.pen, GameData.operationMode);
            Assert.True(game.Find("pen").transform.Find("Sign1").gameObject.activeSelf);
            Assert.Equal(3, cell.BlockNum);
        }
    }

    [Fact]
    public void DeleteClearsTheNumberOrTheMarks()
    {
        using (TestGame game = Seeded())
        {
            // Delete clears BlockNum and the text and hides the cell image. SpaceNum goes back to
            // all 4 empty cells.
            game.Run("tap r1c2", "tap n3", "tap delete");
            game.Wait(0.5f);
            GroundBlock cell = Cell(game, "r1c2");
            Assert.Equal(0, cell.BlockNum);
            Assert.Equal("", cell.m_Text.text);
            Assert.False(cell.m_Image.gameObject.activeSelf);
            Assert.Equal(4, GameData.SpaceNum);

            // In pencil mode one Delete removes every mark on the selected cell.
            game.Run("tap pencil", "tap n1", "tap n2", "tap delete");
            game.Wait(0.1f);
            Assert.Empty(cell.SignNum);
            Assert.Equal(0, cell.transform.Find("Sign").childCount);
        }
    }

    [Fact]
    public void HintFillsTheAnswerAndCostsOne()
    {
        using (TestGame game = Seeded(Seed, "HintNum", 1))
        {
            // With nothing selected, a hint only writes the log message and spends nothing.
            game.Run("tap hint");
            Assert.Contains("请选中一个单元格", game.Log.ToString());

            // A hint writes the answer 3, spends the only hint in both GameData and PlayerPrefs,
            // and leaves 3 empty cells.
            game.Run("tap r1c2", "tap hint");
            game.Wait(0.1f);
            Assert.Equal(3, Cell(game, "r1c2").BlockNum);
            Assert.Equal("3", Cell(game, "r1c2").m_Text.text);
            Assert.Equal(0, GameData.HintNum);
            Assert.Equal(0, PlayerPrefs.GetInt("HintNum"));
            Assert.Equal(3, GameData.SpaceNum);

            // With no hints left, the hint opens the shop instead, and the cell stays empty.
            game.Run("tap r2c1", "tap hint");
            Assert.True(game.Active("Canvas/ShopPanel"));
            Assert.Equal(0, Cell(game, "r2c1").BlockNum);
        }
    }

    [Fact]
    public void HintOnAFilledCellAWrongBoardOrACellWithoutAnswer()
    {
        // The seed's last row has no answers.
        using (TestGame game = TestGame.Start(prefs: new object[] { "HintNum", 3 }))
        {
            // The same steps as Seeded, but with a seed that has no answers in its last row.
            game.Run("send ScriptsContainer GetCellNum 0$QS$1*DV$g4$1J!U+$BB1$hW$A");
            game.Wait(0.5f);
            game.Run("tap Canvas/InvitedPanel/PlayButton");
            game.Wait(3f);
            // r1c1 holds a given. A hint there adds a point marker and plays the prompt animation,
            // at no cost.
            game.Run("tap r1c1", "tap hint");
            Assert.NotNull(Cell(game, "r1c1").transform.Find("point(Clone)"));
            Assert.True(game.Get<Animation>(Bar + "Prompt/PromptImage").IsPlaying("PromptAnimation"));
            Assert.Equal(3, GameData.HintNum);

            // r4c3 has no answer, so a toast appears in either language, the cell stays empty and
            // no hint is spent.
            game.Run("tap r4c3", "tap hint");
            Assert.True(game.Active("Canvas/ToastPanel"));
            Assert.Contains(Text(game, "Canvas/ToastPanel/ToastText"), new[] { "提示不可用", "Hint not available here" });
            Assert.Equal(0, Cell(game, "r4c3").BlockNum);
            Assert.Equal(3, GameData.HintNum);

            // With a wrong 2 at r3c3 on the board, hinting at r2c1 shows BoardFalse and fills
            // nothing. The two hint taps together take one hint, from 3 to 2.
            game.Run("tap r3c3", "tap n2", "tap r2c1", "tap hint", "tap hint");
            Assert.NotNull(game.Find("Canvas/GamePanel/BoardFalse(Clone)"));
            Assert.Equal(0, Cell(game, "r2c1").BlockNum);
            Assert.Equal(2, GameData.HintNum);
        }
    }

    [Fact]
    public void TimerRunsWhilePlayingAndTheHintCountFollows()
    {
        using (TestGame game = Seeded(Seed, "HintNum", 2))
        {
            float start = GameData.OverTimeFloat;
            game.Wait(2f);
            // Two seconds of Wait add 1900 to 2100 ms, so OverTimeFloat counts milliseconds.
            Assert.InRange(GameData.OverTimeFloat - start, 1900f, 2100f);
            Assert.Equal(Clock(GameData.OverTimeFloat), Text(game, Bar + "Time"));

            // While paused, both the stored time and the bar text stay fixed.
            game.Run("tap pausebtn");
            float paused = GameData.OverTimeFloat;
            string shown = Text(game, Bar + "Time");
            game.Wait(3f);
            Assert.Equal(paused, GameData.OverTimeFloat);
            Assert.Equal(shown, Text(game, Bar + "Time"));
            game.Run("tap Canvas/PausePanel/ContinueButton");
            game.Wait(1f);
            Assert.True(GameData.OverTimeFloat > paused + 900f);
            // 5998000 ms plus two seconds would be 6000000 ms, which Clock would print as 100:00,
            // yet the bar shows 99:59.
            GameData.OverTimeFloat = 5998000f;
            game.Wait(2f);
            Assert.Equal("99:59", Text(game, Bar + "Time"));

            Assert.Equal("2", Text(game, Bar + "Prompt/PromptNum"));
            // The B debug key adds 5 hints, taking the count from 2 to 7.
            game.Run("key B");
            game.Wait(0.1f);
            Assert.Equal("7", Text(game, Bar + "Prompt/PromptNum"));
        }
    }

    [Fact]
    public void WinShowsTimesDeletesTheSaveAndRatesOrShowsAnAd()
    {
        using (TestGame game = TestGame.Start())
        {
            game.NewGame(4, 1);
            // The S debug key stores the running game under Palace4Start1GameInfo before the win.
            game.Run("key S");
            Assert.True(PlayerPrefs.HasKey("Palace4Start1GameInfo"));
            Solve(game);
            game.Wait(1.5f);
            Assert.True(game.Active("Canvas/GameOverPanel"));
            float first = GameData.OverTimeFloat;
            Assert.Equal(Clock(first), Text(game, "Canvas/GameOverPanel/TheTime"));
            Assert.Equal(XLocalization.Get("BEST TIME:") + Clock(first), Text(game, "Canvas/GameOverPanel/BestTime"));
            // The first win is stored as the best time for 4x4 at 1 star.
            Assert.Equal(first, PlayerPrefs.GetFloat("Palace4Start1BestTime"));
            // A win deletes both the game save and the per-mode pointer to its difficulty.
            Assert.False(PlayerPrefs.HasKey("Palace4Start1GameInfo"));
            Assert.False(PlayerPrefs.HasKey("Palace4GameInfo"));
            Assert.Equal("applause", SourceBase.source.GetComponent<AudioSource>().lastOneShot.name);
            // The first win logs the rating call and no interstitial call.
            Assert.Contains("调用评分", game.Log.ToString());
            Assert.DoesNotContain("调用播放插屏", game.Log.ToString());

            // A slower second win keeps the best time; every second win shows an interstitial.
            game.Run("tap Canvas/GameOverPanel/NewGameButton");
            // Gives the new board time to load before Solve reads its answer grid.
            game.Wait(5f);
            Solve(game);
            game.Wait(1.5f);
            // The second game's clock includes the 5 second wait, so its time is always slower
            // than the first.
            Assert.True(GameData.OverTimeFloat > first);
            Assert.Equal(Clock(GameData.OverTimeFloat), Text(game, "Canvas/GameOverPanel/TheTime"));
            Assert.Equal(XLocalization.Get("BEST TIME:") + Clock(first), Text(game, "Canvas/GameOverPanel/BestTime"));
            Assert.Equal(first, PlayerPrefs.GetFloat("Palace4Start1BestTime"));
            Assert.Contains("调用播放插屏", game.Log.ToString());
        }
    }

    [Fact]
    public void SavedGameResumesOrIsDiscarded()
    {
        // The first launch plays a board and goes home, which stores the save. The second launch
        // gets that save through prefs and resumes it.
        var empty = new List<string>();
        string board, save;
        int value;
        float time;
        using (TestGame game = TestGame.Start())
        {
            game.NewGame(4, 2);
            int[,] answer = TestGame.Field<int[,]>(GameManager.manager, "_aStartingGrid");
            for (int r = 1; r <= 4; r++)
                for (int c = 1; c <= 4; c++)
                    if (Cell(game, "r" + r + "c" + c).BlockNum == 0) empty.Add("r" + r + "c" + c);
            // Cell names such as "r2c3" hold the row at index 1 and the column at index 3.
            // Subtracting '1' gives indexes from 0, so "r2c3" reads answer[1, 2].
            value = answer[empty[0][1] - '1', empty[0][3] - '1'];
            // One correct number in the first empty cell, then pencil marks 1 and 2 in the second.
            game.Run("tap " + empty[0], "tap n" + value, "tap pencil", "tap " + empty[1], "tap n1", "tap n2");
            board = Board();
            time = GameData.OverTimeFloat;
            Home(game);
            // Palace4Start2GameInfo holds the game itself, and Palace4GameInfo holds only the name
            // of the difficulty it was saved at.
            save = PlayerPrefs.GetString("Palace4Start2GameInfo");
            Assert.Equal("Start2", PlayerPrefs.GetString("Palace4GameInfo"));
        }
        // A later launch resumes it.
        using (TestGame game = TestGame.Start(prefs: new object[] { "Palace4Start2GameInfo", save, "Palace4GameInfo", "Start2", "UserIsFirstPlayGame", 1 }))
        {
            game.Run("tap Canvas/MenuPanel/Palace4");
            game.Wait(0.5f);
            game.Run("tap Canvas/DifficultyPanel/Play");
            game.Wait(0.5f);
            // When a save exists, Play opens the continue panel with the mode name and the saved 2
            // stars.
            Assert.True(game.Active("Canvas/ContinuePanel"));
            Assert.Equal(XLocalization.Get("Palace4"), Text(game, "Canvas/ContinuePanel/ModeText"));
            Assert.Equal(2, Stars(game, "Canvas/ContinuePanel"));
            game.Run("tap Canvas/ContinuePanel/ContinueButton");
            game.Wait(2.5f);
            Assert.Equal(board, Board());
            Assert.Equal(value, Cell(game, empty[0]).BlockNum);
            Assert.Equal(new[] { 1, 2 }, Cell(game, empty[1]).SignNum);
            // The pencil-marked cell still counts as empty, so only the filled cell is subtracted.
            Assert.Equal(empty.Count - 1, GameData.SpaceNum);
            // The timer resumes from the saved time plus roughly the 2.5 second load wait.
            Assert.InRange(GameData.OverTimeFloat, time + 2000f, time + 3000f);
            // Nothing is selected after resuming, so the n4 tap changes nothing.
            game.Run("tap n4");
            Assert.Equal(board, Board());

            Home(game);
            game.Run("tap Canvas/MenuPanel/Palace4");
            game.Wait(0.5f);
            game.Run("tap Canvas/DifficultyPanel/Play");
            game.Wait(0.5f);
            // Close returns to the difficulty panel without starting a game.
            game.Run("tap Canvas/ContinuePanel/CloseButton");
            game.Wait(0.5f);
            Assert.False(game.Active("Canvas/ContinuePanel"));
            Assert.True(game.Active("Canvas/DifficultyPanel"));
            Assert.False(game.Active("Canvas/GamePanel"));

            game.Run("tap Canvas/DifficultyPanel/Play");
            game.Wait(0.5f);
            // New Game replaces the save with the string "null" and starts fresh. 4x4 at 2 stars
            // leaves 5 empty cells.
            game.Run("tap Canvas/ContinuePanel/NewGameButton");
            game.Wait(2.5f);
            Assert.Equal("null", PlayerPrefs.GetString("Palace4Start2GameInfo"));
            Assert.True(game.Active("Canvas/GamePanel"));
            Assert.InRange(GameData.OverTimeFloat, 1f, 3000f);
            Assert.Equal(5, GameData.SpaceNum);
            Assert.Equal(5, Board().Count(ch => ch == '.'));
        }
    }

    [Fact]
    public void DailyChallengeIsPlayedSignedAndThenClosed()
    {
        // signed is a day of this month other than today: day 1, or day 2 when today is the 1st.
        // Its "year/month/day" key is preset to "YesSign", with 4 stars.
        DateTime now = DateTime.Now;
        int today = now.Day, signed = today > 1 ? 1 : 2;
        using (TestGame game = TestGame.Start(prefs: new object[] { now.Year + "/" + now.Month + "/" + signed, "YesSign", "StarNum", 4, "UserIsFirstPlayGame", 1 }))
        {
            game.Run("tap Canvas/MenuPanel/Palace4");
            game.Wait(0.5f);
            game.Run("tap Canvas/DifficultyPanel/Back");
            game.Wait(1f);
            game.Run("tap Canvas/MenuPanel/Challenge");
            game.Wait(0.6f);
            DateItem[] days = ChallengePanel.instance.dateItem;
            // There is one DateItem per day of the month, at index day - 1.
            Assert.Equal(DateTime.DaysInMonth(now.Year, now.Month), days.Length);
            Assert.Equal(DateItemState.YesSign, days[signed - 1].itemState);
            Assert.Equal(DateItemState.TodaySign, days[today - 1].itemState);
            // Yesterday has no sign unless it is the preset day, so the check only runs from day
            // 3. Tomorrow exists only before the month's last day.
            if (today > 2) Assert.Equal(DateItemState.NoSign, days[today - 2].itemState);
            if (today < days.Length) Assert.Equal(DateItemState.WillSign, days[today].itemState);
            Assert.Equal("4", Text(game, "Canvas/ChallengePanel/BackGround/StarNum"));

            game.Run("tap Canvas/ChallengePanel/BackGround/PlayButton");
            game.Wait(4f);
            // The challenge board is 9x9 at 4 stars with 32 givens.
            Assert.Equal(GameMode.Palace9, GameData.gameMode);
            Assert.Equal(GameDifficulty.Start4, GameData.gameDifficulty);
            Assert.Equal(81 - 32, GameData.SpaceNum);
            Solve(game);
            game.Wait(1.5f);
            Assert.True(game.Active("Canvas/GameOverPanel"));
            // Winning signs today's key and raises the stars from 4 to 5.
            Assert.Equal("YesSign", PlayerPrefs.GetString(now.Year + "/" + now.Month + "/" + today));
            Assert.Equal(5, PlayerPrefs.GetInt("StarNum"));
            Assert.Equal(DateItemState.YesSign, days[today - 1].itemState);

            game.Run("tap Canvas/GameOverPanel/HomeButton");
            game.Wait(1f);
            game.Run("tap Canvas/MenuPanel/Challenge");
            game.Wait(0.6f);
            Assert.Equal("5", Text(game, "Canvas/ChallengePanel/BackGround/StarNum"));
            // Once today is signed, the play button swaps to another sprite, and tapping it no
            // longer starts a game.
            Assert.Equal("CantPlayGround", game.Get<Image>("Canvas/ChallengePanel/BackGround/PlayButton").sprite.name);
            Assert.False(game.Active("Canvas/ChallengePanel/BackGround/StarImage"));
            game.Run("tap Canvas/ChallengePanel/BackGround/PlayButton");
            game.Wait(1f);
            Assert.False(game.Active("Canvas/GamePanel"));
        }
    }

    [Fact]
    public void TutorialWalksItsStepsToAFreeHint()
    {
        using (TestGame game = TestGame.Start())
        {
            // Returns the index of the first active guiding page, or -1 when none is shown.
            Func<int> page = () => Array.FindIndex(UIManager.manager.GuidingPanel.GetComponent<GuidingPanel>().Guiding, g => g.activeSelf);
            game.Run("tap Canvas/ButtonPanel/SettingButton");
            game.Wait(0.5f);
            game.Run("tap Canvas/SettingPanel/HelpButton");
            game.Wait(0.5f);
            game.Run("tap Canvas/PromatPanel/TutorialButton");
            game.Wait(3f);
            // The tutorial always opens this fixed board.
            Assert.Equal("41.2/3241/2..3/1324", Board());
            Assert.True(game.Active("Canvas/GuidingPanel"));
            Assert.Equal(0, page());
            // While guiding page 0 is shown, tapping the board selects nothing.
            game.Run("tap r1c3");
            Assert.Null(GameManager.manager.SelectedCell);

            game.Run("tap Canvas/GuidingPanel/Guiding0");
            game.Wait(0.5f);
            game.Run("tap r1c3", "tap n3");
            game.Wait(0.5f);
            // Entering the correct 3 at r1c3 leaves guiding page 3 active.
            Assert.Equal(3, page());
            Assert.Equal(3, Cell(game, "r1c3").BlockNum);
            game.Run("tap Canvas/GuidingPanel/Guiding3");
            game.Wait(0.5f);
            // The answer at r3c2 is 4, so the pen 2 below is a wrong entry. The two Deletes
            // afterwards lead to page 12.
            game.Run("tap r3c2", "tap pencil", "tap n2");
            Assert.Equal(new[] { 2 }, Cell(game, "r3c2").SignNum);
            game.Run("tap pen");
            game.Wait(0.5f);
            game.Run("tap n2");
            game.Wait(0.5f);
            Assert.Equal(9, page());
            game.Run("tap Canvas/GuidingPanel/Guiding9");
            game.Wait(0.5f);
            game.Run("tap delete");
            game.Wait(0.5f);
            game.Run("tap delete");
            game.Wait(0.5f);
            Assert.Equal(12, page());
            game.Run("tap Canvas/GuidingPanel/Guiding12");
            game.Wait(0.5f);
            game.Run("tap hint");
            // The tutorial hint fills the answer 4 while the count stays 0, and it neither opens
            // the shop nor keeps the guide open.
            Assert.Equal(4, Cell(game, "r3c2").BlockNum);
            Assert.Equal(0, GameData.HintNum);
            Assert.False(game.Active("Canvas/ShopPanel"));
            Assert.False(game.Active("Canvas/GuidingPanel"));
            // The page scripts GuidingNo4, 10 and 12 play their show clip the first time their page opens.
            foreach (Type script in new[] { typeof(GuidingNo4), typeof(GuidingNo10), typeof(GuidingNo12) })
            {
                // The object is kept inactive while its components are added, so the page script
                // first runs when SetActive(true) opens it, with the clip already present.
                var guidingPage = new GameObject(script.Name);
                guidingPage.SetActive(false);
                guidingPage.AddComponent<Animation>().AddClip("GuidingNo1", 0.4f);
                guidingPage.AddComponent(script);
                guidingPage.SetActive(true);
                Assert.True(guidingPage.GetComponent<Animation>().IsPlaying("GuidingNo1"));
            }
        }
    }

    [Fact]
    public void SharePkSharesTheBoardAsASeed()
    {
        using (TestGame game = TestGame.Start())
        {
            PlayerPrefs.SetInt("UserIsFirstPlayGame", 1);
            game.Run("tap Canvas/MenuPanel/Palace6");
            game.Wait(0.5f);
            // Add raises the 6x6 difficulty by one star, to the 3 shown later. SharePk builds a
            // board and shares its seed without opening the game panel.
            game.Run("tap Canvas/DifficultyPanel/Add", "tap Canvas/DifficultyPanel/SharePk");
            game.Wait(1.5f);
            string seed = GameData.CellNum;
            GameManager gm = GameManager.manager;
            Assert.StartsWith("2$", seed);
            Assert.Contains("ShareService: share " + seed, game.Log.ToString());
            // Reading the shared seed back must give the full value grid, and GameData keeps the
            // same starting grid as GameManager.
            Assert.Equal(TestGame.Field<int[,]>(gm, "_aGridValue"), gm.ReadSeed(seed));
            Assert.Equal(TestGame.Field<int[,]>(gm, "_aStartingGrid"), GameData.data.Cell_startingGrid);
            Assert.False(game.Active("Canvas/LoadingPanel"));
            Assert.False(game.Active("Canvas/GamePanel"));

            // The share panel is opened directly and shows the mode, a zero time and 3 stars.
            game.Run("send Canvas/SharePanel SetActive true");
            Assert.Equal("六宫格", Text(game, "Canvas/SharePanel/Mode"));
            Assert.Equal("00:00", Text(game, "Canvas/SharePanel/Time"));
            Assert.Equal(3, Stars(game, "Canvas/SharePanel"));
        }
    }

    [Fact]
    public void SharedSeedOpensTheInvitationAndPlaysItsBoard()
    {
        using (TestGame game = TestGame.Start())
        {
            game.Run("send ScriptsContainer GetCellNum " + Seed);
            game.Wait(0.5f);
            // A seed it can read opens the invitation with the mode and star count, and hides
            // NotPlayButton.
            Assert.True(game.Active("Canvas/InvitedPanel"));
            Assert.Equal(XLocalization.Get("Palace4"), Text(game, "Canvas/InvitedPanel/Mode"));
            Assert.Equal(1, Stars(game, "Canvas/InvitedPanel"));
            Assert.False(game.Active("Canvas/InvitedPanel/NotPlayButton"));
            game.Run("tap Canvas/InvitedPanel/PlayButton");
            game.Wait(2.5f);
            Assert.Equal("1.42/.213/21.4/34.1", Board());
            Assert.Equal(4, GameData.SpaceNum);

            Home(game);
            // This shorter seed does not open the invitation.
            game.Run("send ScriptsContainer GetCellNum 0$QS$1*DV!U+$BB1");
            game.Wait(0.5f);
            Assert.False(game.Active("Canvas/InvitedPanel"));

            PlayerPrefs.SetInt("UserIsFirstPlayGame", 1);
            game.Run("tap Canvas/MenuPanel/Palace4");
            game.Wait(0.5f);
            // The difficulty panel's Seed button opens the invitation with NotPlayButton shown,
            // and tapping that button gives the seed-error toast.
            game.Run("tap Canvas/DifficultyPanel/Seed");
            game.Wait(0.5f);
            Assert.True(game.Active("Canvas/InvitedPanel/NotPlayButton"));
            game.Run("tap Canvas/InvitedPanel/NotPlayButton");
            Assert.Equal("种子号错误", Text(game, "Canvas/ToastPanel/ToastText"));
            game.Run("tap Canvas/InvitedPanel/CloseButton");
            game.Wait(0.5f);
            Assert.False(game.Active("Canvas/InvitedPanel"));
        }
    }
}
