// Stand-in for the engine's Time: the host's frame call advances it.
namespace UnityEngine
{
    public static class Time
    {
        internal static double preciseTime;

        public static float deltaTime { get; private set; }

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; private set; }

        internal static void advance(float dt)
        {
            deltaTime = dt * timeScale;
            preciseTime += deltaTime;
            frameCount++;
        }
    }
}
