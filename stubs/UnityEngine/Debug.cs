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

        public static void LogException(Exception exception)
        {
            Engine.Trace("exception", exception.ToString());
        }
    }
}
