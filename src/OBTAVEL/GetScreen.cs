using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// World-space edges of the main camera's view, read at each use so that each scene's camera
    /// counts.
    /// </summary>
    public static class GetScreen
    {
        public static float left
        {
            get { return Camera.main.ScreenToWorldPoint(Vector3.zero).x; }
        }

        public static float right
        {
            get { return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x; }
        }

        public static float bottom
        {
            get { return Camera.main.ScreenToWorldPoint(Vector3.zero).y; }
        }
    }
}
