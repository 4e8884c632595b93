// Stand-in for the Unity engine: time, random numbers and the bits of maths the game uses.
namespace UnityEngine
{
    /// <summary>
    /// A frame is 1/60 s of unscaled time; deltaTime, time and timeSinceLevelLoad are scaled.
    /// </summary>
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;

        public static float deltaTime
        {
            get { return Engine.deltaTime; }
        }

        public static float time
        {
            get { return (float)Engine.time; }
        }

        public static float timeSinceLevelLoad
        {
            get { return (float)Engine.timeSinceLevelLoad; }
        }
    }

    public static class Random
    {
        private static System.Random _random = new System.Random(0);

        public static void InitState(int seed)
        {
            _random = new System.Random(seed);
        }

        /// <summary>
        /// The upper bound is excluded; an empty range gives min.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : _random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)_random.NextDouble() * (max - min);
        }
    }

    public static class Mathf
    {
        public const float Epsilon = float.Epsilon;

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static bool Approximately(float a, float b)
        {
            return System.Math.Abs(b - a) < System.Math.Max(1e-6f * System.Math.Max(System.Math.Abs(a), System.Math.Abs(b)), Epsilon * 8);
        }
    }
}
