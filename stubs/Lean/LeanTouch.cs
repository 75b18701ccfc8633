// Stand-in for Lean Touch (Carlos Wilkes; its releases with the namespace Lean): LeanTouch's
// finger-down event and LeanFinger's screen-to-world helpers, as src uses them. No LeanTouch
// component is needed in the scene: once a frame, right after the Pointer has read the host's
// input and before FixedUpdate and Update, the one finger (mouse button 0 and the mouse position;
// the engine has no multi-touch) is compared with the frame before.
using System;
using System.Runtime.CompilerServices;
using StandIn;
using UnityEngine;

namespace Lean
{
    public class LeanTouch : MonoBehaviour
    {
        /// <summary>
        /// The finger went down; the finger object stays the same while it is held.
        /// </summary>
        public static event Action<LeanFinger> OnFingerDown;

        /// <summary>
        /// The finger while it is down, else null.
        /// </summary>
        static LeanFinger finger;

        static LeanTouch()
        {
            Engine.InputRead += Read;
            Engine.Booted += () => finger = null;
        }

        /// <summary>
        /// Starts reading the finger when the stand-ins load, so that no press is missed.
        /// </summary>
#pragma warning disable CA2255
        [ModuleInitializer]
#pragma warning restore CA2255
        internal static void Load()
        {
            RuntimeHelpers.RunClassConstructor(typeof(LeanTouch).TypeHandle);
        }

        static void Read()
        {
            bool pressed = Input.buttons[0];
            Vector2 position = Input.mouse_position;
            if (!pressed)
            {
                finger = null;
                return;
            }
            if (finger != null)
            {
                finger.last_screen_position = finger.screen_position;
                finger.screen_position = position;
                return;
            }
            finger = new LeanFinger { screen_position = position, last_screen_position = position };
            Action<LeanFinger> handlers = OnFingerDown;
            if (handlers == null) return;
            try
            {
                handlers(finger);
            }
            catch (Exception e)
            {
                // Logged as Unity logs one thrown in an Update; the handlers after it miss the event.
                Debug.LogException(e);
            }
        }
    }

    /// <summary>
    /// A finger on the screen. With no camera given, the main camera converts; with none at all,
    /// the screen point is taken as the world point, as the stand-in's Pointer does.
    /// </summary>
    public class LeanFinger
    {
        /// <summary>
        /// Screen pixels this frame and the frame before (the same in the frame it went down).
        /// </summary>
        internal Vector2 screen_position, last_screen_position;

        /// <summary>
        /// The world point of the finger's position the frame before, distance units in front of
        /// the camera.
        /// </summary>
        public Vector3 GetLastWorldPosition(float distance, Camera camera = null)
        {
            if (camera == null) camera = Camera.main;
            Vector3 screen = new Vector3(last_screen_position.x, last_screen_position.y, distance);
            return camera == null ? screen : camera.ScreenToWorldPoint(screen);
        }

        /// <summary>
        /// The ray from the camera's plane through the finger along the camera's forward direction,
        /// as an orthographic camera casts it.
        /// </summary>
        public Ray GetRay(Camera camera = null)
        {
            if (camera == null) camera = Camera.main;
            Vector3 screen = new Vector3(screen_position.x, screen_position.y, 0);
            if (camera == null) return new Ray(screen, Vector3.forward);
            return new Ray(camera.ScreenToWorldPoint(screen), camera.transform.rotation * Vector3.forward);
        }
    }
}
