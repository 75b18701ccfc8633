using System;
using System.Collections;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Runs an action once after a delay in seconds, from any code, on a hidden object kept across
    /// scenes. An owner that is an engine object and has been destroyed by then drops the action.
    /// </summary>
    public static class DelayedCallHandler
    {
        class Runner : MonoBehaviour
        {
        }

        static Runner runner;

        public static Coroutine Invoke(object owner, Action action, float delay)
        {
            if (runner == null)
            {
                GameObject holder = new GameObject("DelayedCallHandler");
                UnityEngine.Object.DontDestroyOnLoad(holder);
                runner = holder.AddComponent<Runner>();
            }
            return runner.StartCoroutine(Call(owner, action, delay));
        }

        static IEnumerator Call(object owner, Action action, float delay)
        {
            yield return new WaitForSeconds(delay);
            if (owner is UnityEngine.Object engine_object && engine_object == null) yield break;
            action();
        }
    }
}
