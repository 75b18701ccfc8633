// Stand-in for Unity's Component, Behaviour and MonoBehaviour. The engine (StandIn.Engine) calls a
// MonoBehaviour's Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable and OnDestroy
// in Unity's order, runs its coroutines and its Invoke calls.
using System.Collections;
using StandIn;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject game_object;

        public GameObject gameObject
        {
            get { return game_object; }
        }

        public Transform transform
        {
            get { return game_object.transform; }
        }

        public override string name
        {
            get { return game_object.name; }
            set { game_object.name = value; }
        }

        /// <summary>
        /// Read-only in this stub; Unity's Component.tag can also be set, which sets the
        /// GameObject's tag.
        /// </summary>
        public string tag
        {
            get { return game_object.tag; }
        }

        public bool CompareTag(string tag)
        {
            return game_object.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return game_object.GetComponent<T>();
        }

        /// <summary>
        /// No includeInactive overload here, unlike Unity's GetComponentInChildren.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            return game_object.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return game_object.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return game_object.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool enabled_flag = true;

        public bool enabled
        {
            get { return enabled_flag; }
            set
            {
                if (enabled_flag == value) return;
                enabled_flag = value;
                if (this is MonoBehaviour mb) Engine.EnabledChanged(mb);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabled_flag && game_object.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, on_enabled, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName), methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.StopCoroutines(this, c => c == routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutines(this, c => c.root == routine);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, c => c.method == methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, c => true);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time, -1);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Invoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Engine.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvoke(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
