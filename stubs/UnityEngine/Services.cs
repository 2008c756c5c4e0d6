// Stand-in for Unity's static services: Time, Debug, PlayerPrefs (kept in a file under persistentDataPath),
// Application, Screen, Input, Physics.Raycast against BoxColliders, Resources and SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get { return Engine.deltaTime; } }
        public static float unscaledDeltaTime { get { return Engine.unscaledDeltaTime; } }
        public static float time { get { return Engine.time; } }
        public static float realtimeSinceStartup { get { return Engine.realtime; } }
    }

    public static class Debug
    {
        /// <summary>
        /// Unity returns true in the editor and in development builds; this stub always returns
        /// false.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { EngineHost.Out.WriteLine(message); }
        public static void LogWarning(object message) { EngineHost.Out.WriteLine("Warning: " + message); }
        public static void LogError(object message) { EngineHost.Out.WriteLine("Error: " + message); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null) Load();
                return values;
            }
        }

        internal static void Reload()
        {
            values = null;
        }

        static void Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
            {
                string[] parts = line.Split(new[] { '\t' }, 3);
                if (parts.Length < 3) continue;
                string key = Unescape(parts[1]), value = Unescape(parts[2]);
                if (parts[0] == "i") values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                else if (parts[0] == "f") values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                else values[key] = value;
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            var lines = Values.Select(pair => (pair.Value is int ? "i" : pair.Value is float ? "f" : "s") + "\t" + Escape(pair.Key) + "\t"
                + Escape(Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
            File.WriteAllLines(FilePath, lines.ToArray(), Encoding.UTF8);
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n"); }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c == 'r' ? '\r' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            // Each Set writes the whole file at once; Unity keeps changes in memory until Save or
            // a normal quit.
            Save();
        }

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }
    }

    public enum SystemLanguage
    {
        Chinese, English, French, German, Italian, Japanese, Korean, Spanish, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static string persistentDataPath { get { return EngineHost.PersistentDataPath; } }

        /// <summary>
        /// Unity's dataPath is the project's Assets folder in the editor, or the player's data
        /// folder; here it is the application's base directory.
        /// </summary>
        public static string dataPath { get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'); } }

        /// <summary>From LANG: zh is Chinese, then ja, ko, fr, de, it, es, else English.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
                if (lang.StartsWith("zh")) return SystemLanguage.Chinese;
                if (lang.StartsWith("ja")) return SystemLanguage.Japanese;
                if (lang.StartsWith("ko")) return SystemLanguage.Korean;
                if (lang.StartsWith("fr")) return SystemLanguage.French;
                if (lang.StartsWith("de")) return SystemLanguage.German;
                if (lang.StartsWith("it")) return SystemLanguage.Italian;
                if (lang.StartsWith("es")) return SystemLanguage.Spanish;
                return SystemLanguage.English;
            }
        }
    }

    public static class Screen
    {
        public static int width { get { return EngineHost.ScreenWidth; } }
        public static int height { get { return EngineHost.ScreenHeight; } }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        internal static bool pendingMouseUp;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool mouseUp;

        public static Vector3 mousePosition;

        internal static void BeginFrame()
        {
            keysDown.UnionWith(pendingKeys);
            pendingKeys.Clear();
            mouseUp = pendingMouseUp;
            pendingMouseUp = false;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseUp = false;
        }

        internal static void Clear()
        {
            EndFrame();
            mousePosition = Vector3.zero;
        }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        /// <summary>
        /// Only the left button (0) is tracked, so buttons 1 and 2 always give false, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>Hits the active object whose BoxCollider (its position plus or minus half its size) holds the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            // Unlike Unity, direction and maxDistance are ignored, z is not tested, only
            // BoxColliders count, and the first hit in hierarchy order wins rather than the
            // nearest one.
            hitInfo = new RaycastHit();
            foreach (GameObject root in Engine.roots.ToArray())
            {
                if (Hit(root, origin, ref hitInfo)) return true;
            }
            return false;
        }

        static bool Hit(GameObject go, Vector3 origin, ref RaycastHit hitInfo)
        {
            if (!go.activeInHierarchy) return false;
            foreach (BoxCollider box in go.GetComponents<BoxCollider>())
            {
                Vector3 centre = go.transform.position + box.center;
                if (box.enabled && Math.Abs(origin.x - centre.x) <= box.size.x / 2 && Math.Abs(origin.y - centre.y) <= box.size.y / 2)
                {
                    hitInfo.transform = go.transform;
                    hitInfo.collider = box;
                    return true;
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (Hit(child.gameObject, origin, ref hitInfo)) return true;
            }
            return false;
        }
    }

    public static class Resources
    {
        /// <summary>A prefab the host registered under the path, else a TextAsset from Resources/path.(any extension).</summary>
        public static Object Load(string path)
        {
            GameObject prefab;
            if (Engine.prefabs.TryGetValue(path, out prefab)) return prefab;
            TextAsset asset;
            if (Engine.textAssets.TryGetValue(path, out asset)) return asset;
            string full = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            if (!Directory.Exists(folder)) return null;
            string file = Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full));
            if (file == null) return null;
            asset = new TextAsset(File.ReadAllText(file, Encoding.UTF8)) { name = Path.GetFileName(full) };
            Engine.textAssets[path] = asset;
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public class AsyncOperation
    {
        public bool isDone { get { return UnityEngine.Engine.pendingScene == null; } }
    }

    public static class SceneManager
    {
        /// <summary>At the end of the frame: destroys the scene's objects but DontDestroyOnLoad ones, builds the named scene.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            UnityEngine.Engine.pendingScene = sceneName;
            return new AsyncOperation();
        }
    }
}
