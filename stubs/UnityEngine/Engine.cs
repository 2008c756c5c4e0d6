// Stand-in for the Unity engine's player loop: scenes, prefabs, the frame (Start, Update, Invoke, coroutines,
// animations, end-of-frame destroys and scene loads) and the messages it sends. EngineHost is the host's side of it,
// used by the player (stubs/Player) and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static int ScreenWidth = 750;
        public static int ScreenHeight = 1334;
        public static TextWriter Out = Console.Out;

        static string persistentDataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PersistentData");

        /// <summary>Application.persistentDataPath; PlayerPrefs are kept in a file there.</summary>
        public static string PersistentDataPath
        {
            get { return persistentDataPath; }
            set
            {
                persistentDataPath = value;
                PlayerPrefs.Reload();
            }
        }

        public static int FrameCount { get { return Engine.frameCount; } }

        public static IList<GameObject> SceneRoots { get { return Engine.roots.Where(r => !r.destroyed).ToList(); } }

        public static void RegisterScene(string name, Action build)
        {
            Engine.scenes[name] = build;
        }

        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            Engine.buildingTemplate = true;
            try
            {
                Engine.prefabs[path] = build();
            }
            finally
            {
                Engine.buildingTemplate = false;
            }
        }

        /// <summary>Builds the scene now, its objects inactive until all are made, then activates it whole.</summary>
        public static void LoadScene(string name)
        {
            Engine.BuildScene(name);
        }

        /// <summary>Runs one frame of that many real seconds.</summary>
        public static void Step(float seconds)
        {
            Engine.Step(seconds);
        }

        public static void PressKey(KeyCode key) { Input.pendingKeys.Add(key); }

        public static void SetMousePosition(Vector3 position) { Input.mousePosition = position; }

        public static void ReleaseMouse() { Input.pendingMouseUp = true; }

        public static void PointerDown(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            // Only the handlers on this object get the event, with empty event data, unlike
            // Unity's event system, which raycasts and passes the event up to the nearest parent
            // that has a handler.
            foreach (var handler in go.GetComponents<EventSystems.IPointerDownHandler>())
                Engine.Guard(() => handler.OnPointerDown(new EventSystems.PointerEventData()));
        }

        public static void PointerUp(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            // As with PointerDown, only the handlers on this object are called, and nothing is
            // raycast or passed up to its parents.
            foreach (var handler in go.GetComponents<EventSystems.IPointerUpHandler>())
                Engine.Guard(() => handler.OnPointerUp(new EventSystems.PointerEventData()));
        }

        /// <summary>OnApplicationPause(paused) on every active script, as Unity sends it.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
            {
                if (!mb.destroyed && mb.isActiveAndEnabled) Engine.Message(mb, "OnApplicationPause", paused);
            }
        }

        /// <summary>Destroys every object and clears the engine's state (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject root in Engine.roots.ToArray()) Engine.MarkDestroyed(root);
            Engine.roots.Clear();
            Engine.behaviours.Clear();
            Engine.invokes.Clear();
            Engine.coroutines.Clear();
            Engine.animations.Clear();
            Engine.pendingDestroys.Clear();
            Engine.pendingScene = null;
            Engine.scenes.Clear();
            Engine.prefabs.Clear();
            Engine.textAssets.Clear();
            Engine.time = 0;
            Engine.realtime = 0;
            Engine.frameCount = 0;
            Time.timeScale = 1;
            Input.pendingKeys.Clear();
            Input.pendingMouseUp = false;
            Input.Clear();
            PlayerPrefs.Reload();
        }
    }

    internal static class Engine
    {
        internal class PendingInvoke
        {
            public MonoBehaviour target;
            public string method;
            public float due;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Animation> animations = new List<Animation>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly Dictionary<string, TextAsset> textAssets = new Dictionary<string, TextAsset>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        internal static bool suppressLifecycle;
        internal static bool buildingTemplate;
        internal static string pendingScene;
        internal static float time;
        internal static float realtime;
        internal static float deltaTime;
        internal static float unscaledDeltaTime;
        internal static int frameCount;

        internal static void BuildScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded");
                return;
            }
            var before = new HashSet<GameObject>(roots);
            suppressLifecycle = true;
            try
            {
                build();
            }
            finally
            {
                suppressLifecycle = false;
            }
            foreach (GameObject root in roots.Where(r => !before.Contains(r)).ToArray())
            {
                if (root.activeInHierarchy) Activate(root);
            }
        }

        internal static void Step(float seconds)
        {
            frameCount++;
            unscaledDeltaTime = seconds;
            deltaTime = seconds * Time.timeScale;
            time += deltaTime;
            realtime += seconds;
            Input.BeginFrame();

            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.destroyed || mb.started || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                Message(mb, "Start");
            }
            // Only Update is sent to scripts, unlike Unity, which also sends FixedUpdate and
            // LateUpdate.
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Message(mb, "Update");
            }
            foreach (PendingInvoke invoke in invokes.Where(i => i.due <= time).OrderBy(i => i.due).ToArray())
            {
                invokes.Remove(invoke);
                if (invoke.target.destroyed) continue;
                MethodInfo m = FindMethod(invoke.target.GetType(), invoke.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + invoke.target.GetType().Name + "." + invoke.method + " couldn't be called.");
                else Call(invoke.target, m, null);
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (coroutines.Contains(c) && Ready(c.waitingFor)) StepCoroutine(c);
            }
            foreach (Animation a in animations.ToArray()) a.Advance(deltaTime);

            foreach (KeyValuePair<Object, float> pending in pendingDestroys.Where(p => p.Value <= time).ToArray())
            {
                pendingDestroys.Remove(pending);
                DestroyNow(pending.Key);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                foreach (GameObject root in roots.ToArray())
                {
                    if (!root.dontDestroyOnLoad) DestroyNow(root);
                }
                BuildScene(name);
            }
            Input.EndFrame();
        }

        static bool Ready(object waitingFor)
        {
            if (waitingFor is WaitForSecondsRealtime) return realtime >= ((WaitForSecondsRealtime)waitingFor).until;
            if (waitingFor is WWW) return ((WWW)waitingFor).isDone;
            // Any other yielded value, null included, resumes the coroutine in the next frame,
            // unlike Unity, where WaitForSeconds or a yielded Coroutine makes it wait.
            return true;
        }

        internal static void StepCoroutine(Coroutine c)
        {
            bool more = false;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
            }
            if (more) c.waitingFor = c.routine.Current;
            else coroutines.Remove(c);
        }

        /// <summary>Awake (first time) and OnEnable for every component of go and its active children.</summary>
        internal static void Activate(GameObject go)
        {
            if (suppressLifecycle) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                Wake(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
            }
        }

        internal static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                if (b is MonoBehaviour) behaviours.Add((MonoBehaviour)b);
                Message(b, "Awake");
            }
            if (b.enabled && !b.enableCalled && b.gameObject.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            b.enableCalled = true;
            Message(b, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            b.enableCalled = false;
            // Unlike Unity, where disabling a script leaves its coroutines running and only
            // deactivating or destroying its object stops them, this drops them whenever the
            // script is disabled.
            coroutines.RemoveAll(c => c.owner == b);
            Message(b, "OnDisable");
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.enableCalled) Disable(b);
                if (c is Animation) ((Animation)c).Stop();
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) Deactivate(go);
                Transform parent = go.transform.parent;
                MarkDestroyed(go);
                if (parent != null) parent.children.Remove(go.transform);
                roots.Remove(go);
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.enableCalled) Disable(b);
                if (b != null && b.awoken) Message(b, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            obj.destroyed = true;
        }

        internal static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
            foreach (Component c in go.components)
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.awoken && !c.destroyed) Message(b, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
        }

        /// <summary>As Unity's serializer leaves them, a script's public string and array fields start empty.</summary>
        internal static void FillSerializedDefaults(Component component)
        {
            for (Type t = component.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.GetValue(component) != null) continue;
                    if (f.FieldType == typeof(string)) f.SetValue(component, string.Empty);
                    else if (f.FieldType.IsArray && f.FieldType.GetArrayRank() == 1)
                        f.SetValue(component, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                }
            }
        }

        /// <summary>A method by name of any access, declared on the type or a base script class.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + "." + name + "/" + parameters;
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && (parameters < 0 ? m.GetParameters().Length <= 1 : m.GetParameters().Length == parameters));
                if (found != null) break;
            }
            methodCache[key] = found;
            return found;
        }

        internal static void Message(Behaviour target, string name, params object[] args)
        {
            if (target.GetType().Assembly == typeof(Object).Assembly) return;
            MethodInfo m = FindMethod(target.GetType(), name, args.Length);
            if (m != null) Call(target, m, args.Length == 0 ? null : args);
        }

        internal static void Call(object target, MethodInfo method, object[] args)
        {
            try
            {
                object result = method.Invoke(target, args);
                // A message that returns IEnumerator (Start) runs as a coroutine, as in Unity.
                if (result is IEnumerator && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        /// <summary>
        /// Writes the exception type, message and stack trace to the host output, unlike Unity's
        /// Debug.LogException, which logs to the console.
        /// </summary>
        internal static void LogException(Exception e)
        {
            EngineHost.Out.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
            EngineHost.Out.WriteLine(e.StackTrace);
        }
    }
}
