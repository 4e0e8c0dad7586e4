// Stand-in for Unity's engine: Time on the simulated clock that PlayerLoop advances.
namespace UnityEngine
{
    public static class Time
    {
        // Doubles inside so long runs do not drift; Unity's API gives floats.
        internal static double now, fixedNow, levelStart;
        internal static bool inFixedStep;
        const float fixedStep = 0.02f;
        internal static double Now { get { return inFixedStep ? fixedNow : now; } }

        /// <summary>Frame start time; inside FixedUpdate the fixed step's time, as Unity.</summary>
        public static float time { get { return (float)Now; } }
        public static float deltaTime { get { return inFixedStep ? fixedStep : PlayerLoop.frameCount == 0 ? 0f : PlayerLoop.frameTime; } }
        public static float fixedDeltaTime { get { return fixedStep; } }
        public static float fixedTime { get { return (float)fixedNow; } }
        public static float timeSinceLevelLoad { get { return (float)(Now - levelStart); } }
    }
}
