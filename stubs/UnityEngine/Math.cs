// Stand-in for Unity's math types (Vector3, Mathf, Random, AnimationCurve, Color) and the rotation a
// Transform keeps: only the members the PixelWings scripts and the example host call.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);

        /// <summary>
        /// A zero vector gives NaN components here, whereas Unity returns the zero vector.
        /// </summary>
        public Vector3 normalized => this * (1 / MathF.Sqrt(Dot(this, this)));

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        public static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    // A rotation kept as the images of the three unit axes.
    internal struct Rotation
    {
        readonly Vector3 x, y, z;

        public Rotation(Vector3 x, Vector3 y, Vector3 z) { this.x = x; this.y = y; this.z = z; }

        public static readonly Rotation identity = new Rotation(new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1));

        public Vector3 Apply(Vector3 v) => x * v.x + y * v.y + z * v.z;

        public Vector3 Invert(Vector3 v) => new Vector3(Vector3.Dot(x, v), Vector3.Dot(y, v), Vector3.Dot(z, v));

        public Rotation Then(Rotation r) => new Rotation(Apply(r.x), Apply(r.y), Apply(r.z));

        public Rotation Undo(Rotation r) => new Rotation(Invert(r.x), Invert(r.y), Invert(r.z));

        // Unity's order: z, then x, then y, about the world axes.
        public static Rotation FromEuler(Vector3 e) => identity
            .Turn(new Vector3(0, 0, 1), e.z).Turn(new Vector3(1, 0, 0), e.x).Turn(new Vector3(0, 1, 0), e.y);

        public Vector3 Euler => new Vector3(Degrees(MathF.Asin(Math.Clamp(-z.y, -1, 1))), Degrees(MathF.Atan2(z.x, z.z)), Degrees(MathF.Atan2(x.y, y.y)));

        Rotation Turn(Vector3 k, float degrees)
        {
            float a = degrees * MathF.PI / 180, c = MathF.Cos(a), s = MathF.Sin(a);
            Vector3 T(Vector3 v) => v * c + Vector3.Cross(k, v) * s + k * (Vector3.Dot(k, v) * (1 - c));
            return new Rotation(T(x), T(y), T(z));
        }

        static float Degrees(float radians) => Mathf.Repeat(radians * 180 / MathF.PI, 360);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);

        public static float LerpAngle(float a, float b, float t)
        {
            float delta = Repeat(b - a, 360);
            return Lerp(a, a + (delta > 180 ? delta - 360 : delta), t);
        }

        public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;

        public static float PingPong(float t, float length) => length - MathF.Abs(Repeat(t, length * 2) - length);

        public static int RoundToInt(float f) => (int)MathF.Round(f);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);

        // The top is excluded for whole numbers.
        public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    // Evaluated as straight lines between the keys, held flat past the ends.
    public class AnimationCurve
    {
        readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public int length => keys.Length;

        public float Evaluate(float time)
        {
            // An empty curve throws here, while Unity evaluates it to 0.
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);
    }
}
