// Stand-in for UnityEngine.Object: names, deferred Destroy, deep-copy Instantiate, FindObjectOfType,
// DontDestroyOnLoad, and Unity's "a destroyed object equals null".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = string.Empty;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>Takes effect at the end of the frame, or t seconds (scaled) later.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go == null) return;
            // Unity applies DontDestroyOnLoad only to a root object, or to a component on one, and
            // warns on a child; this stub walks up and marks the child's root instead.
            Transform root = go.transform;
            while (root.parent != null) root = root.parent;
            root.gameObject.dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject root in Engine.roots.ToArray())
            {
                if (!root.activeInHierarchy) continue;
                T found = root.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        /// <summary>
        /// Copies the whole hierarchy and each component's serialized fields; references inside the copy point at
        /// the copies. The root is named "name(Clone)"; Awake and OnEnable then run on the active copies.
        /// </summary>
        public static Object Instantiate(Object original, Transform parent)
        {
            GameObject source = original as GameObject;
            // Unity can also clone a single component, or any other Object, and return the copy;
            // this stub only copies whole GameObjects and throws for anything else.
            if (source == null) throw new ArgumentException("Instantiate: nothing to copy");

            var map = new Dictionary<Object, Object>();
            bool suppressed = Engine.suppressLifecycle;
            Engine.suppressLifecycle = true;
            GameObject copy;
            try
            {
                copy = CopyHierarchy(source, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
                }
                copy.name = source.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, false);
            }
            finally
            {
                Engine.suppressLifecycle = suppressed;
            }
            if (!suppressed && copy.activeInHierarchy) Engine.Activate(copy);
            return copy;
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.activeSelfField = source.activeSelfField;
            copy.tag = source.tag;
            map[source] = copy;
            foreach (Component c in source.components)
            {
                Component cc = c is Transform ? copy.transform : copy.AddComponent(c.GetType());
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyHierarchy(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0) continue;
                    object value = f.GetValue(from);
                    if (value is Array && ((Array)value).Rank != 1) continue;
                    f.SetValue(to, CopyValue(value, map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object)
            {
                Object mapped;
                return map.TryGetValue((Object)value, out mapped) ? mapped : value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // An instance of a plain class that is neither an array nor a generic list keeps the
            // same reference, so the clone and the original share it; Unity gives the clone its
            // own copy of such serialized class fields.
            return value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
}
