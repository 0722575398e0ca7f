// Stand-in for UnityEngine (Unity 2018): Mathf, Vector2/3/4, Quaternion, Color, ColorUtility, Random,
// AnimationCurve. Written from the project's callers; not Unity's code.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI, Deg2Rad = PI / 180f, Rad2Deg = 180f / PI;
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
        public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }

    /// <summary>
    /// Only fields, exact Equals and text are given: none of the operators, magnitude or static
    /// helpers of Unity's Vector2.
    /// </summary>
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override bool Equals(object o) { return o is Vector2 v && x == v.x && y == v.y; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
        public override string ToString() { return "(" + F(x) + ", " + F(y) + ")"; }
        internal static string F(float f) { return f.ToString("F1", CultureInfo.InvariantCulture); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }

        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
        /// <summary>Angle in degrees (0..180) between two directions.</summary>
        public static float Angle(Vector3 from, Vector3 to)
        {
            float d = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
            return d < 1e-15f ? 0f : (float)Math.Acos(Mathf.Clamp(Dot(from, to) / d, -1f, 1f)) * Mathf.Rad2Deg;
        }

        public override bool Equals(object o) { return o is Vector3 v && x == v.x && y == v.y && z == v.z; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
        public override string ToString() { return "(" + Vector2.F(x) + ", " + Vector2.F(y) + ", " + Vector2.F(z) + ")"; }
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }
        public override string ToString() { return "(" + Vector2.F(x) + ", " + Vector2.F(y) + ", " + Vector2.F(z) + ", " + Vector2.F(w) + ")"; }
    }

    /// <summary>A unit quaternion; Euler angles in degrees, applied Z, then X, then Y (as Unity does).</summary>
    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // v' = v + 2w(u x v) + 2(u x (u x v)), u = (x, y, z)
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2f * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }
        static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = axis.normalized;
            float half = angle * Mathf.Deg2Rad * 0.5f, s = (float)Math.Sin(half);
            return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
        }
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }
        public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
        public Vector3 eulerAngles
        {
            get
            {
                // Rotation matrix entries of R = Ry * Rx * Rz.
                float m02 = 2 * (x * z + y * w), m22 = 1 - 2 * (x * x + y * y), m12 = 2 * (y * z - x * w);
                float m10 = 2 * (x * y + z * w), m11 = 1 - 2 * (x * x + z * z), m00 = 1 - 2 * (y * y + z * z), m20 = 2 * (x * z - y * w);
                float ex = (float)Math.Asin(Mathf.Clamp(-m12, -1f, 1f)), ey, ez;
                if (Math.Abs(m12) < 0.9999f) { ey = (float)Math.Atan2(m02, m22); ez = (float)Math.Atan2(m10, m11); }
                else { ey = (float)Math.Atan2(-m20, m00); ez = 0; }
                return new Vector3(Deg360(ex), Deg360(ey), Deg360(ez));
            }
        }
        static float Deg360(float rad) { float d = rad * Mathf.Rad2Deg % 360f; return d < 0 ? d + 360f : d + 0f; }

        public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }
        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            Vector3 f = forward.normalized;
            // Unity also returns identity for a zero forward vector but logs a message first; here
            // nothing is logged.
            if (f == Vector3.zero) return identity;
            Vector3 r = Vector3.Cross(up, f).normalized;
            if (r == Vector3.zero) r = Vector3.Cross(Vector3.forward, f).normalized;
            Vector3 u = Vector3.Cross(f, r);
            // Matrix with columns r, u, f -> quaternion.
            float trace = r.x + u.y + f.z;
            if (trace > 0)
            {
                float s = (float)Math.Sqrt(trace + 1) * 2;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
            }
            if (r.x > u.y && r.x > f.z)
            {
                float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
                return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
                return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            float s2 = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, s2 / 4, (r.y - u.x) / s2);
        }
        /// <summary>Normalized linear interpolation along the shorter way, t clamped to 0..1.</summary>
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float sign = Dot(a, b) < 0 ? -1f : 1f;
            var q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
            float m = (float)Math.Sqrt(Dot(q, q));
            return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
        }

        /// <summary>
        /// Only exact Equals is defined; Unity's Quaternion also has == and !=, which count two
        /// rotations as equal when their dot product is close to 1.
        /// </summary>
        public override bool Equals(object o) { return o is Quaternion q && x == q.x && y == q.y && z == q.z && w == q.w; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
        public override string ToString() { return "(" + Vector2.F(x) + ", " + Vector2.F(y) + ", " + Vector2.F(z) + ", " + Vector2.F(w) + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        /// <summary>
        /// The tolerance differs from Unity, whose == compares the colours as Vector4s by squared
        /// distance against 1e-10; here the summed absolute differences must stay under 1e-5, so
        /// three channels each off by 0.000004 sum to 0.000012 and are unequal here, while Unity's
        /// squared distance of 4.8e-11 makes them equal.
        /// </summary>
        public static bool operator ==(Color x, Color y) { return Math.Abs(x.r - y.r) + Math.Abs(x.g - y.g) + Math.Abs(x.b - y.b) + Math.Abs(x.a - y.a) < 1e-5f; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color c && r == c.r && g == c.g && b == c.b && a == c.a; }
        public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public static class ColorUtility
    {
        public static string ToHtmlStringRGBA(Color c) { return Hex(c.r) + Hex(c.g) + Hex(c.b) + Hex(c.a); }
        static string Hex(float f) { return ((int)Math.Round(Mathf.Clamp01(f) * 255f)).ToString("X2"); }

        /// <summary>"#RGB", "#RRGGBB", "#RRGGBBAA" or a colour name (red, green, blue, white, black, grey, yellow, cyan, magenta, orange).</summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0, 0, 0, 1);
            string s = (htmlString ?? "").Trim().ToLowerInvariant();
            string named;
            // The name table is shorter than Unity's, which also accepts names such as lime,
            // purple, navy and teal.
            if (Names.TryGetValue(s, out named)) s = named;
            if (!s.StartsWith("#")) return false;
            s = s.Substring(1);
            if (s.Length == 3 || s.Length == 4) s = string.Concat(s.Select(ch => new string(ch, 2)));
            uint v;
            if ((s.Length != 6 && s.Length != 8) || !uint.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v)) return false;
            if (s.Length == 6) v = (v << 8) | 0xFF;
            color = new Color((v >> 24) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
            return true;
        }
        static readonly System.Collections.Generic.Dictionary<string, string> Names = new System.Collections.Generic.Dictionary<string, string>
        {
            { "red", "#ff0000" }, { "green", "#008000" }, { "blue", "#0000ff" }, { "white", "#ffffff" }, { "black", "#000000" },
            { "grey", "#808080" }, { "gray", "#808080" }, { "yellow", "#ffff00" }, { "cyan", "#00ffff" }, { "magenta", "#ff00ff" },
            { "orange", "#ffa500" }
        };
    }

    public static class Random
    {
        static System.Random _rng = new System.Random();
        /// <summary>
        /// Seeds System.Random, so a given seed yields a different sequence from the one Unity's
        /// own generator gives for it.
        /// </summary>
        public static void InitState(int seed) { _rng = new System.Random(seed); }
        /// <summary>min inclusive, max exclusive (min when max &lt;= min).</summary>
        public static int Range(int min, int max) { return max <= min ? min : _rng.Next(min, max); }
        /// <summary>min and max inclusive.</summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }
        public static float value { get { return (float)(_rng.Next(0, 16777217) / 16777216.0); } }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>A curve evaluated linearly between its keys, clamped to the first and last key.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        /// <summary>
        /// Straight lines between keys, which are taken in array order as if sorted by time;
        /// Unity's curve interpolates with each key's tangents, so values between keys can differ
        /// from Unity's.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return b.time == a.time ? b.value : a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            return keys[keys.Length - 1].value;
        }
    }
}
