/*
 * Lets other threads hand work to Unity's main thread. ExecuteOnMainThread adds an action to a
 * static queue under a lock, and each Update call dequeues and runs the queued actions on the main
 * thread. Because the queue is static, any handler instance's Update drains work queued through
 * any other.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AudienceNetwork
{
    public class AdHandler : MonoBehaviour
    {
        /// <summary>
        /// Also serves as the lock object, so enqueue and dequeue never run at the same time.
        /// </summary>
        private static readonly Queue<Action> executeOnMainThreadQueue = new Queue<Action>();

        // Public method to run code on the main thread.
        public void ExecuteOnMainThread(Action action)
        {
            lock (executeOnMainThreadQueue)
            {
                executeOnMainThreadQueue.Enqueue(action);
            }
        }

        private void Update()
        {
            // Keeps looping until the queue is empty, so actions queued while earlier ones run are
            // handled in the same frame.
            while (executeOnMainThreadQueue.Count > 0)
            {
                Action action = null;
                lock (executeOnMainThreadQueue)
                {
                    try
                    {
                        action = executeOnMainThreadQueue.Dequeue();
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
                if (action != null)
                {
                    // Runs outside the lock, so an action can queue more work without blocking on
                    // the lock.
                    action();
                }
            }
        }

        public void RemoveFromParent()
        {
            // Removes only this component; the GameObject it sits on stays.
            Destroy(this);
        }
    }
}
