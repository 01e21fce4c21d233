// Stand-in for the Unity engine (not Unity): Transform and RectTransform. A position is an offset from the
// parent; SetParent keeps an object where it is on screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector2 localPosition;
        internal Rect size = new Rect(100, 30);

        public Transform parent { get { return parentTransform; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t is null)
                {
                    return null;
                }
            }
            return t;
        }

        public void SetParent(Transform newParent)
        {
            Vector2 onScreen = ScreenPosition();
            Attach(newParent);
            localPosition = onScreen - (newParent is null ? Vector2.zero : newParent.ScreenPosition());
        }

        internal void Attach(Transform newParent)
        {
            (parentTransform is null ? EngineLoop.roots : parentTransform.children).Remove(this);
            parentTransform = newParent;
            (newParent is null ? EngineLoop.roots : newParent.children).Add(this);
        }

        internal Vector2 ScreenPosition()
        {
            return parentTransform is null ? localPosition : parentTransform.ScreenPosition() + localPosition;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Here anchoredPosition is simply localPosition. In Unity it is measured from the anchors
        /// and pivot, and it differs from localPosition unless they coincide.
        /// </summary>
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = value; } }

        public Rect rect { get { return size; } }
    }

    public struct Rect
    {
        public float width;
        public float height;

        public Rect(float width, float height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
