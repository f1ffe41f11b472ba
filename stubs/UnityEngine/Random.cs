// Stand-in for UnityEngine.Random (outside code, not in the repository). Seeded with 0 at start, so a run repeats.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random sRandom = new System.Random(0);

        // Setting the seed restarts the sequence, as in Unity 4.
        public static int seed
        {
            set { sRandom = new System.Random(value); }
        }

        // max is excluded; as in Unity, min when they are equal, and a value in (max, min] when max < min.
        public static int Range(int min, int max)
        {
            if (max < min)
                return min - sRandom.Next(0, min - max);
            return sRandom.Next(min, max);
        }

        // Both ends included.
        public static float Range(float min, float max)
        {
            float t = (float)(sRandom.Next(0, 16777217) / 16777216.0);
            return min + (max - min) * t;
        }
    }
}
