// The player (stubs/Player), standing in for the Unity host: the prefabs under Resources/Prefabs built in code, as
// the prefab files would load them (templates that Instantiate copies).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    static class Prefabs
    {
        public const float BoardY = 100, ButtomY = -420, NumberY = -80;

        public static void Register()
        {
            foreach (int n in new[] { 4, 6, 9 }) EngineHost.RegisterPrefab("Prefabs/Palace" + n + "Parent", () => Palace(n));
            EngineHost.RegisterPrefab("Prefabs/PalaceUperParent", PalaceUper);
            EngineHost.RegisterPrefab("Prefabs/Item", () =>
            {
                GameObject item = Make("Item", null, typeof(Image), typeof(DateItem));
                DateItem d = Get<DateItem>(item);
                d.m_Image = Get<Image>(item);
                d.m_Text = Label(item, "Text", "");
                return item;
            });
            EngineHost.RegisterPrefab("Prefabs/SignItem", () => Make("SignItem", null, typeof(Image)));
            EngineHost.RegisterPrefab("Prefabs/point", () =>
            {
                GameObject p = Clips(Make("point", null, typeof(Image), typeof(point)), "pointAnimation pointHideAnimation>DestoryThisGameObject");
                Get<point>(p).hideTime = 1f;
                return p;
            });
            EngineHost.RegisterPrefab("Prefabs/BoardFalse", () =>
            {
                GameObject b = Clips(Make("BoardFalse", null, typeof(Image), typeof(BoardFalse)), "BoardFalseCreat BoardFalseHide>DestoryThisGameObject");
                Get<BoardFalse>(b).delectTime = 1f;
                return b;
            });
        }

        /// <summary>
        /// An n by n board: cells in row-major order (GameManager takes child i*n+j for row i, column j), boxes of 2 by 2
        /// (n 4), 2 rows by 3 columns (n 6) or 3 by 3 (n 9) as the generator makes them, and the number bar.
        /// </summary>
        static GameObject Palace(int n)
        {
            int boxWidth = n == 4 ? 2 : 3, boxHeight = n == 9 ? 3 : 2;
            float size = n == 9 ? 76 : n == 6 ? 110 : 160;
            GameObject root = Make("Palace" + n + "Parent", null);
            GameObject palace = Make("Palace" + n, root, typeof(PalaceScript));
            PalaceScript ps = Get<PalaceScript>(palace);
            Make("BackGround", palace, typeof(RawImage));
            GameObject prompts = Make("Prompts", palace);
            ps.PromptPalace = Enumerable.Range(0, n).Select(i => Off(Make("PromptPalace" + i, prompts, typeof(Image)))).ToArray();
            ps.PromptX = Enumerable.Range(0, n).Select(i => Off(Make("PromptX" + i, prompts, typeof(Image)))).ToArray();
            ps.PromptY = Enumerable.Range(0, n).Select(i => Off(Make("PromptY" + i, prompts, typeof(Image)))).ToArray();

            GameObject cells = Make("CellParent", palace, 0, BoardY);
            var boxes = Enumerable.Range(0, 9).Select(i => new List<GroundBlock>()).ToArray();
            for (int r = 0; r < n; r++)
            {
                for (int c = 0; c < n; c++)
                {
                    GameObject cell = Make("r" + (r + 1) + "c" + (c + 1), cells, (c - (n - 1) / 2f) * size, ((n - 1) / 2f - r) * size,
                        typeof(Image), typeof(GroundBlock), typeof(Button), typeof(BoxCollider));
                    cell.tag = "BlockGround";
                    Get<BoxCollider>(cell).size = new Vector3(size, size, 1);
                    GroundBlock block = Get<GroundBlock>(cell);
                    int box = r / boxHeight * (n / boxWidth) + c / boxWidth;
                    block.thePalace = (ThePalace)box;
                    boxes[box].Add(block);
                    GameObject image = Off(Clips(Make("Image", cell, typeof(Image)), "BlockGenerate"));
                    Label(image, "Text", "");
                    Make("Sign", cell);
                }
            }
            for (int b = 0; b < 9; b++) typeof(PalaceScript).GetField("No" + (b + 1) + "Palace").SetValue(ps, boxes[b].ToArray());

            GameObject bar = Make("Buttom", palace, 0, ButtomY, typeof(ButtomScript));
            ButtomScript bs = Get<ButtomScript>(bar);
            Btn(bar, "Delete", bar, "DeleteThisNum");
            bs.Sign2 = Make("Sign2", Btn(bar, "Pencil", bar, "UpdateOperaMode"), typeof(Image));
            bs.Sign1 = Make("Sign1", Btn(bar, "Pen", bar, "UpdateOperaMode"), typeof(Image));
            bs.Num = Enumerable.Range(1, n).Select(k =>
            {
                GameObject holder = Off(Make("Num" + k, bar, (k - (n + 1) / 2f) * 80, NumberY));
                Clips(Make(k.ToString(), holder, typeof(Image), typeof(ButtonsScript), typeof(Button), typeof(ClipPose)), "NumCreatAni>ResetPosition");
                return holder;
            }).ToArray();
            return root;
        }

        /// <summary>The bar above the board: time, moves, hint count, and the hint (child 3) and pause (child 4) buttons.</summary>
        static GameObject PalaceUper()
        {
            GameObject root = Make("PalaceUperParent", null, 0, 540);
            GameObject uper = Make("PalaceUper", root, typeof(UperScript));
            UperScript us = Get<UperScript>(uper);
            GameObject bar = Make("TimeGround", uper, typeof(Image));
            us.time = Label(bar, "Time", "00:00");
            us.Moves = Label(bar, "Moves", "");
            GameObject prompt = Make("Prompt", bar);
            Clips(Make("PromptImage", prompt, typeof(Image)), "PromptAnimation");
            us.PromptNumText = Label(prompt, "PromptNum", "0");
            Btn(bar, "HintButton", uper, "Prompt");
            Btn(bar, "PauseButton", uper, "PauseButton", "", null, "Pause");
            return root;
        }
    }
}
