/*
 * Turns each analytics event into one line on the Unity console, prefixed "Analytics", with its
 * parameters written as key=value pairs.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// The game's analytics events. There is no analytics service here: each event is logged.
    /// </summary>
    public static class AnalyticsManager
    {
        public static void LogEvent(string category, string action)
        {
            Debug.Log("Analytics " + category + " " + action);
        }

        public static void Log(string event_name, Dictionary<string, object> parameters)
        {
            StringBuilder line = new StringBuilder("Analytics ").Append(event_name);
            // The first pair follows the event name after a space and each later one follows a
            // comma, so {level: 3, score: 10} gives "Analytics win level=3, score=10".
            string separator = " ";
            foreach (KeyValuePair<string, object> pair in parameters)
            {
                line.Append(separator).Append(pair.Key.Trim()).Append('=').Append(pair.Value);
                separator = ", ";
            }
            Debug.Log(line.ToString());
        }

        public static void Log(string event_name, string parameter, string value)
        {
            Debug.Log("Analytics " + event_name + " " + parameter + "=" + value);
        }
    }
}
