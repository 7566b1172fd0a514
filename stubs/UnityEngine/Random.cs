// Stand-in for Unity's Random (UnityEngine): System.Random underneath, seeded through Engine.Seed.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new System.Random();

        public static void InitState(int seed)
        {
            _random = new System.Random(seed);
        }

        /// <summary>An int in [min, max); min when max &lt;= min.</summary>
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return _random.Next(min, max);
        }

        /// <summary>A float in [min, max].</summary>
        public static float Range(float min, float max)
        {
            return min + (float)_random.NextDouble() * (max - min);
        }

        public static float value
        {
            get { return (float)_random.NextDouble(); }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = _random.NextDouble() * System.Math.PI * 2;
                double radius = System.Math.Sqrt(_random.NextDouble());
                return new Vector2((float)(System.Math.Cos(angle) * radius), (float)(System.Math.Sin(angle) * radius));
            }
        }
    }
}
