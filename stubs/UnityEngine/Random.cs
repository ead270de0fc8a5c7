// Stands in for Unity's engine: random numbers, seeded the same on every run until InitState.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random source = new System.Random(0);

        public static void InitState(int seed) { source = new System.Random(seed); }
        public static float value { get { return (float)source.NextDouble(); } }
        public static int Range(int minInclusive, int maxExclusive) { return maxExclusive <= minInclusive ? minInclusive : source.Next(minInclusive, maxExclusive); }
        public static float Range(float minInclusive, float maxInclusive) { return minInclusive + (maxInclusive - minInclusive) * value; }
    }
}
