// The player (stubs/Player), standing in for the Unity host's rendering: the screen as text. Active panels with
// their visible texts and state images, and on a game the board as a grid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    static class ScreenText
    {
        /// <summary>Objects whose being shown (and sprite or fill) is worth a mention.</summary>
        static readonly string[] Indicators = { "Stone1", "Stone5", "Push1", "Push5", "Menu_SourceOff", "SourceImage1", "SourceImage2",
            "SourceStrip", "MusicStrip", "StarImage", "NotPlayButton", "PlayButton", "Total", "ModeImage", "ToastImage", "LoadingImage" };

        static readonly Dictionary<string, string> DayMarks = new Dictionary<string, string>
        {
            { "NoSignGround", "x" }, { "YesSignGround", "+" }, { "TodaySignGround", "*" }, { "WillSignGround", "" },
        };

        public static string Show()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("-- screen {0}x{1} ({2}), {3:F1} s{4}\n", EngineHost.ScreenWidth, EngineHost.ScreenHeight, GameData.model,
                Time.realtimeSinceStartup, Time.timeScale == 0 ? ", time stopped" : "");
            GameObject canvas = EngineHost.SceneRoots.FirstOrDefault(r => r.name == "Canvas");
            if (canvas == null) return sb.Append("(nothing on screen)").ToString();
            foreach (Transform panel in Children(canvas.transform))
            {
                if (panel.name == "Background") continue;
                if (panel.name == "GamePanel") Board(sb, panel);
                else
                {
                    var parts = new List<string>();
                    Collect(panel, parts);
                    sb.Append(panel.name).Append(parts.Count > 0 ? ": " + string.Join(" | ", parts) : "").Append('\n');
                }
            }
            return sb.ToString().TrimEnd('\n');
        }

        static IEnumerable<Transform> Children(Transform t)
        {
            return Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.gameObject.activeSelf);
        }

        static void Collect(Transform t, List<string> parts)
        {
            if (t.name == "Stars")
            {
                parts.Add("stars " + Children(t).Count() + "/" + t.childCount);
                return;
            }
            if (t.name == "DateParent")
            {
                parts.Add("calendar (x missed, + signed, * today): " + string.Join(" ", Children(t).Select(d =>
                    d.GetComponent<DateItem>().m_Text.text + DayMarks[d.GetComponent<Image>().sprite.name])));
                return;
            }
            Text text = t.GetComponent<Text>();
            if (text != null && text.text != "") parts.Add(text.text.Replace("\r", "").Replace("\n", " / "));
            else if (Indicators.Contains(t.name) || t.name.StartsWith("Guiding") && char.IsDigit(t.name.Last())) parts.Add("[" + Describe(t) + "]");
            foreach (Transform c in Children(t)) Collect(c, parts);
        }

        static string Describe(Transform t)
        {
            Image image = t.GetComponent<Image>();
            if (image != null && t.name.EndsWith("Strip")) return t.name + " " + image.fillAmount.ToString("0.0");
            return image == null || image.sprite == null ? t.name : t.name + "=" + image.sprite.name;
        }

        static void Board(StringBuilder sb, Transform gamePanel)
        {
            GameManager gm = GameManager.manager;
            if (gm == null || gm.CellTotal == null || gm.CellTotal[0, 0] == null)
            {
                sb.Append("GamePanel: (no board)\n");
                return;
            }
            GroundBlock[,] cells = gm.CellTotal;
            int n = cells.GetLength(0), boxWidth = n == 4 ? 2 : 3, boxHeight = n == 9 ? 3 : 2;
            Transform palace = cells[0, 0].transform.parent.parent;
            ButtomScript bar = palace.Find("Buttom").GetComponent<ButtomScript>();
            UperScript uper = gamePanel.GetComponentInChildren<UperScript>();
            sb.AppendFormat("GamePanel: {0}x{0}  time {1}  hints {2}  {3}  numbers shown {4}/{0}\n", n,
                uper == null ? "-" : uper.time.text, uper == null ? "-" : uper.PromptNumText.text,
                bar.Sign2.activeSelf ? "pencil" : "pen", bar.Num.Count(h => h.activeSelf));

            var tokens = new string[n, n];
            var notes = new List<string>();
            for (int r = 0; r < n; r++)
            {
                for (int c = 0; c < n; c++)
                {
                    GroundBlock cell = cells[c, r];
                    tokens[r, c] = Token(cell, gm);
                    if (cell.transform.Find("point(Clone)") != null) notes.Add("point on r" + (r + 1) + "c" + (c + 1));
                }
            }
            int[] width = Enumerable.Range(0, n).Select(c => Enumerable.Range(0, n).Max(r => tokens[r, c].Length)).ToArray();
            for (int r = 0; r < n; r++)
            {
                if (r > 0 && r % boxHeight == 0) sb.Append("  ").Append(new string('-', width.Sum() + n + (n / boxWidth - 1) * 2)).Append('\n');
                sb.Append("  ");
                for (int c = 0; c < n; c++) sb.Append(c > 0 && c % boxWidth == 0 ? " | " : " ").Append(tokens[r, c].PadRight(width[c]));
                sb.Append('\n');
            }
            PalaceScript ps = palace.GetComponent<PalaceScript>();
            Func<GameObject[], string> lit = boxes => string.Join(",", Enumerable.Range(0, boxes.Length).Where(i => boxes[i].activeSelf).Select(i => (i + 1).ToString()));
            if (ps.PromptPalace.Any(p => p.activeSelf)) notes.Add("highlight row " + lit(ps.PromptX) + " column " + lit(ps.PromptY) + " box " + lit(ps.PromptPalace));
            if (Children(gamePanel).Any(c => c.name == "BoardFalse(Clone)")) notes.Add("BoardFalse shown");
            Transform promptImage = gamePanel.Find("PalaceUperParent(Clone)/PalaceUper/TimeGround/Prompt/PromptImage");
            if (promptImage != null && promptImage.GetComponent<Animation>().isPlaying) notes.Add("hint button animating");
            notes.Add("(r red, m magenta, e entered, g/y green/yellow highlight, {} pencil marks, [] selected)");
            sb.Append("  ").Append(string.Join("; ", notes)).Append('\n');
        }

        static string Token(GroundBlock cell, GameManager gm)
        {
            string s;
            UIManager ui = UIManager.manager;
            if (cell.m_Image.gameObject.activeSelf && cell.m_Text.text != "")
            {
                s = cell.m_Text.text + (cell.m_Text.color == Color.red ? "r" : cell.m_Text.color == Color.magenta ? "m" : "");
                if (cell.m_Image.sprite == ui.greenGridGround) s += "g";
                else if (cell.m_Image.sprite == ui.YellowGridGround) s += "y";
                else if (cell.m_Image.sprite == ui.pickGridGround && s.Length == 1) s += "e";
            }
            else
            {
                var marks = Children(cell.transform.Find("Sign")).Select(m => new string(m.GetComponent<Image>().sprite.name.Where(char.IsDigit).ToArray()));
                s = marks.Any() ? "{" + string.Join(",", marks) + "}" : ".";
            }
            return cell == gm.SelectedCell ? "[" + s + "]" : s;
        }
    }
}
