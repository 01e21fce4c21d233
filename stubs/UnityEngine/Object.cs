// Stand-in for the Unity engine (not Unity): Object, as far as this game's scripts use it.
namespace UnityEngine
{
    public class Object
    {
        private string 名字 = "";
        internal bool destroyed;

        public virtual string name { get { return 名字; } set { 名字 = value; } }

        // As in Unity, a destroyed object equals null and is false in an `if`.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)(Object)EngineLoop.Clone((GameObject)(Object)original, parent);
        }

        // Takes effect at the end of the frame, as in Unity.
        public static void Destroy(Object o)
        {
            if (o != null)
            {
                EngineLoop.pendingDestroy.Add(o);
            }
        }
    }
}
