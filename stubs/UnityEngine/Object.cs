// Stand-in for Unity's UnityEngine.Object, the base of every engine object. As in Unity, a
// destroyed object compares equal to null and converts to false; Destroy takes effect at the end
// of the frame.
using System;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        string object_name;
        internal bool destroyed;

        public virtual string name
        {
            get { return object_name; }
            set { object_name = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool a_null = IsNull(a), b_null = IsNull(b);
            if (a_null || b_null) return a_null && b_null;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        /// <summary>
        /// Destroys at once, not at the end of the frame.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Unity applies this only to a root game object or a component on one, and warns about
            // any other; this stub marks the object whether or not it has a parent.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.persistent = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T found) return found;
                foreach (Component c in go.components)
                {
                    if (c is T t) return t;
                }
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Engine.Clone(original, parent);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Clone(original, null, root =>
            {
                root.position = position;
                root.rotation = rotation;
            });
        }

        /// <summary>
        /// Destroys after the seconds of scaled time given.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            double due = Time.scaled + t;
            Action check = null;
            check = () =>
            {
                if (Time.scaled < due) return;
                Engine.Updated -= check;
                Engine.Destroy(obj);
            };
            Engine.Updated += check;
        }
        static int last_id;
        readonly int instance_id = ++last_id;

        /// <summary>
        /// A number that no other object of the run has.
        /// </summary>
        public int GetInstanceID()
        {
            return instance_id;
        }

        public HideFlags hideFlags { get; set; }

        /// <summary>
        /// The components of that type on active objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            System.Collections.Generic.List<T> found = new System.Collections.Generic.List<T>();
            // Only components are matched here, not the game objects themselves, so asking for
            // GameObject gives an empty array in this stub, unlike Unity, which gives the active
            // game objects.
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is T t) found.Add(t);
                }
            }
            return found.ToArray();
        }
    }
}
