/*
 * Watches the device's physical orientation and raises a static event whenever it switches between
 * portrait and landscape. A load-time hook starts a per-frame coroutine, but only when the screen
 * may autorotate to both a portrait and a landscape orientation and no monitor is running yet.
 * Each frame the reading is collapsed to portrait, landscape or unknown and compared with the last
 * saved value, and unknown readings are ignored. Subscribers attach through AddListener or the
 * event itself and are invoked from inside the coroutine.
 */
using UnityEngine;
using System;
using System.Collections;

namespace OBTAVEL.ADS.Core.Mediation.Common
{
    public class DeviceOrientationMonitor
    {
        enum Orientation { Portrait, Landscape, Unknown }
        static Orientation saved_orientation;

        static Coroutine orientation_monitor;
        /// <summary>
        /// Caches the autorotation check: 0 means not yet computed, 1 means both a portrait and a
        /// landscape direction are allowed, -1 means not.
        /// </summary>
        static int is_autorotate_screen;
        const string tag = "DeviceOrientationMonitor :: ";

        public static event Action OnOrientationChanged;

        static bool CanChangeOrientation()
        {
            // The Screen autorotation flags are read only on the first call, so later changes to
            // them are not seen.
            if (is_autorotate_screen == 0)
                is_autorotate_screen = (Screen.autorotateToLandscapeLeft || Screen.autorotateToLandscapeRight) &&
                    (Screen.autorotateToPortrait || Screen.autorotateToPortraitUpsideDown) ? 1 : -1;
            return is_autorotate_screen > 0;
        }

        static Orientation GetCurrentOrientation()
        {
            DeviceOrientation current_orientation = Input.deviceOrientation;
            var ret = Orientation.Unknown;
            // Face-up, face-down and unknown readings fall through and leave the result Unknown.
            switch (current_orientation)
            {
                case DeviceOrientation.Portrait:
                case DeviceOrientation.PortraitUpsideDown:
                    ret = Orientation.Portrait;
                    break;
                case DeviceOrientation.LandscapeLeft:
                case DeviceOrientation.LandscapeRight:
                    ret = Orientation.Landscape;
                    break;

            }
            return ret;
        }

        static bool DidOrientationChange()
        {
            bool orientation_changed = false;
            var curr_orientation = GetCurrentOrientation();
            // Example: Portrait, then FaceUp, then Portrait reports no change, because the flat
            // reading is skipped and the saved value stays Portrait; a later LandscapeLeft reports
            // exactly one change.
            if(curr_orientation != Orientation.Unknown && curr_orientation != saved_orientation)
            {
                saved_orientation = curr_orientation;
                orientation_changed = true;
            }
            return orientation_changed;
        }

        static IEnumerator OrientationMonitor()
        {
            while (true)
            {
                if (DidOrientationChange())
                {
                    Debug.Log(tag + "orientation changed");
                    if (OnOrientationChanged != null)
                        OnOrientationChanged();
                }

                yield return new WaitForEndOfFrame();
            }
        }

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void StartMonitor()
        {
            if (CanChangeOrientation() && orientation_monitor == null)
            {
                Debug.Log(tag + "starting");
                // Seeding the saved value keeps the first polled frame from reporting a change.
                saved_orientation = GetCurrentOrientation();
                orientation_monitor = CoroutineHandler.Start(OrientationMonitor(), false);
            }
            else
            {
                Debug.Log(tag + "autorotation is not enabled, monitor will not start");
            }
        }

        public static void AddListener(System.Action callback)
        {
            OnOrientationChanged += callback;
        }

        public static void RemoveListener(System.Action callback)
        {
            OnOrientationChanged -= callback;
        }
    }
}
