using System.Collections;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Runs coroutines for code that is no MonoBehaviour, on hidden objects: one kept across
    /// scenes, and one that the next scene load destroys with its routines.
    /// </summary>
    public static class CoroutineHandler
    {
        class Runner : MonoBehaviour
        {
        }

        static Runner kept, scene;

        static Runner Get(ref Runner runner, bool keep)
        {
            if (runner == null)
            {
                GameObject holder = new GameObject("CoroutineHandler");
                if (keep) Object.DontDestroyOnLoad(holder);
                runner = holder.AddComponent<Runner>();
            }
            return runner;
        }

        /// <summary>
        /// Starts the routine; with stop_on_scene_load it ends when the next scene loads.
        /// </summary>
        public static Coroutine Start(IEnumerator routine, bool stop_on_scene_load)
        {
            return stop_on_scene_load ? Get(ref scene, false).StartCoroutine(routine) : Get(ref kept, true).StartCoroutine(routine);
        }

        /// <summary>
        /// Stops a routine started here; null is ignored.
        /// </summary>
        public static void Stop(Coroutine routine)
        {
            if (routine == null) return;
            if (kept != null) kept.StopCoroutine(routine);
            if (scene != null) scene.StopCoroutine(routine);
        }
    }
}
