// Stands in for Unity's engine: Time, advanced by Host.Step in simulated time.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaledNow;

        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time => (float)now;
        /// <summary>
        /// realtimeSinceStartup here follows simulated unscaled time, not the wall clock Unity
        /// reads.
        /// </summary>
        public static float realtimeSinceStartup => (float)unscaledNow;
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Reset()
        {
            now = unscaledNow = 0;
            deltaTime = unscaledDeltaTime = 0;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
