/*
 * Tests of a Unity sudoku game, run as xUnit facts through the TestGame harness, which starts the
 * game, taps UI paths and waits for frames. They cover puzzle generation, the solution counter,
 * seed encoding, saving and continuing a game, clash colouring, per-difficulty best times, volume
 * limits and the fallback for remote parameters. Every test works against the shared
 * GameManager.manager and static GameData. For that reason Generate writes GameData's mode and
 * difficulty before calling StartGame. Private grids are read by field name through
 * TestGame.Field.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Operation.DGParam.Manager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// The game's single manager, reached fresh on each call so it reflects the game that
    /// TestGame.Start just launched.
    /// </summary>
    static GameManager Gm { get { return GameManager.manager; } }

    /// <summary>
    /// The full answer grid, indexed [row, column]; Win types its values into the blank cells.
    /// </summary>
    static int[,] Sol() { return TestGame.Field<int[,]>(Gm, "_aStartingGrid"); }

    /// <summary>
    /// The puzzle's givens, indexed [row, column], with 0 marking a blank cell.
    /// </summary>
    static int[,] Giv() { return TestGame.Field<int[,]>(Gm, "_aGridValue"); }

    /// <summary>
    /// Mode and difficulty go into GameData before StartGame, and the difficulty comes in as a
    /// plain int cast to GameDifficulty. The short wait lets the new puzzle settle before its grids
    /// are read.
    /// </summary>
    static void Generate(TestGame game, GameMode mode, int difficulty)
    {
        GameData.gameMode = mode;
        GameData.gameDifficulty = (GameDifficulty)difficulty;
        Gm.StartGame();
        game.Wait(0.1f);
    }

    // Every row, column and box (bh rows by bw columns) of a full grid holds 1..n once.
    static void AssertSolved(int[,] s, int bh, int bw)
    {
        // across is the number of boxes in a band. For n=6, bh=2, bw=3 it is 2, so u=3 is the box
        // at rows 2..3 and columns 3..5. With k=4 that box maps to cell (2+4/3, 3+4%3) = (3,4).
        int n = s.GetLength(0), across = n / bw;
        for (int u = 0; u < n; u++)
        {
            var row = new HashSet<int>();
            var col = new HashSet<int>();
            var box = new HashSet<int>();
            for (int k = 0; k < n; k++)
            {
                row.Add(s[u, k]);
                col.Add(s[k, u]);
                box.Add(s[u / across * bh + k / bw, u % across * bw + k % bw]);
            }
            // A set only equals 1..n if all n values are distinct and in range, so this catches
            // both repeats and values out of range.
            foreach (var set in new[] { row, col, box }) Assert.True(set.SetEquals(Enumerable.Range(1, n)));
        }
    }

    static void Win(TestGame game)
    {
        // Only blank cells are tapped: first the cell by its 1-based row and column, then the
        // number from the answer grid.
        int[,] s = Sol(), g = Giv();
        for (int r = 0; r < s.GetLength(0); r++)
            for (int c = 0; c < s.GetLength(0); c++)
                if (g[r, c] == 0) game.Run("tap r" + (r + 1) + "c" + (c + 1), "tap n" + s[r, c]);
        // Waiting lets the game detect the finished board before the game-over panel is checked.
        game.Wait(1.5f);
        Assert.True(game.Active("Canvas/GameOverPanel"));
    }

    [Fact]
    public void SmallGeneratorsKeepRowColumnAndBoxRules()
    {
        // Expected given counts for difficulty levels 0..4: the first row is for 4x4 and the
        // second for 6x6. d % 5 runs each level three times.
        int[][] givens = { new[] { 12, 11, 9, 7, 5 }, new[] { 28, 24, 21, 18, 15 } };
        using (TestGame game = TestGame.Start())
        {
            game.NewGame(4, 1);
            for (int m = 0; m < 2; m++)
            {
                for (int d = 0; d < 15; d++)
                {
                    Generate(game, m == 0 ? GameMode.Palace4 : GameMode.Palace6, d % 5);
                    int[,] s = Sol(), g = Giv();
                    int n = 4 + 2 * m, count = 0;
                    Assert.Equal(n, s.GetLength(0));
                    // Boxes are two rows tall and n/2 columns wide: 2x2 on a 4x4 board and 2x3 on
                    // a 6x6 board.
                    AssertSolved(s, 2, n / 2);
                    for (int r = 0; r < n; r++)
                    {
                        for (int c = 0; c < n; c++)
                        {
                            if (g[r, c] != 0) count++;
                            Assert.True(g[r, c] == 0 || g[r, c] == s[r, c]);
                            // CellTotal is indexed [column, row], the transpose of the int grids.
                            Assert.Equal(g[r, c], Gm.CellTotal[c, r].BlockNum);
                        }
                    }
                    Assert.Equal(givens[m][d % 5], count);
                }
            }
        }
    }

    [Fact]
    public void SolveGridTellsOneSolutionFromMore()
    {
        using (TestGame game = TestGame.Start())
        {
            game.NewGame(9, 1);
            int[,] s = Sol();
            // SolveGrid returns a solution count: 1 for the puzzle and for the full answer.
            Assert.Equal(1, Gm.SolveGrid(Giv()));
            Assert.Equal(1, Gm.SolveGrid(s));
            // One blank row is forced; two blank rows of a band can swap.
            int[,] open = (int[,])s.Clone();
            for (int c = 0; c < 9; c++) open[0, c] = 0;
            Assert.Equal(1, Gm.SolveGrid(open));
            for (int c = 0; c < 9; c++) open[1, c] = 0;
            // With two blank rows of the same band the rows' values can swap, giving 2. An empty
            // grid also reports 2, so the count stops at two.
            Assert.Equal(2, Gm.SolveGrid(open));
            Assert.Equal(2, Gm.SolveGrid(new int[9, 9]));

            // AnswerSudoku fills rows whose first blank has a single candidate, and tries a row again after a wrong pick.
            int[,] puzzle = { { 0, 2, 0, 4 }, { 0, 4, 1, 2 }, { 2, 1, 4, 3 }, { 4, 3, 0, 0 } };
            // AnswerSudoku runs 20 times on a background thread. The 10-second Join turns a solver
            // that never finishes into a failure instead of a hung test.
            var answer = new Thread(() => { for (int i = 0; i < 20; i++) Gm.AnswerSudoku(puzzle); }) { IsBackground = true };
            answer.Start();
            Assert.True(answer.Join(10000));
            // AnswerSudoku writes its answer into the starting grid that Sol reads.
            Assert.Equal(new[,] { { 1, 2, 3, 4 }, { 3, 4, 1, 2 }, { 2, 1, 4, 3 }, { 4, 3, 2, 1 } }, Sol());
        }
    }

    [Fact]
    public void SeedsRoundTripEveryModeAndBadSeedsAreRefused()
    {
        // Each mode is generated three times (i / 3), each at its own level from levels.
        GameMode[] modes = { GameMode.Palace4, GameMode.Palace6, GameMode.Palace9 };
        int[] levels = { 4, 2, 0 };
        using (TestGame game = TestGame.Start())
        {
            game.NewGame(4, 1);
            for (int i = 0; i < 9; i++)
            {
                Generate(game, modes[i / 3], levels[i / 3]);
                // The seed of the game just made is fed back through GetCellNum. The decoded mode,
                // difficulty and both grids must match what was generated.
                game.Run("send ScriptsContainer GetCellNum " + GameData.CellNum);
                Assert.True(GameData.data.CellIsTure);
                Assert.Equal(modes[i / 3], GameData.data.Cell_mode);
                Assert.Equal((GameDifficulty)levels[i / 3], GameData.data.Cell_difficulty);
                Assert.Equal(Giv(), GameData.data.Cell_gridValue);
                Assert.Equal(Sol(), GameData.data.Cell_startingGrid);
                Assert.True(game.Active("Canvas/InvitedPanel"));
                // A valid seed opens the invite panel with its NotPlayButton hidden.
                Assert.False(game.Active("Canvas/InvitedPanel/NotPlayButton"));
                game.Run("tap Canvas/InvitedPanel/CloseButton");
                game.Wait(0.5f);
            }
            // A row with no givens ("4*") reads back as four zeros.
            game.Run("send ScriptsContainer GetCellNum 4$2*i$4*$BBo$1*Es!hW$1d$BB1$U+");
            Assert.True(GameData.data.CellIsTure);
            // Row 1 of the decoded givens must be all zeros.
            Assert.Equal(new int[4], Enumerable.Range(0, 4).Select(c => GameData.data.Cell_gridValue[1, c]));
            game.Run("tap Canvas/InvitedPanel/CloseButton");
            game.Wait(0.5f);
            // The last one's first row decodes to five digits on a 4x4 board.
            foreach (string bad in new[] { "3$AB", "x$AB!CD", "0$QSA$1*DV$g4$1J!U+$BB1$hW$1d" })
            {
                game.Run("send ScriptsContainer GetCellNum " + bad);
                // Each rejected seed leaves CellIsTure false and keeps the invite panel closed.
                Assert.False(GameData.data.CellIsTure);
                Assert.False(game.Active("Canvas/InvitedPanel"));
            }
        }
    }

    [Fact]
    public void StoredGameLoadsBackUnderItsOwnDifficulty()
    {
        using (TestGame game = TestGame.Start())
        {
            // A 6x6 game at difficulty 2, which is checked below as Start2.
            game.NewGame(6, 2);
            int[,] s = Sol(), g = Giv();
            int[,] now = (int[,])g.Clone();
            var blanks = new List<int>();
            // blanks holds flat indices (row*6+col) of the given-free cells. The first three
            // become a right entry, a wrong entry and a pencil-mark cell.
            for (int i = 0; i < 36; i++) if (g[i / 6, i % 6] == 0) blanks.Add(i);
            int a = blanks[0], b = blanks[1], p = blanks[2];
            now[a / 6, a % 6] = s[a / 6, a % 6];
            // s % 6 + 1 always differs from s for values 1..6, e.g. 6 becomes 1 and 3 becomes 4,
            // so b holds a wrong digit.
            now[b / 6, b % 6] = s[b / 6, b % 6] % 6 + 1;
            game.Run("tap r" + (a / 6 + 1) + "c" + (a % 6 + 1), "tap n" + now[a / 6, a % 6]);
            game.Run("tap r" + (b / 6 + 1) + "c" + (b % 6 + 1), "tap n" + now[b / 6, b % 6]);
            // In pencil mode, tapping 1 twice toggles it off, which leaves marks 2 and 5.
            game.Run("tap pencil", "tap r" + (p / 6 + 1) + "c" + (p % 6 + 1), "tap n1", "tap n2", "tap n1", "tap n5");
            game.Wait(1f);
            // Leaving for the home menu stores the game that the continue panel later offers.
            game.Run("tap pausebtn", "tap Canvas/PausePanel/HomeButton");
            game.Wait(0.5f);
            float time = GameData.OverTimeFloat;
            // The player now asks for 5 stars: the save of 2 stars is what continues.
            game.Run("tap Canvas/MenuPanel/Palace6");
            game.Wait(0.5f);
            game.Run("tap Canvas/DifficultyPanel/Add", "tap Canvas/DifficultyPanel/Add", "tap Canvas/DifficultyPanel/Add", "tap Canvas/DifficultyPanel/Play");
            game.Wait(0.5f);
            Assert.True(game.Active("Canvas/ContinuePanel"));
            GameData d = GameData.data;
            Assert.Equal(GameMode.Palace6, d.File_gameMode);
            Assert.Equal(GameDifficulty.Start2, d.File_gameDifficulty);
            Assert.True(time > 1000);
            // The stored time must lie within one unit of the game's OverTimeFloat.
            Assert.InRange(d.File_gameTime, time - 1, time + 1);
            Assert.Equal(s, d.File_startingGrid);
            Assert.Equal(g, d.File_gridValue);
            Assert.Equal(now, d.File_NowGrid);
            FileJudgData marks = Assert.Single(d.File_JudgInfo);
            // Judge marks store the column as CellX and the row as CellY.
            Assert.Equal(p % 6, marks.CellX);
            Assert.Equal(p / 6, marks.CellY);
            Assert.Equal(new[] { 2, 5 }, marks.JudgNums);
        }
    }

    [Fact]
    public void JudgingMarksEachClashingUnitRed()
    {
        using (TestGame game = TestGame.Start())
        {
            game.NewGame(9, 1);
            int[,] s = Sol(), g = Giv();
            GroundBlock[,] cells = Gm.CellTotal;
            // kind 0: clash in the row only, 1: column only, 2: box only, 3: the answer (no clash)
            for (int kind = 0; kind < 4; kind++)
            {
                bool found = false;
                // i covers 81 cells times 9 values: r = i/81, c = i/9%9, v = i%9+1. For example,
                // i=100 gives r=1, c=2, v=2.
                for (int i = 0; i < 729 && !found; i++)
                {
                    int r = i / 81, c = i / 9 % 9, v = i % 9 + 1;
                    if (g[r, c] != 0) continue;
                    var hits = new List<int>();
                    for (int j = 0; j < 81; j++)
                    {
                        int rr = j / 9, cc = j % 9;
                        // hits lists every given equal to v that shares the row, the column or the
                        // 3x3 box with (r, c).
                        if (g[rr, cc] == v && (rr == r || cc == c || (rr / 3 == r / 3 && cc / 3 == c / 3))) hits.Add(j);
                    }
                    if (kind == 3) found = v == s[r, c];
                    else if (hits.Count == 1)
                    {
                        int rr = hits[0] / 9, cc = hits[0] % 9;
                        bool box = rr / 3 == r / 3 && cc / 3 == c / 3;
                        // Only picks with a single clash qualify. A row clash must lie outside the
                        // box, and a box-only clash must differ in both row and column.
                        found = kind == 0 ? rr == r && !box : kind == 1 ? cc == c && !box : box && rr != r && cc != c;
                    }
                    if (!found) continue;
                    // This is called before each judgment, and the assertion below expects only
                    // the current pick's clashes in red.
                    Gm.ReturnLastColor();
                    // JudgResultOfGame takes the column before the row and is true only for the
                    // answer digit.
                    Assert.Equal(kind == 3, Gm.JudgResultOfGame(c, r, cells[c, r].thePalace, v));
                    var red = Enumerable.Range(0, 81).Where(j => g[j / 9, j % 9] != 0 && cells[j % 9, j / 9].m_Text.color == Color.red);
                    // Only given cells are checked for red, and they must be exactly the clashing
                    // givens.
                    Assert.Equal(hits, red);
                }
                Assert.True(found);
            }
        }
    }

    [Fact]
    public void BestTimeIsKeptPerDifficulty()
    {
        // The stored 5000000 for Start2 is larger than this run's time, so the run becomes the new
        // best. The Start1 value must survive unchanged.
        using (TestGame game = TestGame.Start(prefs: new object[] { "Palace4Start1BestTime", 1000f, "Palace4Start2BestTime", 5000000f }))
        {
            game.NewGame(4, 2);
            Win(game);
            float time = GameData.OverTimeFloat;
            Assert.True(time > 1000);
            Assert.Equal(time, PlayerPrefs.GetFloat("Palace4Start2BestTime"));
            Assert.Equal(XLocalization.Get("BEST TIME:") + GameData.SetOverUITime(time), game.Get<Text>("Canvas/GameOverPanel/BestTime").text);
            // Winning at Start2 must not touch the best time kept for Start1.
            Assert.Equal(1000f, PlayerPrefs.GetFloat("Palace4Start1BestTime"));
        }
    }

    [Fact]
    public void SoundStopsAtZeroAndMusicAtOne()
    {
        // Starting from 0.1 sound and 0.9 music, the test expects twelve taps each way to reach
        // the limits and stop there, not pass them.
        using (TestGame game = TestGame.Start(prefs: new object[] { "SourceVolume", 0.1f, "MusicVolume", 0.9f }))
        {
            game.Run("tap Canvas/ButtonPanel/SettingButton");
            game.Wait(0.5f);
            for (int i = 0; i < 12; i++) game.Run("tap Canvas/SettingPanel/SourceMinus", "tap Canvas/SettingPanel/MusicPlus");
            SettingPanel panel = game.Get<SettingPanel>("Canvas/SettingPanel");
            Assert.Equal(0f, PlayerPrefs.GetFloat("SourceVolume"));
            Assert.Equal(1f, PlayerPrefs.GetFloat("MusicVolume"));
            Assert.Equal(0f, panel.SourceStrip.fillAmount);
            Assert.Equal(1f, panel.MusicStrip.fillAmount);
            Assert.Equal(0f, SourceBase.source.GetComponent<AudioSource>().volume);
            Assert.Equal(1f, MusicBase.music.audioSource.volume);
            // SourceImage1 is expected to be hidden once sound is at zero.
            Assert.False(panel.SourceImage1.activeSelf);
        }
    }

    [Fact]
    public void AnswerThatIsNoJsonFallsBackToKeptCopyThenDefaults()
    {
        // The address is an image beside the game server path, so the parameter answer is not
        // JSON.
        string url = TestGame.ParamsUrl.Substring(0, TestGame.ParamsUrl.IndexOf("/gameserver")) + "/icon.png";
        string kept = "{\"dataList\":[{\"name\":\"InterCount\",\"value\":\"5\"}]}";
        using (TestGame game = TestGame.Start(paramsUrl: url, prefs: new object[] { "DGParams", kept }))
        {
            // The kept copy supplies InterCount. A name it lacks returns the default passed in.
            Assert.Equal(5, Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.InterCount));
            Assert.Equal("x", Singleton<DGParamManager>.Instance.GetParam(DGParamsType.ZYVersion, "x"));
            // A failed fetch leaves the kept copy as it was.
            Assert.Equal(kept, PlayerPrefs.GetString("DGParams"));
        }
        using (TestGame game = TestGame.Start(paramsUrl: url))
        {
            DGParamManager p = Singleton<DGParamManager>.Instance;
            // With no kept copy, built-in defaults apply (2 and "1.0"), and nothing is stored.
            Assert.Equal(2, p.GetParam_Int(DGParamsType.InterCount));
            Assert.Equal("1.0", p.GetParam(DGParamsType.ZYVersion));
            Assert.False(PlayerPrefs.HasKey("DGParams"));
        }
    }
}
