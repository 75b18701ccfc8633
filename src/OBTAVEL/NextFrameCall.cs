using System;
using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Runs actions on the main thread in the next frame's Update, in the order they came; they
    /// may be added from any thread. An action added by a queued action runs a frame later.
    /// </summary>
    public static class NextFrameCall
    {
        class Runner : MonoBehaviour
        {
            void Update()
            {
                Run();
            }
        }

        static readonly List<(int frame, Action action)> queue = new List<(int frame, Action action)>();
        static Runner runner;

        public static void Add(Action action)
        {
            lock (queue)
            {
                queue.Add((Time.frameCount, action));
            }
            if (runner == null)
            {
                GameObject holder = new GameObject("NextFrameCall");
                UnityEngine.Object.DontDestroyOnLoad(holder);
                runner = holder.AddComponent<Runner>();
            }
        }

        static void Run()
        {
            List<Action> due = new List<Action>();
            lock (queue)
            {
                int frame = Time.frameCount;
                foreach ((int added, Action action) in queue)
                {
                    if (added != frame) due.Add(action);
                }
                queue.RemoveAll(item => item.frame != frame);
            }
            foreach (Action action in due)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
