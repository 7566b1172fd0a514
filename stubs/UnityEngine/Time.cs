// Stand-in for Unity's Time (UnityEngine): the clock the frame loop advances.
namespace UnityEngine
{
    public static class Time
    {
        private static double _time;

        public static float time
        {
            get { return (float)_time; }
        }

        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime
        {
            get { return deltaTime; }
        }

        public static float unscaledTime
        {
            get { return (float)_time; }
        }

        public static float timeSinceLevelLoad
        {
            get { return (float)(_time - _levelLoadTime); }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)_time; }
        }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        /// <summary>
        /// Only stored here: deltaTime and time ignore it, unlike Unity, which scales them by it;
        /// realtimeSinceStartup likewise follows the frame clock rather than real time.
        /// </summary>
        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; private set; }

        private static double _levelLoadTime;

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt;
            _time = frameCount * (double)dt;
        }

        internal static void MarkLevelLoad()
        {
            _levelLoadTime = _time;
        }

        internal static void ResetTime()
        {
            _time = 0;
            _levelLoadTime = 0;
            frameCount = 0;
            deltaTime = 0f;
            timeScale = 1f;
        }
    }
}
