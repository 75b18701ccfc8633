// The host's side of the stand-in engine: what a phone's player loop and the scene files' art
// would do. The player and the tests boot the engine, register a builder for each scene, load the
// first scene, run frames, set the input and deliver the events the engine would detect.
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace StandIn
{
    public static class Host
    {
        /// <summary>
        /// Seconds of one frame.
        /// </summary>
        public static float FrameTime = 1f / 60f;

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
        }

        public static void RegisterScene(string name, Action build)
        {
            Engine.scenes[name] = build;
        }

        /// <summary>
        /// Loads a scene at once, as the engine loads the game's first scene.
        /// </summary>
        public static void LoadScene(string name)
        {
            Engine.Load(name);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) Engine.Frame(FrameTime);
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

        /// <summary>
        /// Delivers an animation event of the clip that the target's Animator plays: the function is
        /// called on every script of the target that has it. Nothing happens while the Animator is
        /// off or inactive; false then.
        /// </summary>
        public static bool SendAnimationEvent(GameObject target, string function)
        {
            Animator animator = target.GetComponent<Animator>();
            if (animator == null || !animator.isActiveAndEnabled) return false;
            bool received = false;
            foreach (Component c in target.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && Engine.Has(mb, function))
                {
                    Engine.Call(mb, function);
                    received = true;
                }
            }
            if (!received) Debug.LogError("AnimationEvent '" + function + "' on animator " + target.name + " has no receiver!");
            return true;
        }
    }
}
