// Stand-in for the engine's Random: seeded random numbers (backed by System.Random).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _generator = new System.Random();

        public static void InitState(int seed)
        {
            _generator = new System.Random(seed);
        }

        // 0..1, both ends included.
        public static float value
        {
            get { return _generator.Next(0, 16777217) / 16777216f; }
        }

        // min..max, both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // min..max-1 (max excluded); min when they are equal; max+1..min when max < min.
        public static int Range(int min, int max)
        {
            if (min < max)
            {
                return _generator.Next(min, max);
            }
            if (min > max)
            {
                return _generator.Next(max + 1, min + 1);
            }
            return min;
        }
    }
}
