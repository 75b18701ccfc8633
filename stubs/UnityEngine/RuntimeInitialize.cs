// Stand-in for Unity's RuntimeInitializeOnLoadMethod: when the player starts (the host's first
// scene load after a boot) the engine calls the static methods that carry it, in every assembly
// built on this engine: the BeforeSceneLoad ones before that scene is built, the others once it
// has woken.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    public enum RuntimeInitializeLoadType
    {
        AfterSceneLoad = 0,
        BeforeSceneLoad = 1
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute() : this(RuntimeInitializeLoadType.AfterSceneLoad)
        {
        }

        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType)
        {
            this.loadType = loadType;
        }

        public RuntimeInitializeLoadType loadType { get; private set; }
    }
}

namespace StandIn
{
    internal static class RuntimeInitialize
    {
        /// <summary>
        /// Calls the marked methods of that load type in the loaded assemblies that reference this
        /// engine and in the assemblies they reference.
        /// </summary>
        internal static void Run(RuntimeInitializeLoadType when)
        {
            string engine = typeof(RuntimeInitialize).Assembly.GetName().Name;
            HashSet<string> seen = new HashSet<string>();
            Queue<Assembly> queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (queue.Count > 0)
            {
                Assembly assembly = queue.Dequeue();
                if (!seen.Add(assembly.FullName)) continue;
                AssemblyName[] references = assembly.GetReferencedAssemblies();
                if (!Array.Exists(references, r => r.Name == engine)) continue;
                foreach (AssemblyName reference in references)
                {
                    try
                    {
                        queue.Enqueue(Assembly.Load(reference));
                    }
                    catch (Exception)
                    {
                    }
                }
                foreach (Type type in Types(assembly))
                {
                    foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        RuntimeInitializeOnLoadMethodAttribute mark = method.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                        if (mark == null || mark.loadType != when || method.GetParameters().Length != 0) continue;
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

        static Type[] Types(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return Array.FindAll(e.Types, t => t != null);
            }
        }
    }
}
