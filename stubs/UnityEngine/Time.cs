// Stands in for Unity's Time: simulated clocks advanced by EngineLoop.Frame (inside FixedUpdate, time and deltaTime are the fixed-step ones, as in Unity).
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;
        private static double s_FixedTime;
        private static float s_DeltaTime;
        private static bool s_InFixedStep;
        private static float s_FixedDeltaTime = 0.02f;

        public static float time { get { return (float)(s_InFixedStep ? s_FixedTime : s_Time); } }
        public static float deltaTime { get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; } }
        /// <summary>
        /// Unity's realtimeSinceStartup is wall-clock time, while here it is the simulated frame
        /// clock, the same as time outside a fixed step.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)s_Time; } }
        public static int frameCount { get; private set; }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value; }
        }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            s_DeltaTime = dt;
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
            s_Time = s_FixedTime = 0;
            s_DeltaTime = 0f;
            s_InFixedStep = false;
            s_FixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }
}
