// Stand-in for Unity's Camera and Screen: an orthographic camera that converts screen points to
// world points with the orthographic formulas; nothing is rendered. The host sets the screen size.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float? aspect_set;

        public float orthographicSize { get; set; } = 5f;

        public float aspect
        {
            get { return aspect_set ?? (float)Screen.width / Screen.height; }
            set { aspect_set = value; }
        }

        /// <summary>
        /// The first enabled camera tagged MainCamera on an active object.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in StandIn.Engine.objects)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.isActiveAndEnabled && go.CompareTag("MainCamera")) return camera;
                }
                return null;
            }
        }

        /// <summary>
        /// Screen pixels (x, y) and a distance z in front of the camera to a world point.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 offset = new Vector3(
                (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                (position.y / Screen.height * 2 - 1) * orthographicSize,
                position.z);
            return transform.position + transform.rotation * offset;
        }
    }

    public class Screen
    {
        internal static int screen_width = 1920, screen_height = 1080;

        public static int width
        {
            get { return screen_width; }
        }

        public static int height
        {
            get { return screen_height; }
        }
    }
}
