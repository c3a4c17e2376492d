// Stand-in for UnityEngine's Time (Unity engine, not rebuilt): simulated clock advanced by EngineLoop frames.
namespace UnityEngine
{
    public static class Time
    {
        private static double s_Time, s_Unscaled, s_FixedTime, s_FixedAccum;
        private static float s_Delta;
        private static float s_TimeScale = 1f, s_FixedDelta = 0.02f, s_MaxDelta = 1f / 3f;
        private static int s_FrameCount;
        private static bool s_InFixed;

        public static float time => (float)timeAsDouble;
        public static double timeAsDouble => s_InFixed ? s_FixedTime : s_Time;
        public static float deltaTime => s_InFixed ? s_FixedDelta : s_Delta;
        /// <summary>
        /// This advances only by the time given to each frame, whereas Unity's follows the real
        /// clock.
        /// </summary>
        public static float realtimeSinceStartup => (float)s_Unscaled;
        public static double realtimeSinceStartupAsDouble => s_Unscaled;
        public static int frameCount => s_FrameCount;

        public static float timeScale
        {
            get => s_TimeScale;
            set => s_TimeScale = Mathf.Max(value, 0f);
        }

        public static float maximumDeltaTime
        {
            get => s_MaxDelta;
            set => s_MaxDelta = Mathf.Max(value, s_FixedDelta);
        }

        internal static void BeginFrame(float dt)
        {
            dt = Mathf.Max(dt, 0f);
            s_Unscaled += dt;
            s_Delta = Mathf.Min(dt, s_MaxDelta) * s_TimeScale;
            s_Time += s_Delta;
            s_FrameCount++;
            s_FixedAccum += s_Delta;
        }

        internal static bool BeginFixedStep()
        {
            if (s_FixedAccum + 1e-7 < s_FixedDelta || s_TimeScale <= 0f)
            {
                return false;
            }
            s_FixedAccum -= s_FixedDelta;
            s_FixedTime += s_FixedDelta;
            s_InFixed = true;
            return true;
        }

        internal static void EndFixedStep() => s_InFixed = false;

        internal static void ResetAll()
        {
            s_Time = s_Unscaled = s_FixedTime = s_FixedAccum = 0;
            s_Delta = 0f;
            s_TimeScale = 1f;
            s_FixedDelta = 0.02f;
            s_MaxDelta = 1f / 3f;
            s_FrameCount = 0;
            s_InFixed = false;
        }
    }
}
