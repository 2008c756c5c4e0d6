// The player (stubs/Player), standing in for the Unity host: a running game that typed commands drive (the taps,
// drags and keys a player makes, the native plugin's messages, the app going to the background) and that prints
// its screen as text. Used by Main and by the tests.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public class Session
    {
        const float FrameTime = 1f / 60;
        static readonly Regex CellName = new Regex(@"^r(\d)c(\d)$"), NumberName = new Regex(@"^n(\d)$");
        static readonly string[] Tools = { "delete", "pencil", "pen" };

        readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        double due;

        /// <summary>When set, frames keep real-time pace (about 60 a second); tests leave it off.</summary>
        public bool RealTime;

        public bool Quit { get; private set; }

        /// <summary>Resets the engine, registers the scenes and prefabs and loads the Loading scene.</summary>
        public static Session Start(string dataPath, int width = 750, int height = 1334)
        {
            EngineHost.Reset();
            FreshStatics();
            EngineHost.PersistentDataPath = dataPath;
            EngineHost.ScreenWidth = width;
            EngineHost.ScreenHeight = height;
            EngineHost.RegisterScene("Loading", Scenes.Loading);
            EngineHost.RegisterScene("Game", Scenes.Game);
            Prefabs.Register();
            EngineHost.LoadScene("Loading");
            return new Session();
        }

        /// <summary>
        /// Each Start is a new launch of the app, as in a new process: the scripts' and the SDK stand-ins' static fields
        /// go back to their initial values (AdMobSDKManagerAndroid.alreadyInitial, the Vungle events, GameData...).
        /// </summary>
        static void FreshStatics()
        {
            foreach (Assembly assembly in new[] { typeof(GameData).Assembly, typeof(StandInAds).Assembly })
            {
                foreach (Type t in assembly.GetTypes().Where(t => !t.ContainsGenericParameters && !t.Name.StartsWith("<")))
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsLiteral) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                    }
                    if (t.TypeInitializer != null) t.TypeInitializer.Invoke(null, null);
                }
            }
        }

        /// <summary>Runs frames of 1/60 s for that long (at least one).</summary>
        public void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Frame();
        }

        void Frame()
        {
            EngineHost.Step(FrameTime);
            if (!RealTime) return;
            double now = clock.Elapsed.TotalSeconds;
            due = Math.Max(due + FrameTime, now - 0.1);
            if (due > now) Thread.Sleep((int)((due - now) * 1000));
        }

        public string Show()
        {
            return ScreenText.Show();
        }

        /// <summary>A short board name (r1c1..r9c9, n1..n9, delete, pencil, pen, hint, pausebtn), a path from a root
        /// object ("Canvas/MenuPanel", inactive ones too), or an active object's name.</summary>
        public GameObject Find(string name)
        {
            GameObject go = Short(name);
            if (go != null) return go;
            string[] parts = name.Split(new[] { '/' }, 2);
            foreach (GameObject root in EngineHost.SceneRoots)
            {
                if (root.name != parts[0]) continue;
                Transform t = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
                if (t != null) return t.gameObject;
            }
            return GameObject.Find(name);
        }

        static GameObject Short(string name)
        {
            GameManager gm = GameManager.manager;
            if (gm == null || gm.CellTotal == null || gm.CellTotal[0, 0] == null) return null;
            GroundBlock[,] cells = gm.CellTotal;
            int n = cells.GetLength(0);
            Match m = CellName.Match(name);
            if (m.Success)
            {
                int row = m.Groups[1].Value[0] - '0', column = m.Groups[2].Value[0] - '0';
                return row >= 1 && row <= n && column >= 1 && column <= n ? cells[column - 1, row - 1].gameObject : null;
            }
            Transform bar = cells[0, 0].transform.parent.parent.Find("Buttom");
            m = NumberName.Match(name);
            if (m.Success)
            {
                int k = m.Groups[1].Value[0] - '0';
                return k >= 1 && k <= n ? bar.GetComponent<ButtomScript>().Num[k - 1].transform.GetChild(0).gameObject : null;
            }
            if (Array.IndexOf(Tools, name) >= 0) return bar.GetChild(Array.IndexOf(Tools, name)).gameObject;
            if (name != "hint" && name != "pausebtn") return null;
            Transform timeGround = UIManager.manager.GamePanel.transform.Find("PalaceUperParent(Clone)/PalaceUper/TimeGround");
            return timeGround == null ? null : timeGround.GetChild(name == "hint" ? 3 : 4).gameObject;
        }

        /// <summary>Runs one command line, as typed on stdin.</summary>
        public void Run(string command)
        {
            int hash = command.IndexOf('#');
            while (hash > 0 && !char.IsWhiteSpace(command[hash - 1])) hash = command.IndexOf('#', hash + 1);
            string rest = (hash >= 0 ? command.Substring(0, hash) : command).Trim();
            if (rest.Length == 0) return;
            string verb = Next(ref rest);
            GameObject go, to;
            switch (verb)
            {
                case "send":
                    string target = Next(ref rest), method = Next(ref rest);
                    if (method.Length == 0) Print("usage: send <object> [Component.]<method> [arg]");
                    else if ((go = Need(target)) != null) Click.Send(go, method, rest.Length > 0 ? rest : null);
                    break;
                case "tap":
                    if ((go = Need(Next(ref rest))) != null) Tap(go);
                    break;
                case "drag":
                    if ((go = Need(Next(ref rest))) != null && (to = Need(Next(ref rest))) != null) Drag(go, to);
                    break;
                case "key":
                    KeyCode key;
                    if (!Enum.TryParse(rest, true, out key)) Print("Unknown key: " + rest);
                    else
                    {
                        EngineHost.PressKey(key);
                        Frame();
                    }
                    break;
                case "pause":
                case "resume":
                    EngineHost.ApplicationPause(verb == "pause");
                    break;
                case "wait":
                    float seconds;
                    if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Wait(seconds);
                    else Print("usage: wait <seconds>");
                    break;
                case "close":
                    Print(StandInAds.CloseShowingAd() ? "(ad closed)" : "(no ad is showing)");
                    break;
                case "show":
                    Print(Show());
                    break;
                case "quit":
                    Quit = true;
                    break;
                default:
                    Print("Unknown command: " + verb + " (send, tap, drag, key, pause, resume, wait, close, show, quit)");
                    break;
            }
        }

        static string Next(ref string rest)
        {
            int space = rest.IndexOfAny(new[] { ' ', '\t' });
            string word = space < 0 ? rest : rest.Substring(0, space);
            rest = space < 0 ? "" : rest.Substring(space).Trim();
            return word;
        }

        GameObject Need(string name)
        {
            GameObject go = name.Length == 0 ? null : Find(name);
            if (go == null) Print("No object named '" + name + "'");
            return go;
        }

        static void Print(string line)
        {
            EngineHost.Out.WriteLine(line);
        }

        /// <summary>Press and release on the object: its pointer handlers, then its Button's onClick; one frame.</summary>
        void Tap(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                Print("(" + go.name + " is not on screen)");
                return;
            }
            EngineHost.SetMousePosition(go.transform.position);
            EngineHost.PointerDown(go);
            EngineHost.PointerUp(go);
            Click[] clicks = go.GetComponents<Click>();
            Button button = go.GetComponent<Button>();
            if (clicks.Length > 0 && !button.enabled) Print("(" + go.name + " is disabled)");
            else foreach (Click click in clicks) click.Fire();
            EngineHost.ReleaseMouse();
            Frame();
        }

        /// <summary>Press on a number, a frame, then release with the dragged number (120 above the finger) over the target.</summary>
        void Drag(GameObject from, GameObject to)
        {
            if (!from.activeInHierarchy)
            {
                Print("(" + from.name + " is not on screen)");
                return;
            }
            EngineHost.SetMousePosition(from.transform.position);
            EngineHost.PointerDown(from);
            Frame();
            EngineHost.SetMousePosition(to.transform.position - new Vector3(0, 120, 0));
            EngineHost.PointerUp(from);
            EngineHost.ReleaseMouse();
            Frame();
        }
    }
}
