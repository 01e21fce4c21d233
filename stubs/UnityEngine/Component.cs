// Stand-in for the Unity engine (not Unity): Component and MonoBehaviour. EngineLoop calls Start, Update
// and the coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        // The copy that Instantiate makes; listeners added at run time are not copied.
        internal virtual Component CloneFor(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal List<EngineLoop.Routine> routines = new List<EngineLoop.Routine>();

        public void StartCoroutine(IEnumerator routine)
        {
            EngineLoop.Routine r = new EngineLoop.Routine(routine);
            if (r.Step(this))
            {
                routines.Add(r);
            }
        }

        /// <summary>
        /// Writes to standard error, unlike Unity, where print logs through Debug.Log.
        /// </summary>
        public static void print(object message)
        {
            System.Console.Error.WriteLine(message);
        }

        internal override Component CloneFor(GameObject owner)
        {
            MonoBehaviour m = (MonoBehaviour)base.CloneFor(owner);
            m.started = false;
            m.routines = new List<EngineLoop.Routine>();
            return m;
        }
    }
}
