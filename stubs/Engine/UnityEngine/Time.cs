// Stand-in for UnityEngine's Time: game time advanced by the host's frame loop.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, real;

        public static float time { get { return (float)now; } }
        public static float deltaTime { get; private set; }
        public static float fixedDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        // Simulated like game time, so real-time tweens finish when the host runs frames faster than real time.
        public static float realtimeSinceStartup { get { return (float)real; } }

        internal static void Advance(float dt)
        {
            deltaTime = dt;
            fixedDeltaTime = dt;
            now += dt;
            real += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            now = 0;
            real = 0;
            frameCount = 0;
            deltaTime = fixedDeltaTime = 1f / 30f;
        }

        static Time() { Reset(); }
    }
}
