// Stand-in for the Unity engine's UI (not Unity): the components that this game's scripts use, and their
// events. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = new Color(1f, 1f, 1f);
        public Sprite sprite;
    }

    public class Outline : Component
    {
        public Color effectColor;
        public Vector2 effectDistance;
    }

    public class InputField : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;

        internal override Component CloneFor(GameObject owner)
        {
            Button b = (Button)base.CloneFor(owner);
            // A clone gets fresh, empty events in this stub, and so do Toggle and Slider below.
            // Unity's Instantiate keeps listeners set in the Inspector and drops only those added
            // with AddListener.
            b.onClick = new UnityEvent();
            return b;
        }
    }

    public class Toggle : Component
    {
        private bool value = true;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return value; }
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        internal override Component CloneFor(GameObject owner)
        {
            Toggle t = (Toggle)base.CloneFor(owner);
            t.onValueChanged = new UnityEvent<bool>();
            return t;
        }
    }

    // The value is kept between minValue and maxValue; onValueChanged runs when it changes.
    public class Slider : Component
    {
        private float min;
        private float max = 1f;
        private float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float minValue { get { return min; } set { min = value; this.value = current; } }

        public float maxValue { get { return max; } set { max = value; this.value = current; } }

        public float value
        {
            get { return current; }
            set
            {
                float v = System.Math.Max(min, System.Math.Min(max, value));
                if (v != current)
                {
                    current = v;
                    onValueChanged.Invoke(v);
                }
            }
        }

        internal override Component CloneFor(GameObject owner)
        {
            Slider s = (Slider)base.CloneFor(owner);
            s.onValueChanged = new UnityEvent<float>();
            return s;
        }
    }
}
