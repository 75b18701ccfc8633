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
        /// A world point to screen pixels (x, y) and its distance z in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 offset = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(
                (offset.x / (orthographicSize * aspect) + 1) / 2 * Screen.width,
                (offset.y / orthographicSize + 1) / 2 * Screen.height,
                offset.z);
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

        /// <summary>
        /// The ray from a viewport point (0..1 across the view) along the camera's forward axis.
        /// </summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
            return new Ray(origin, transform.rotation * Vector3.forward);
        }

        /// <summary>
        /// Whether the object reaches into the view: the box around its collider, else its position.
        /// </summary>
        internal bool Sees(GameObject go)
        {
            Collider2D collider = go.GetComponent<Collider2D>();
            (Vector3 min, Vector3 max) = collider == null ? (go.transform.position, go.transform.position) : collider.Extent();
            Vector3 a = WorldToScreenPoint(min), b = WorldToScreenPoint(max);
            return Mathf.Max(a.x, b.x) >= 0 && Mathf.Min(a.x, b.x) <= Screen.width && Mathf.Max(a.y, b.y) >= 0 && Mathf.Min(a.y, b.y) <= Screen.height;
        }

        public Matrix4x4 projectionMatrix { get; set; }

        /// <summary>
        /// The camera that renders now: set only while the engine calls OnRenderImage.
        /// </summary>
        public static Camera current { get; internal set; }

        /// <summary>
        /// What the camera's image effects last drew to the screen.
        /// </summary>
        internal RenderTexture image;

        /// <summary>
        /// The ray of an orthographic camera through a screen point: from the near plane, along
        /// the camera's forward axis.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.rotation * new Vector3(0, 0, 1));
        }
    }

    public class Screen
    {
        internal static int screen_width = 1920, screen_height = 1080;

        /// <summary>
        /// Seconds of no touch before the screen sleeps, or a SleepTimeout value.
        /// </summary>
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static int width
        {
            get { return screen_width; }
        }

        public static int height
        {
            get { return screen_height; }
        }

        /// <summary>
        /// The game turns with the phone between the two landscape orientations only.
        /// </summary>
        public static bool autorotateToLandscapeLeft { get; set; } = true;

        public static bool autorotateToLandscapeRight { get; set; } = true;

        public static bool autorotateToPortrait { get; set; }

        public static bool autorotateToPortraitUpsideDown { get; set; }
    }

    public class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    /// <summary>
    /// The application: an Android phone's player; quitting ends the host's run. The phone reports
    /// a connection (the ad SDK stand-ins serve their ads), but no web request is answered.
    /// </summary>
    public class Application
    {
        internal static bool quit;
        internal static string data_folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "standin");

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static string persistentDataPath
        {
            get { return System.IO.Path.Combine(data_folder, "data"); }
        }

        public static string temporaryCachePath
        {
            get { return System.IO.Path.Combine(data_folder, "cache"); }
        }

        public static void Quit()
        {
            StandIn.Engine.Trace("quit", "");
            Close();
        }

        /// <summary>
        /// The application ends: the live objects get OnApplicationQuit, once.
        /// </summary>
        internal static void Close()
        {
            if (quit) return;
            quit = true;
            StandIn.Engine.Broadcast("OnApplicationQuit");
        }

        public static string identifier
        {
            get { return "com.standin.game"; }
        }
    }
}
