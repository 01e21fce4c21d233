// Stand-in for the Unity engine (not Unity): the scene and its frame loop, as Unity runs it. Each frame every
// active MonoBehaviour gets Start once before its first Update, then Update; coroutines resume after
// WaitForSeconds in scaled time; Destroy takes effect at the end of the frame, and one called between
// frames (by a click) before the next frame starts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly Dictionary<Type, MethodInfo[]> messages = new Dictionary<Type, MethodInfo[]>();

        // Empties the scene and puts the engine's state back as it is at launch.
        public static void Reset()
        {
            roots.Clear();
            pendingDestroy.Clear();
            Time.timeScale = 1f;
            PlayerPrefs.values.Clear();
        }

        public static void RunFrame(float seconds = 1f / 30f)
        {
            // Here deltaTime is the step passed in, 1/30 s unless given, times timeScale; in Unity
            // it is the measured length of the last frame.
            Time.deltaTime = seconds * Time.timeScale;
            DestroyPending();
            List<MonoBehaviour> active = new List<MonoBehaviour>();
            foreach (Transform root in roots.ToArray())
            {
                Collect(root, active);
            }
            foreach (MonoBehaviour b in active)
            {
                if (!b.started && Alive(b))
                {
                    b.started = true;
                    // Only Start and Update are ever sent here. Unity also sends Awake, OnEnable,
                    // LateUpdate, OnDisable, OnDestroy and other messages, none of which this stub
                    // calls.
                    Call(b, 0);
                }
            }
            foreach (MonoBehaviour b in active)
            {
                if (b.started && Alive(b))
                {
                    Call(b, 1);
                }
            }
            foreach (MonoBehaviour b in active)
            {
                foreach (Routine r in b.routines.ToArray())
                {
                    r.wait -= Time.deltaTime;
                    if (!Alive(b) || r.wait <= 0 && !r.Step(b))
                    {
                        b.routines.Remove(r);
                    }
                }
            }
            DestroyPending();
        }

        private static void DestroyPending()
        {
            foreach (Object o in pendingDestroy.ToArray())
            {
                if (o is GameObject g)
                {
                    (g.transform.parent is null ? roots : g.transform.parent.children).Remove(g.transform);
                    MarkDestroyed(g.transform);
                }
                else if (o is Component c)
                {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
            }
            pendingDestroy.Clear();
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject copy = CopyTree(original, parent);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name);
            copy.transform.Attach(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.size = original.transform.size;
            copy.SetActive(original.activeSelf);
            foreach (Component c in original.components)
            {
                if (!(c is Transform))
                {
                    copy.components.Add(c.CloneFor(copy));
                }
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, copy.transform);
            }
            return copy;
        }

        private static void MarkDestroyed(Transform t)
        {
            t.gameObject.destroyed = true;
            foreach (Component c in t.gameObject.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in t.children)
            {
                MarkDestroyed(child);
            }
        }

        private static bool Alive(MonoBehaviour b)
        {
            return !b.destroyed && b.gameObject.activeInHierarchy;
        }

        private static void Collect(Transform t, List<MonoBehaviour> into)
        {
            if (!t.gameObject.activeSelf)
            {
                return;
            }
            foreach (Component c in t.gameObject.components)
            {
                if (c is MonoBehaviour m)
                {
                    into.Add(m);
                }
            }
            foreach (Transform child in t.children.ToArray())
            {
                Collect(child, into);
            }
        }

        private static void Call(MonoBehaviour b, int which)
        {
            MethodInfo m = Messages(b.GetType())[which];
            try
            {
                m?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        // Start and Update, private or public, declared on the class or the nearest class above it.
        private static MethodInfo[] Messages(Type type)
        {
            if (!messages.TryGetValue(type, out MethodInfo[] found))
            {
                found = new MethodInfo[2];
                string[] names = { "Start", "Update" };
                for (int i = 0; i < 2; i++)
                {
                    for (Type t = type; t != typeof(MonoBehaviour) && found[i] == null; t = t.BaseType)
                    {
                        found[i] = t.GetMethod(names[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    }
                }
                messages[type] = found;
            }
            return found;
        }

        internal class Routine
        {
            private readonly IEnumerator body;
            internal float wait;

            internal Routine(IEnumerator body)
            {
                this.body = body;
            }

            // Runs to the next yield; false once the coroutine has ended or failed.
            internal bool Step(MonoBehaviour owner)
            {
                try
                {
                    if (!body.MoveNext())
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    return false;
                }
                // Here any yielded value other than WaitForSeconds, including a nested
                // IEnumerator, waits only one frame. Unity runs a nested coroutine to its end and
                // honours its other yield instructions.
                wait = body.Current is WaitForSeconds w ? w.seconds : 0f;
                return true;
            }
        }
    }
}
