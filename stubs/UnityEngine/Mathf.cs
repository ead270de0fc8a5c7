// Stands in for Unity's engine: float maths.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Wraps System.Math in floats. Repeat wraps into 0 to length, and PingPong folds a range of
    /// double that length back on itself, so PingPong(3, 2) takes Repeat(3, 4) = 3 and gives 2 - |3
    /// - 2| = 1.
    /// </summary>
    public static class Mathf
    {
        internal static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        public const float PI = (float)Math.PI;

        public static float Abs(float f) { return Math.Abs(f); }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Sign(float f) { return f >= 0 ? 1 : -1; }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp01(float value) { return Clamp(value, 0, 1); }
        public static float Repeat(float t, float length) { return Clamp(t - (float)Math.Floor(t / length) * length, 0, length); }
        public static float PingPong(float t, float length)
        {
            t = Repeat(t, length * 2);
            return length - Math.Abs(t - length);
        }
    }
}
