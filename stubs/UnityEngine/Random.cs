// Stand-in for UnityEngine.Random: a seeded generator (seed 0 at each start, so runs repeat).
namespace UnityEngine
{
    public static class Random
    {
        /// <summary>
        /// Unity seeds differently each run; this always starts at 0.
        /// </summary>
        static System.Random generator = new System.Random(0);

        public static int seed
        {
            set => generator = new System.Random(value);
        }

        public static float value => generator.Next(0, (1 << 24) + 1) / (float)(1 << 24);

        public static float Range(float min, float max) => min + (max - min) * value;

        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);

        public static Quaternion rotation => Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f));
    }
}
