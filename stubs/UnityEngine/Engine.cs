// The stand-in engine's player loop, as Unity orders it: the live objects, the messages to the
// MonoBehaviours, coroutines, Invoke calls, the destroy queue, scene loads and the trace.
// StandIn.Host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        internal static readonly List<string> trace = new List<string>();
        internal static bool tracing;
        internal static string scene = "";

        /// <summary>
        /// Runs once a frame after Update, the Invoke calls and the coroutines (DOTween's tick).
        /// </summary>
        internal static event Action Updated;

        /// <summary>
        /// Raised when the host boots the engine anew, so that stand-ins drop what they hold.
        /// </summary>
        internal static event Action Booted;

        /// <summary>
        /// Raised once a frame right after the Pointer has read the input, before FixedUpdate and
        /// Update (EasyTouch's and Lean Touch's gestures).
        /// </summary>
        internal static event Action InputRead;

        static readonly List<Object> destroy_queue = new List<Object>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly List<GameObject> built = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int building, asset_building;

        class InvokeCall
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
        }

        /// <summary>
        /// Ends the run before, as quitting would: every object is destroyed with its scripts'
        /// OnDisable and OnDestroy, so that no static event keeps one.
        /// </summary>
        internal static void Boot()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            }
            objects.Clear();
            destroy_queue.Clear();
            routines.Clear();
            invokes.Clear();
            loads.Clear();
            built.Clear();
            scenes.Clear();
            prefabs.Clear();
            trace.Clear();
            scene = "";
            building = 0;
            Time.Reset();
            Pointer.Reset();
            Booted?.Invoke();
        }

        internal static void Trace(string kind, string text)
        {
            string line = string.Format(CultureInfo.InvariantCulture, "{0,7:0.00} {1} {2}", Time.unscaledTime, kind, text);
            trace.Add(line);
            if (tracing) Console.WriteLine(line);
        }

        internal static void Register(GameObject go)
        {
            if (asset_building > 0) return;
            go.scene_name = scene;
            objects.Add(go);
            if (building > 0) built.Add(go);
        }

        static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> all = new List<GameObject> { go };
            for (int i = 0; i < all.Count; i++)
            {
                foreach (Transform child in all[i].transform) all.Add(child.gameObject);
            }
            return all;
        }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed) yield return mb;
            }
        }

        // ---- messages

        /// <summary>
        /// The method of that name with no parameters, private ones and those of base classes too.
        /// </summary>
        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name == name && m.GetParameters().Length == 0)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>
        /// Sends a message to the enabled scripts of an active object, with an argument when the
        /// script's method takes one (a method without a parameter is called without it).
        /// </summary>
        internal static void Message(GameObject target, string name, object argument = null)
        {
            if (target.destroyed || !target.activeInHierarchy) return;
            foreach (MonoBehaviour mb in Behaviours(target))
            {
                // Disabled scripts are skipped here, unlike Unity, which passes SendMessage calls
                // and collision events to disabled MonoBehaviours as well.
                if (!mb.isActiveAndEnabled) continue;
                MethodInfo m = argument == null ? null : FindWith(mb.GetType(), name, argument.GetType());
                if (m == null)
                {
                    Call(mb, name);
                    continue;
                }
                try
                {
                    m.Invoke(mb, new[] { argument });
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
            }
        }

        static MethodInfo FindWith(Type type, string name, Type argument)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    ParameterInfo[] p = m.GetParameters();
                    if (m.Name == name && p.Length == 1 && p[0].ParameterType.IsAssignableFrom(argument)) return m;
                }
            }
            return null;
        }

        /// <summary>
        /// Calls an animation event's function on every script of the object that has it.
        /// </summary>
        internal static void AnimationEvent(GameObject target, string function)
        {
            bool received = false;
            foreach (MonoBehaviour mb in Behaviours(target))
            {
                if (Find(mb.GetType(), function) == null) continue;
                Call(mb, function);
                received = true;
            }
            if (!received) Debug.LogError("AnimationEvent '" + function + "' on animator " + target.name + " has no receiver!");
        }

        /// <summary>
        /// Calls the named method with no arguments, as Unity sends a message; an exception is logged
        /// and the loop goes on, as in Unity.
        /// </summary>
        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (!mb.on_enabled && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.on_enabled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (!mb.on_enabled) return;
            mb.on_enabled = false;
            Call(mb, "OnDisable");
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb && building == 0 && c.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (building > 0 || !mb.awoken) return;
            if (mb.enabled) Wake(mb);
            else Sleep(mb);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (building > 0 || was == go.activeInHierarchy) return;
            foreach (GameObject g in Subtree(go))
            {
                foreach (MonoBehaviour mb in Behaviours(g))
                {
                    if (g.activeInHierarchy) Wake(mb);
                    else
                    {
                        Sleep(mb);
                        StopCoroutines(mb, c => true);
                    }
                }
            }
        }

        internal static void Broadcast(string message)
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (MonoBehaviour mb in Behaviours(go))
                {
                    if (mb.started && mb.on_enabled) Call(mb, message);
                }
            }
        }

        static void RunStarts()
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (MonoBehaviour mb in Behaviours(go))
                {
                    if (mb.started || !mb.on_enabled) continue;
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, null);
                }
            }
        }

        // ---- the frame

        internal static void Frame(float seconds)
        {
            Time.Advance(seconds);
            RunStarts();
            Pointer.Update();
            InputRead?.Invoke();
            Time.in_fixed_step = true;
            while (Time.fixed_time + Time.fixed_delta <= Time.scaled)
            {
                Time.fixed_time += Time.fixed_delta;
                Broadcast("FixedUpdate");
                Physics2D.Simulate(Time.fixed_delta);
            }
            Time.in_fixed_step = false;
            Broadcast("Update");
            RunInvokes();
            RunCoroutines(false);
            Animate();
            Updated?.Invoke();
            Broadcast("LateUpdate");
            Cull();
            RenderImage();
            RunCoroutines(true);
            // Queued Destroy calls are carried out only here, after rendering and the
            // WaitForEndOfFrame coroutines; Unity carries them out before rendering, so here the
            // culling and OnRenderImage still see an object destroyed earlier in the frame.
            Object[] doomed = destroy_queue.ToArray();
            destroy_queue.Clear();
            foreach (Object obj in doomed) DestroyNow(obj);
            RunLoads();
            Input.EndFrame();
        }

        static void Animate()
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Animator animator && !animator.destroyed) animator.Tick(Time.deltaTime);
                }
            }
        }

        /// <summary>
        /// As the main camera culls: a renderer that was in its view and is out of it now gets
        /// OnBecameInvisible; one not seen yet gets nothing. Each is judged by its object's
        /// collider, else by its position.
        /// </summary>
        static void Cull()
        {
            // Only the main camera counts and only OnBecameInvisible is sent; Unity judges
            // visibility by every camera and also sends OnBecameVisible when a renderer comes into
            // view.
            Camera camera = Camera.main;
            if (camera == null) return;
            foreach (GameObject go in objects.ToArray())
            {
                Renderer renderer = go.GetComponent<Renderer>();
                if (renderer == null) continue;
                bool seen = go.activeInHierarchy && renderer.enabled && camera.Sees(go);
                if (renderer.seen && !seen) Message(go, "OnBecameInvisible");
                renderer.seen = seen;
            }
        }

        /// <summary>
        /// The main camera's frame goes through its scripts' OnRenderImage(source, destination) in
        /// their order, each drawing what the one before drew; the camera keeps the last.
        /// </summary>
        static void RenderImage()
        {
            // Only the main camera runs image effects here; Unity calls OnRenderImage on the
            // scripts of each camera that renders.
            Camera camera = Camera.main;
            if (camera == null) return;
            RenderTexture image = new RenderTexture { name = "frame" };
            Camera.current = camera;
            foreach (MonoBehaviour mb in Behaviours(camera.gameObject))
            {
                MethodInfo m = mb.isActiveAndEnabled ? mb.GetType().GetMethod("OnRenderImage", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
                if (m == null) continue;
                RenderTexture destination = new RenderTexture { name = mb.GetType().Name };
                try
                {
                    m.Invoke(mb, new object[] { image, destination });
                    image = destination;
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
            }
            Camera.current = null;
            camera.image = image;
        }

        // ---- coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine, method);
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (c.stack.Count == 0)
                {
                    c.done = true;
                    return;
                }
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.done = true;
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waiting = top.Current;
                c.frame = Time.frameCount;
                if (c.waiting is WaitForSeconds wait) c.until = Time.scaled + wait.seconds;
                return;
            }
        }

        static bool Ready(Coroutine c, bool end_of_frame)
        {
            if (c.waiting is WaitForEndOfFrame) return end_of_frame;
            if (end_of_frame || Time.frameCount <= c.frame) return false;
            if (c.waiting is WaitForSeconds) return Time.scaled >= c.until;
            if (c.waiting is Coroutine other) return other.done;
            if (c.waiting is AsyncOperation load) return load.isDone;
            return true;
        }

        static void RunCoroutines(bool end_of_frame)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.owner.destroyed) c.done = true;
                if (!c.done && Ready(c, end_of_frame)) Step(c);
            }
            routines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in routines)
            {
                if (c.owner == owner && match(c)) c.done = true;
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new InvokeCall { owner = owner, method = method, due = Time.scaled + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeCall call in invokes.ToArray())
            {
                if (!invokes.Contains(call)) continue;
                if (call.owner.destroyed)
                {
                    invokes.Remove(call);
                    continue;
                }
                if (Time.scaled < call.due) continue;
                if (call.rate > 0) call.due += call.rate;
                else invokes.Remove(call);
                // A name with no parameterless method behind it is skipped silently by Call, while
                // Unity logs an error that the Invoke target couldn't be called.
                Call(call.owner, call.method);
            }
        }

        // ---- destroying

        internal static void Destroy(Object obj)
        {
            if (obj != null && !destroy_queue.Contains(obj)) destroy_queue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                List<GameObject> all = Subtree(go);
                foreach (GameObject g in all)
                {
                    foreach (MonoBehaviour mb in Behaviours(g)) Sleep(mb);
                }
                foreach (GameObject g in all)
                {
                    foreach (MonoBehaviour mb in Behaviours(g))
                    {
                        if (mb.awoken) Call(mb, "OnDestroy");
                    }
                }
                go.transform.Detach();
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is silently ignored here; Unity refuses it too but logs
                // an error.
                if (c is Transform) return;
                if (c is MonoBehaviour mb)
                {
                    Sleep(mb);
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        // ---- scenes

        internal static AsyncOperation RequestLoad(string scene, bool async, bool additive = false)
        {
            AsyncOperation load = new AsyncOperation(scene, async ? Time.frameCount : -1) { additive = additive };
            loads.Add(load);
            return load;
        }

        static void RunLoads()
        {
            foreach (AsyncOperation load in loads.ToArray())
            {
                // An asynchronous load takes at least one whole frame after the one that asked.
                if (load.frame >= Time.frameCount) continue;
                load.progress = 0.9f;
                if (!load.allowSceneActivation) continue;
                loads.Remove(load);
                Load(load.scene, load.additive);
                load.progress = 1f;
                load.isDone = true;
            }
        }

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, then builds the scene with the builder
        /// the host registered for its name (none: an empty scene) and wakes the new objects. An
        /// additive load keeps the objects and the active scene; the new objects are the scene's.
        /// </summary>
        internal static void Load(string scene, bool additive = false)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!additive && !go.destroyed && go.transform.parent == null && !go.persistent) DestroyNow(go);
            }
            Trace("scene", scene);
            string active = Engine.scene;
            Engine.scene = scene;
            scenes.TryGetValue(scene, out Action build);
            building++;
            try
            {
                build?.Invoke();
            }
            finally
            {
                building--;
                if (additive) Engine.scene = active;
            }
            WakeBuilt();
        }

        static void WakeBuilt()
        {
            GameObject[] list = built.ToArray();
            built.Clear();
            foreach (GameObject go in list)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (MonoBehaviour mb in Behaviours(go)) Wake(mb);
            }
        }

        /// <summary>
        /// Makes an asset: objects that are in no scene, only there to be cloned by Instantiate;
        /// the host's prefab builder for the path makes it, or it is an empty object.
        /// </summary>
        internal static GameObject BuildAsset(string path)
        {
            building++;
            asset_building++;
            try
            {
                return prefabs.TryGetValue(path, out Func<GameObject> build) ? build() : new GameObject();
            }
            finally
            {
                building--;
                asset_building--;
            }
        }

        // ---- Instantiate

        /// <summary>
        /// Clones the hierarchy of original with its components' fields (all of an engine component's,
        /// the serialized ones of a script's), re-pointing references into the original hierarchy to
        /// the clone; the clone wakes once it is whole.
        /// </summary>
        internal static Object Clone(Object original, Transform parent, Action<Transform> place = null)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            building++;
            GameObject copy;
            try
            {
                copy = CloneTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (KeyValuePair<object, object> pair in map)
                {
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, c.GetType(), map);
                }
                if (parent != null) copy.transform.SetParent(parent, false);
                place?.Invoke(copy.transform);
            }
            finally
            {
                building--;
            }
            if (building == 0) WakeBuilt();
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            if (!source.activeSelf) go.SetActive(false);
            map[source] = go;
            if (source.transform is RectTransform rect)
            {
                RectTransform copy = (RectTransform)go.AddComponent(rect.GetType());
                copy.anchorMin = rect.anchorMin;
                copy.anchorMax = rect.anchorMax;
                copy.pivot = rect.pivot;
                copy.sizeDelta = rect.sizeDelta;
            }
            map[source.transform] = go.transform;
            go.transform.local_position = source.transform.local_position;
            go.transform.local_rotation = source.transform.local_rotation;
            go.transform.local_scale = source.transform.local_scale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.game_object = go;
                if (c is Behaviour b) ((Behaviour)clone).enabled_flag = b.enabled;
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform)
            {
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            }
            return go;
        }

        static void CopyFields(object source, object target, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    f.SetValue(target, CopyValue(f.GetValue(source), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            // A null field stays null in the clone; Unity's serializer stores no null for a field
            // of a [Serializable] class, so its clone gets a fresh instance.
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            if (value is Object obj) return map.TryGetValue(obj, out object clone) ? clone : value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            Type type = value.GetType();
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // An instance of a type without [Serializable] goes into the clone as the same
            // reference, shared with the original; Unity does not serialize such a field, so its
            // clone keeps what its own field initializer made.
            if (!type.IsDefined(typeof(SerializableAttribute), false)) return value;
            object nested = type.IsValueType ? value : Activator.CreateInstance(type, true);
            CopyFields(value, nested, type, map);
            return nested;
        }
    }
}
