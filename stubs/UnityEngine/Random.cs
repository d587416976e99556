// Stands in for the Unity engine: Random.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random random = new System.Random();

        /// <summary>
        /// Drawn from [0, 1) here, so neither value nor float Range reaches its maximum; Unity's
        /// range includes it.
        /// </summary>
        public static float value => (float)random.NextDouble();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive > minInclusive ? random.Next(minInclusive, maxExclusive) : minInclusive;
        }
    }
}
