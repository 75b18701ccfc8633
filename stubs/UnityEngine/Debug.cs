// Stand-in for Unity's Debug: each message becomes one line of the engine trace.
using System;
using StandIn;

namespace UnityEngine
{
    public class Debug
    {
        public static void Log(object message)
        {
            Engine.Trace("log", message?.ToString());
        }

        public static void LogWarning(object message)
        {
            Engine.Trace("warning", message?.ToString());
        }

        public static void LogError(object message)
        {
            Engine.Trace("error", message?.ToString());
        }

        /// <summary>
        /// A line in the editor's scene view; nothing is drawn here.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f)
        {
        }

        public static void LogException(Exception exception)
        {
            Engine.Trace("exception", exception.ToString());
        }
    }
}
