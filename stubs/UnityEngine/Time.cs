// Stands in for Unity's Time: simulated clocks advanced by EngineLoop.Frame (inside FixedUpdate, time and deltaTime are the fixed-step ones, as in Unity).
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;
        private static double s_FixedTime;
        private static double s_Unscaled;
        private static float s_DeltaTime;
        private static float s_UnscaledDeltaTime;
        private static bool s_InFixedStep;
        private static float s_FixedDeltaTime = 0.02f;
        private static float s_TimeScale = 1f;

        public static float time { get { return (float)(s_InFixedStep ? s_FixedTime : s_Time); } }
        public static float deltaTime { get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; } }
        public static float realtimeSinceStartup { get { return (float)s_Unscaled; } }
        public static int frameCount { get; private set; }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value; }
        }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            s_UnscaledDeltaTime = dt;
            s_Unscaled += dt;
            s_DeltaTime = dt * s_TimeScale;
            s_Time += s_DeltaTime;
        }

        internal static void BeginFixedStep()
        {
            s_FixedTime += s_FixedDeltaTime;
            s_InFixedStep = true;
        }

        internal static void EndFixedStep() { s_InFixedStep = false; }

        internal static void ResetState()
        {
            s_Time = s_FixedTime = s_Unscaled = 0;
            s_DeltaTime = s_UnscaledDeltaTime = 0f;
            s_InFixedStep = false;
            s_FixedDeltaTime = 0.02f;
            s_TimeScale = 1f;
            frameCount = 0;
        }
    }
}
