// Stand-in for UnityEngine.Time: game time advanced by the PlayerLoop, a fixed 1/60 s a frame.
namespace UnityEngine
{
    public static class Time
    {
        static double s_Time, s_UnscaledTime;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time => (float)s_Time;
        public static float unscaledTime => (float)s_UnscaledTime;
        /// <summary>The same as unscaledTime: the stand-in has no wall clock.</summary>
        public static float realtimeSinceStartup => (float)s_UnscaledTime;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float frameTime)
        {
            unscaledDeltaTime = frameTime;
            deltaTime = frameTime * timeScale;
            s_Time += deltaTime;
            s_UnscaledTime += frameTime;
            frameCount++;
        }

        internal static void Reset()
        {
            s_Time = s_UnscaledTime = 0;
            deltaTime = unscaledDeltaTime = 0;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
