// Stand-in for Unity's Time: frame times (scaled and unscaled), timeScale and frameCount, advanced by Engine.Frame.
namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        internal static double timeD;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }

        /// <summary>0 pauses scaled time (deltaTime, WaitForSeconds, Invoke, physics, agents).</summary>
        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float frameTime)
        {
            frameCount++;
            unscaledDeltaTime = frameTime;
            deltaTime = frameTime * scale;
            timeD += deltaTime;
        }

        internal static void Clear()
        {
            scale = 1f;
            timeD = 0;
            deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }
}
