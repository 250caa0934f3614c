// Stand-in for UnityEngine.Random: a seedable, deterministic random source (fixed seed 0 until InitState).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Rng = new System.Random(0);

        // Uniform in 0..1, both ends included.
        public static float value { get { return (float)(s_Rng.NextInt64(0, (1L << 24) + 1) / (double)(1L << 24)); } }

        // Float range: max inclusive.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }
    }
}
