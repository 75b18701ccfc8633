// Stand-in for Unity's ScriptableObject: a data object that is no component; CreateInstance makes
// one with its fields' initial values.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T instance = (T)Activator.CreateInstance(typeof(T), true);
            instance.name = "";
            return instance;
        }
    }
}
