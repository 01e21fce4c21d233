// Stand-in for the Unity engine (not Unity): the value types and helpers that this game's scripts use.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }

        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }

        public static bool operator ==(Vector2 a, Vector2 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y;
            return dx * dx + dy * dy < 1e-10f;
        }

        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }

        public override bool Equals(object other) { return other is Vector2 v && this == v; }

        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y;
            float distance = (float)System.Math.Sqrt(dx * dx + dy * dy);
            if (distance <= maxDistanceDelta || distance == 0f)
            {
                return target;
            }
            return new Vector2(current.x + dx / distance * maxDistanceDelta, current.y + dy / distance * maxDistanceDelta);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class ColorUtility
    {
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0f, 0f, 0f);
            // Only the #RRGGBB form parses here. Unity also accepts #RGB, #RGBA, #RRGGBBAA and
            // colour names such as red, and it reads alpha from the string.
            if (htmlString == null || !htmlString.StartsWith("#") || htmlString.Length != 7
                || !int.TryParse(htmlString.Substring(1), System.Globalization.NumberStyles.HexNumber, null, out int rgb))
            {
                return false;
            }
            color = new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f);
            return true;
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) { return (int)System.Math.Floor(f); }

        public static int CeilToInt(float f) { return (int)System.Math.Ceiling(f); }

        public static int Abs(int value) { return System.Math.Abs(value); }
    }

    public static class Random
    {
        private static readonly System.Random source = new System.Random();

        // The maximum is excluded.
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : source.Next(minInclusive, maxExclusive);
        }

        // Both ends are included.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)(source.Next(0, (1 << 24) + 1) / (double)(1 << 24)) * (maxInclusive - minInclusive);
        }
    }
}
