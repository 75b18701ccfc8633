// The host's side of the stand-in engine: what a phone's player loop and the scene files' art
// would do. The player and the tests boot the engine, register a builder for each scene, load the
// first scene, run frames, set the input and deliver the events the engine would detect.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace StandIn
{
    public static class Host
    {
        /// <summary>
        /// Seconds of one frame.
        /// </summary>
        public static float FrameTime = 1f / 60f;

        static bool started;

        /// <summary>
        /// With tracing on, each trace line is also printed as it comes.
        /// </summary>
        public static bool Tracing
        {
            get { return Engine.tracing; }
            set { Engine.tracing = value; }
        }

        /// <summary>
        /// The trace since boot: one line per scene load, per sound started and per Debug.Log*.
        /// </summary>
        public static IReadOnlyList<string> Trace
        {
            get { return Engine.trace; }
        }

        /// <summary>
        /// Starts the engine anew: no objects, time zero, Random seeded, PlayerPrefs read from the
        /// folder (none: kept in memory only), no scene builders.
        /// </summary>
        public static void Boot(string prefsFolder = null, int seed = 1)
        {
            Engine.Boot();
            Random.generator = new System.Random(seed);
            PlayerPrefs.Load(prefsFolder);
            Resources.loaded.Clear();
            Input.Reset();
            Application.quit = false;
            started = false;
        }

        /// <summary>
        /// The application called Application.Quit.
        /// </summary>
        public static bool Quit
        {
            get { return Application.quit; }
        }

        /// <summary>
        /// The application ends, as the phone closes it: the live scripts get OnApplicationQuit,
        /// unless Application.Quit sent it already.
        /// </summary>
        public static void End()
        {
            Application.Close();
        }

        public static void RegisterScene(string name, Action build)
        {
            Engine.scenes[name] = build;
        }

        /// <summary>
        /// Registers the builder of a prefab that the game loads from Resources by that path.
        /// </summary>
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            Engine.prefabs[path] = build;
        }

        /// <summary>
        /// Loads a scene at once, as the engine loads the game's first scene. The first load after
        /// a boot is the player's start: the [RuntimeInitializeOnLoadMethod] methods run around it.
        /// </summary>
        public static void LoadScene(string name)
        {
            bool start = !started;
            started = true;
            if (start) RuntimeInitialize.Run(RuntimeInitializeLoadType.BeforeSceneLoad);
            Engine.Load(name);
            if (start) RuntimeInitialize.Run(RuntimeInitializeLoadType.AfterSceneLoad);
        }

        /// <summary>
        /// Runs frames; none once the application has quit, as its run ends there.
        /// </summary>
        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !Application.quit; i++) Engine.Frame(FrameTime);
        }

        public static void RunSeconds(float seconds)
        {
            RunFrames((int)Math.Ceiling(seconds / FrameTime - 1e-3));
        }

        public static void SetMouse(Vector3 position, bool pressed)
        {
            Input.mouse_position = position;
            Input.buttons[0] = pressed;
        }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed) Input.keys.Add(key);
            else Input.keys.Remove(key);
        }

        // ---- the user's hands

        /// <summary>
        /// An object by name or path: an active one first, else any.
        /// </summary>
        public static GameObject Find(string name)
        {
            GameObject found = GameObject.Find(name);
            if (found != null) return found;
            foreach (GameObject go in Engine.objects)
            {
                if (go.name == name) return go;
            }
            return null;
        }

        /// <summary>
        /// A place given as "x,y" in world units, or as an object whose middle is taken: its rect's
        /// middle for a UI object, its collider's for one with a collider, else its position.
        /// </summary>
        public static Vector3 Where(string where)
        {
            string[] xy = where.Split(',');
            if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
            {
                return new Vector3(x, y, 0);
            }
            GameObject go = Find(where);
            if (go == null) throw new ArgumentException("no object " + where);
            Transform t = go.transform;
            if (t is RectTransform rect) return t.TransformPoint(new Vector3(rect.rect.x + rect.rect.width / 2, rect.rect.y + rect.rect.height / 2, 0));
            Collider2D collider = go.GetComponent<Collider2D>();
            if (collider != null) return t.TransformPoint(collider.offset);
            return t.position;
        }

        /// <summary>
        /// The screen point of a place: a UI object's from its root canvas, which spans the screen
        /// whatever the camera does; anything else's through the main camera.
        /// </summary>
        static Vector3 ToScreen(string where)
        {
            Vector3 world = Where(where);
            Transform root = Find(where)?.transform;
            while (root is RectTransform && root.parent != null) root = root.parent;
            if (root is RectTransform canvas && root.GetComponent<Canvas>() != null) return Pointer.ScreenOf(canvas, world);
            Camera camera = Camera.main;
            return camera == null ? world : camera.WorldToScreenPoint(world);
        }

        /// <summary>
        /// How long a finger or a key stays down in a tap or a key press, and how long the game
        /// runs on after it, before a person's next touch could come.
        /// </summary>
        public static float PressTime = 0.1f, AfterTime = 0.25f;

        /// <summary>
        /// Touches the place and lifts the finger.
        /// </summary>
        public static void Tap(string where)
        {
            Hold(where);
            RunSeconds(PressTime);
            Release();
            RunSeconds(AfterTime);
        }

        /// <summary>
        /// Presses on the first place, moves over ten frames to the second and lifts there.
        /// </summary>
        public static void Drag(string from, string to)
        {
            Vector3 start = ToScreen(from);
            Vector3 end = ToScreen(to);
            Hold(from);
            for (int i = 1; i <= 10; i++)
            {
                SetMouse(start + (end - start) * (i / 10f), true);
                RunFrames(1);
            }
            Release();
        }

        public static void Hold(string where)
        {
            SetMouse(ToScreen(where), true);
            RunFrames(1);
        }

        public static void Release()
        {
            SetMouse(Input.mouse_position, false);
            RunFrames(1);
        }

        /// <summary>
        /// Presses a key for a frame and lifts it; Escape is the phone's back key.
        /// </summary>
        public static void Key(KeyCode key)
        {
            SetKey(key, true);
            RunSeconds(PressTime);
            SetKey(key, false);
            RunSeconds(AfterTime);
        }

        /// <summary>
        /// The phone's home key puts the game in the background and the user brings it back: the
        /// live scripts get OnApplicationPause(true), no frame runs while it is away, then
        /// OnApplicationPause(false).
        /// </summary>
        public static void Away()
        {
            foreach (bool paused in new[] { true, false })
            {
                foreach (GameObject go in Engine.objects.ToArray()) Engine.Message(go, "OnApplicationPause", paused);
            }
        }

        /// <summary>
        /// A contact between two objects' colliders, as the physics engine would report it: a
        /// trigger when either collider is one (OnTriggerEnter2D, Stay each fixed step, Exit), a
        /// collision otherwise, lasting the seconds given. Only objects in play touch: active ones
        /// whose colliders are enabled.
        /// </summary>
        public static void Hit(string first, string second, float seconds = 0)
        {
            GameObject a = InPlay(first), b = InPlay(second);
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            if ((ca == null || cb == null) && a.GetComponent<Collider>() != null && b.GetComponent<Collider>() != null)
            {
                Hit3D(a.GetComponent<Collider>(), b.GetComponent<Collider>(), seconds);
                return;
            }
            if (ca == null || cb == null) throw new ArgumentException("no collider on " + (ca == null ? first : second));
            bool trigger = ca.isTrigger || cb.isTrigger;
            Contact(ca, cb, trigger, "Enter");
            int steps = (int)(seconds / Time.fixedDeltaTime);
            for (int i = 0; i < steps; i++)
            {
                Engine.Frame(Time.fixedDeltaTime);
                Contact(ca, cb, trigger, "Stay");
            }
            Contact(ca, cb, trigger, "Exit");
            RunFrames(1);
        }

        /// <summary>
        /// An active object of that name or path with an enabled collider.
        /// </summary>
        static GameObject InPlay(string name)
        {
            GameObject found = Find(name) ?? throw new ArgumentException("no object " + name);
            foreach (GameObject go in Engine.objects)
            {
                if ((go == found || go.name == name) && go.activeInHierarchy && go.components.Exists(c => c is Collider2D flat ? flat.enabled : c is Collider solid && solid.enabled)) return go;
            }
            throw new ArgumentException(found.activeInHierarchy ? "no enabled collider on " + name : name + " is not active");
        }

        /// <summary>
        /// A contact of two 3D colliders; the game's 3D contacts are all triggers.
        /// </summary>
        static void Hit3D(Collider a, Collider b, float seconds)
        {
            Contact3D(a, b, "Enter");
            int steps = (int)(seconds / Time.fixedDeltaTime);
            for (int i = 0; i < steps; i++)
            {
                Engine.Frame(Time.fixedDeltaTime);
                Contact3D(a, b, "Stay");
            }
            Contact3D(a, b, "Exit");
            RunFrames(1);
        }

        static void Contact3D(Collider a, Collider b, string phase)
        {
            Engine.Message(a.gameObject, "OnTrigger" + phase, b);
            Engine.Message(b.gameObject, "OnTrigger" + phase, a);
        }

        static void Contact(Collider2D a, Collider2D b, bool trigger, string phase)
        {
            if (trigger)
            {
                Engine.Message(a.gameObject, "OnTrigger" + phase + "2D", b);
                Engine.Message(b.gameObject, "OnTrigger" + phase + "2D", a);
            }
            else
            {
                Engine.Message(a.gameObject, "OnCollision" + phase + "2D", new Collision2D { other = b });
                Engine.Message(b.gameObject, "OnCollision" + phase + "2D", new Collision2D { other = a });
            }
        }

        /// <summary>
        /// What the screen shows: the time, the time scale and the scene, then the object (none:
        /// the active roots) and its active children, each with what it shows.
        /// </summary>
        public static string Show(string where = null)
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0,7:0.00} show scene {1}, time scale {2}", Time.unscaledTime, Engine.scene, Time.timeScale));
            if (where != null)
            {
                GameObject go = Find(where);
                if (go == null) return text.Append("no object " + where + "\n").ToString();
                Show(go, 1, text);
            }
            else
            {
                foreach (GameObject go in Engine.objects)
                {
                    if (go.transform.parent == null && go.activeSelf) Show(go, 1, text);
                }
            }
            return text.ToString();
        }

        static void Show(GameObject go, int depth, StringBuilder text)
        {
            text.Append(' ', depth * 2).Append(go.name);
            if (!go.activeInHierarchy) text.Append(" (inactive)");
            foreach (Component c in go.components)
            {
                if (c is Text label && label.enabled) text.Append(" text \"").Append(label.text).Append('"');
                if (c is Image image && image.enabled)
                {
                    if (image.sprite != null) text.Append(" sprite ").Append(image.sprite.name);
                    if (image.fillAmount < 1) text.Append(" fill ").Append(image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
                }
                if (c is SpriteRenderer sprite && sprite.enabled && sprite.sprite != null) text.Append(" sprite ").Append(sprite.sprite.name);
                if (c is AudioSource source && (source.isPlaying || source.paused)) text.Append(" sound ").Append(source.clip.name).Append(source.paused ? " (paused)" : "");
                if (c is Slider slider) text.Append(" value ").Append(slider.value.ToString("0.00", CultureInfo.InvariantCulture));
                if (c is UnityEngine.UI.Extensions.UILineRenderer line && line.enabled) text.Append(" line").Append(string.Concat(Array.ConvertAll(line.Points, q => string.Format(CultureInfo.InvariantCulture, " ({0:0.0}, {1:0.0})", q.x, q.y))));
                if (c is Renderer renderer && renderer.sharedMaterial != null) text.Append(" material ").Append(renderer.sharedMaterial.ToString());
                if (c is Camera camera && camera.image?.material != null) text.Append(" image ").Append(camera.image.ToString());
            }
            Vector3 p = go.transform.position, scale = go.transform.localScale;
            text.Append(string.Format(CultureInfo.InvariantCulture, " at ({0:0.0}, {1:0.0})", p.x, p.y));
            if (scale != Vector3.one) text.Append(string.Format(CultureInfo.InvariantCulture, " scale ({0:0.00}, {1:0.00})", scale.x, scale.y));
            text.Append('\n');
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf) Show(child.gameObject, depth + 1, text);
            }
        }

        /// <summary>
        /// Delivers an animation event of the clip that the target's Animator plays: the function is
        /// called on every script of the target that has it. Nothing happens while the Animator is
        /// off or inactive; false then.
        /// </summary>
        public static bool SendAnimationEvent(GameObject target, string function)
        {
            Animator animator = target.GetComponent<Animator>();
            if (animator == null || !animator.isActiveAndEnabled) return false;
            Engine.AnimationEvent(target, function);
            return true;
        }

        /// <summary>
        /// Gives an Animator a clip, as the scene's animation asset would: the name of its state or
        /// trigger, its length in seconds, whether it loops, and its events (time, function).
        /// </summary>
        public static void AddClip(Animator animator, string name, float length, bool loop, params (float time, string function)[] events)
        {
            animator.clips.Add(new Animator.Clip { name = name, length = length, loop = loop, events = events });
        }
    }
}
