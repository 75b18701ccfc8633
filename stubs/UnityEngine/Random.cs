// Stand-in for Unity's Random: one generator that the host seeds (StandIn.Host.Boot).
namespace UnityEngine
{
    public class Random
    {
        internal static System.Random generator = new System.Random(1);

        public static float value
        {
            get { return (float)generator.NextDouble(); }
        }

        /// <summary>
        /// A whole number from min up to max, max left out; min when max is not above it.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max > min ? generator.Next(min, max) : min;
        }

        /// <summary>
        /// A number from min to max, both included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
