using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// The phone's vibration, for so many milliseconds.
    /// </summary>
    public static class Vibration
    {
        public static void Vibrate(long milliseconds)
        {
            Debug.Log("vibrate " + milliseconds + " ms");
        }
    }
}
