// Stand-in for UnityEngine.Time (Unity engine): a real frame clock; deltaTime is clamped to 0.1 s.
using System;

namespace UnityEngine
{
    public static class Time
    {
        private static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        private static double last;

        public static float deltaTime { get; private set; }

        public static float time { get; private set; }

        public static int frameCount { get; private set; }

        public static float realtimeSinceStartup
        {
            get { return (float)clock.Elapsed.TotalSeconds; }
        }

        internal static void Tick()
        {
            double now = clock.Elapsed.TotalSeconds;
            // Unity's default cap is a third of a second, and no timeScale applies here.
            deltaTime = (float)Math.Min(0.1, now - last);
            last = now;
            time += deltaTime;
            frameCount++;
        }
    }
}
