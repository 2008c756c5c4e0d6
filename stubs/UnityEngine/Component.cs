// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the lifecycle state the engine drives, Invoke in
// scaled time and coroutines.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
            internal set { owner = value; }
        }

        public Transform transform { get { return owner.transform; } }

        public override string name
        {
            get { return owner != null ? owner.name : base.name; }
            set { if (owner != null) owner.name = value; else base.name = value; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool enabledField = true;
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool enableCalled;
        [NonSerialized] internal bool started;

        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (owner == null || !awoken || !owner.activeInHierarchy) return;
                if (value) Engine.Enable(this);
                else Engine.Disable(this);
            }
        }

        public bool isActiveAndEnabled { get { return enabledField && owner != null && owner.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the method by name after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.PendingInvoke { target = this, method = methodName, due = Time.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
        }

        /// <summary>Runs the coroutine at once up to its first yield, then steps it once a frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Unlike Unity, which refuses to start a coroutine when the object is inactive, this
            // starts one whatever state its owner is in.
            var coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.StepCoroutine(coroutine);
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            // If no such method exists, m is null and the next line throws, unlike Unity, which
            // logs an error and starts nothing.
            MethodInfo m = Engine.FindMethod(GetType(), methodName, 0);
            Coroutine coroutine = StartCoroutine((IEnumerator)m.Invoke(this, null));
            coroutine.method = methodName;
            return coroutine;
        }

        /// <summary>Stops this behaviour's coroutines that StartCoroutine(string) started under that name.</summary>
        public void StopCoroutine(string methodName)
        {
            Engine.coroutines.RemoveAll(c => c.owner == this && c.method == methodName);
        }

    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal object waitingFor;
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float until;

        public WaitForSecondsRealtime(float time)
        {
            until = Engine.realtime + time;
        }
    }
}
