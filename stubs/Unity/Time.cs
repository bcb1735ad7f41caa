// Stand-in for Unity's Time (the engine is not on this machine): the host's frame loop advances it by a fixed frame time.
namespace UnityEngine
{
    public static class Time
    {
        internal static double t, ut, lt;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time => (float)t;
        public static float unscaledTime => (float)ut;
        public static float realtimeSinceStartup => (float)ut;
        public static float timeSinceLevelLoad => (float)lt;
        public static int frameCount { get; private set; }

        internal static void Advance(float frameTime)
        {
            frameCount++;
            unscaledDeltaTime = frameTime;
            deltaTime = frameTime * timeScale;
            t += deltaTime;
            ut += frameTime;
            lt += deltaTime;
        }
        internal static void Reset()
        {
            t = ut = lt = 0;
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }
}
