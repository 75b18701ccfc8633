// Stand-in for Unity's Time. Time moves only when the host runs frames (StandIn.Host); timeScale
// scales deltaTime, time and the fixed steps, not the unscaled clock.
namespace UnityEngine
{
    public class Time
    {
        internal static double scaled, unscaled, fixed_time;
        internal static float delta, fixed_delta = 0.02f;
        internal static int frames;
        internal static bool in_fixed_step;

        public static float timeScale = 1f;

        public static float time
        {
            get { return (float)(in_fixed_step ? fixed_time : scaled); }
        }

        public static float deltaTime
        {
            get { return in_fixed_step ? fixed_delta : delta; }
        }

        public static float fixedDeltaTime
        {
            get { return fixed_delta; }
        }

        public static float fixedTime
        {
            get { return (float)fixed_time; }
        }

        public static float unscaledTime
        {
            get { return (float)unscaled; }
        }

        /// <summary>
        /// Unlike Unity, where this reads the real clock and grows within a frame, this stub
        /// returns the unscaled frame clock, which Advance alone moves.
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return (float)unscaled; }
        }

        public static int frameCount
        {
            get { return frames; }
        }

        internal static void Reset()
        {
            scaled = unscaled = fixed_time = 0;
            delta = 0;
            frames = 0;
            timeScale = 1f;
        }

        internal static void Advance(float seconds)
        {
            frames++;
            unscaled += seconds;
            delta = seconds * timeScale;
            scaled += delta;
        }
    }
}
