// Stand-in for UnityEngine.Time: frame times advanced by the stand-in player from real elapsed time.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        internal static readonly Stopwatch clock = Stopwatch.StartNew();
        internal static double lastFrameReal;

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1f;

        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

        /// <summary>One frame's step: real time since the last frame, at most a third of a second as in Unity.</summary>
        internal static void Advance()
        {
            double now = clock.Elapsed.TotalSeconds;
            float real = (float)System.Math.Min(now - lastFrameReal, 1.0 / 3.0);
            lastFrameReal = now;
            frameCount++;
            unscaledDeltaTime = real;
            deltaTime = real * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            lastFrameReal = clock.Elapsed.TotalSeconds;
            time = 0f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
