using System;
using System.Collections;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Runs an action after a delay in seconds, once or repeatedly, from any code, on the hidden
    /// objects of CoroutineHandler. An owner that is an engine object and has been destroyed by
    /// then drops the action. With unscaled the delay is real time, so the call comes while the
    /// game is paused too; a call that is not persistent is dropped at the next scene load.
    /// </summary>
    public static class DelayedCallHandler
    {
        public static Coroutine Invoke(object owner, Action action, float delay, bool unscaled = false, bool persistent = true)
        {
            return CoroutineHandler.Start(Call(owner, action, delay, unscaled, false), !persistent);
        }

        /// <summary>
        /// Runs the action every interval until CoroutineHandler.Stop is given the result.
        /// </summary>
        public static Coroutine InvokeRepeating(object owner, Action action, float interval, bool unscaled = false, bool persistent = true)
        {
            return CoroutineHandler.Start(Call(owner, action, interval, unscaled, true), !persistent);
        }

        static IEnumerator Call(object owner, Action action, float delay, bool unscaled, bool repeat)
        {
            do
            {
                if (unscaled)
                {
                    float due = Time.unscaledTime + delay;
                    while (Time.unscaledTime < due) yield return null;
                }
                else
                {
                    yield return new WaitForSeconds(delay);
                }
                if (owner is UnityEngine.Object engine_object && engine_object == null) yield break;
                action();
            }
            while (repeat);
        }
    }
}
