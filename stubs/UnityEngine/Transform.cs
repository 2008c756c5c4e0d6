// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy, and positions where anchoredPosition is the
// position within the parent and position the parent's position plus it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        internal Vector2 localPoint;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        internal Transform() { }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else if (!gameObject.template) Engine.roots.Add(gameObject);
            if (worldPositionStays) position = world;
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>A child by name or by path "a/b", inactive ones included.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part && !child.destroyed)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        public void SetAsLastSibling()
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Add(this);
        }

        public Vector3 position
        {
            // Unlike Unity, localScale and rotation play no part, and z is lost, because
            // localPoint holds only x and y.
            get { return parentTransform == null ? (Vector3)localPoint : parentTransform.position + (Vector3)localPoint; }
            set { localPoint = parentTransform == null ? (Vector2)value : (Vector2)(value - parentTransform.position); }
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 offsetMin;
        public Vector2 offsetMax;

        public Vector2 anchoredPosition
        {
            get { return localPoint; }
            set { localPoint = value; }
        }
    }
}
