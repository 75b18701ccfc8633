using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Marks a static method that wakes its class when the player starts, before the first scene
    /// loads. Each marked method runs once a start; Done records that its class is awake.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class AwakeStatic : Attribute
    {
        static readonly HashSet<Type> awake = new HashSet<Type>();

        /// <summary>
        /// Wait for the first scene to load before waking.
        /// </summary>
        public readonly bool after_scene_load;

        public AwakeStatic(bool after_scene_load)
        {
            this.after_scene_load = after_scene_load;
        }

        public static void Done(Type type)
        {
            awake.Add(type);
        }

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void WakeBeforeSceneLoad()
        {
            awake.Clear();
            Wake(false);
        }

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
        static void WakeAfterSceneLoad()
        {
            Wake(true);
        }

        /// <summary>
        /// Runs the marked methods of this phase whose classes are not awake yet.
        /// </summary>
        static void Wake(bool after_scene_load)
        {
            foreach (Type type in typeof(AwakeStatic).Assembly.GetTypes())
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    AwakeStatic mark = method.GetCustomAttribute<AwakeStatic>();
                    if (mark == null || mark.after_scene_load != after_scene_load || awake.Contains(type)) continue;
                    try
                    {
                        method.Invoke(null, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException);
                    }
                }
            }
        }
    }
}
