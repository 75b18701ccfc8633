using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// A scene's one component of type T, reached through Instance: the one found in the scene,
    /// looked up again once the scene that held it is gone.
    /// </summary>
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<T>();
                return instance;
            }
        }
    }
}
