// Stand-in for Unity's UnityEvent: the calls that a scene file wires and a list of listeners, which
// Invoke calls in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        [Serializable]
        class PersistentCall
        {
            public Object target;
            public string method;
        }

        // Not readonly: Instantiate copies it, pointing a call at the clone's copy of its target.
        List<PersistentCall> persistent_calls = new List<PersistentCall>();

        /// <summary>
        /// Wires a call as a scene file holds it: a method without arguments of an object of the
        /// scene or prefab.
        /// </summary>
        public void AddPersistentListener(UnityAction call)
        {
            persistent_calls.Add(new PersistentCall { target = (Object)call.Target, method = call.Method.Name });
        }

        protected void InvokePersistent()
        {
            foreach (PersistentCall call in persistent_calls.ToArray())
            {
                call.target.GetType().GetMethod(call.method, Type.EmptyTypes).Invoke(call.target, null);
            }
        }

        public abstract void RemoveAllListeners();
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public override void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    /// <summary>
    /// An event with an argument, which its wired calls do without.
    /// </summary>
    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0)
        {
            InvokePersistent();
        }

        public override void RemoveAllListeners()
        {
        }
    }
}
