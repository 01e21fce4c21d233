// Stand-in for the Unity engine (not Unity): GameObject. One made without a parent belongs to the scene.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, while Unity's new GameObject(name) gets a
            // plain Transform.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            EngineLoop.roots.Add(transform);
        }

        public Transform transform { get; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }
    }
}
