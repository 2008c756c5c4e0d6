// Stand-in for UnityEngine.GameObject: components, activation with Unity's Awake/OnEnable/OnDisable order,
// tags, SendMessage and GameObject.Find.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelfField = true;
        [NonSerialized] internal bool dontDestroyOnLoad;
        [NonSerialized] internal bool template;
        [NonSerialized] readonly RectTransform rectTransform;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            template = Engine.buildingTemplate;
            // Every new object gets a RectTransform here, where Unity gives a plain Transform
            // unless the object is built as UI.
            rectTransform = new RectTransform();
            rectTransform.gameObject = this;
            components.Add(rectTransform);
            if (!template) Engine.roots.Add(this);
        }

        public Transform transform { get { return rectTransform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfField; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || template || !activeSelfField) return false;
                Transform parent = rectTransform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            bool now = activeInHierarchy;
            if (!was && now) Engine.Activate(this);
            else if (was && !now) Engine.Deactivate(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed) return (T)(object)c;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        }

        /// <summary>Searches this object and its children that are active in the hierarchy.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in rectTransform.children.ToArray())
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            Engine.FillSerializedDefaults(component);
            components.Add(component);
            if (activeInHierarchy && !Engine.suppressLifecycle) Engine.Wake(component);
            return component;
        }

        /// <summary>Calls the method on every component that has it, of any access, as Unity's messages do.</summary>
        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed) continue;
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName, value == null ? -1 : 1);
                if (m == null) continue;
                received = true;
                ParameterInfo[] ps = m.GetParameters();
                object arg = value is string && ps.Length == 1 && ps[0].ParameterType != typeof(string)
                    ? Convert.ChangeType(value, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) : value;
                Engine.Call(c, m, ps.Length == 0 ? null : new[] { arg });
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        /// <summary>An active object by name, or by a path "a/b" from a root.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject root in Engine.roots.ToArray())
            {
                if (!root.activeInHierarchy) continue;
                // Unity treats a leading "/" as a search among roots only, so "/a/b" finds root
                // "a"; here that name splits into an empty first part that no root matches, and
                // the result is null.
                if (name.Contains("/"))
                {
                    string[] parts = name.Split(new[] { '/' }, 2);
                    if (root.name != parts[0]) continue;
                    Transform found = root.transform.Find(parts[1]);
                    if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
                    continue;
                }
                GameObject match = FindByName(root, name);
                if (match != null) return match;
            }
            return null;
        }

        static GameObject FindByName(GameObject go, string name)
        {
            if (!go.activeInHierarchy) return null;
            if (go.name == name) return go;
            foreach (Transform child in go.rectTransform.children)
            {
                GameObject match = FindByName(child.gameObject, name);
                if (match != null) return match;
            }
            return null;
        }
    }
}
