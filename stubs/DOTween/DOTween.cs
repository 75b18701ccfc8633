// Stand-in for DOTween's manager (DOTween, DOVirtual) and its settings and control extensions: the
// members src calls. Tweens advance once a frame after Update, each on scaled or unscaled time; a
// tween whose target was destroyed is killed.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using StandIn;
using UnityEngine;

namespace DG
{
    /// <summary>
    /// Holds the namespace DG, which src imports.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace DG.Tweening.Plugins.Core
{
    /// <summary>
    /// Holds the namespace DG.Tweening.Plugins.Core, which src imports.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace DG.Tweening
{
    public class DOTween
    {
        /// <summary>
        /// The tweens that play by themselves (not those inside a Sequence).
        /// </summary>
        internal static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// The unscaled time of the last tick, for the tweens on unscaled time.
        /// </summary>
        static double clock;

        static DOTween()
        {
            Engine.Updated += Update;
            Engine.Booted += () =>
            {
                Clear();
                clock = 0;
            };
        }

        /// <summary>
        /// Starts the ticks when the stand-ins load, so that the unscaled clock has seen every
        /// frame when the first tween is made.
        /// </summary>
#pragma warning disable CA2255
        [ModuleInitializer]
#pragma warning restore CA2255
        internal static void Load()
        {
            RuntimeHelpers.RunClassConstructor(typeof(DOTween).TypeHandle);
        }

        static void Update()
        {
            float unscaled_delta = (float)(Time.unscaled - clock);
            clock = Time.unscaled;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.killed && t.Lost) t.killed = true;
                if (!t.killed && !t.paused) t.Advance(t.unscaled ? unscaled_delta : Time.deltaTime);
            }
            tweens.RemoveAll(t => t.killed);
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>
        /// Kills the tweens with that id or that target; gives how many.
        /// </summary>
        public static int Kill(object targetOrId)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || targetOrId == null) continue;
                if (!Equals(t.id, targetOrId) && !ReferenceEquals(t.target, targetOrId)) continue;
                t.Kill(false);
                count++;
            }
            return count;
        }

        public static int KillAll()
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed) continue;
                t.Kill(false);
                count++;
            }
            return count;
        }

        /// <summary>
        /// Kills every tween at once. DOTween's destroy also drops its own pools; there are none
        /// here.
        /// </summary>
        public static void Clear(bool destroy = false)
        {
            foreach (Tween t in tweens) t.killed = true;
            tweens.Clear();
        }

        /// <summary>
        /// Pauses the playing tweens; gives how many.
        /// </summary>
        public static int PauseAll()
        {
            return SetPaused(null, true);
        }

        /// <summary>
        /// Plays the paused tweens on; gives how many.
        /// </summary>
        public static int PlayAll()
        {
            return SetPaused(null, false);
        }

        /// <summary>
        /// Pauses or plays on the live tweens of a target (all when null) that are not so yet.
        /// </summary>
        internal static int SetPaused(object target, bool paused)
        {
            int count = 0;
            foreach (Tween t in tweens)
            {
                if (t.killed || t.paused == paused || (target != null && !ReferenceEquals(t.target, target))) continue;
                t.paused = paused;
                count++;
            }
            return count;
        }
    }

    public static class DOVirtual
    {
        /// <summary>
        /// Calls back after the delay: a Sequence of that interval whose every loop ends with the
        /// call. It runs on unscaled time unless ignoreTimeScale is false, as in DOTween.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence s = DOTween.Sequence();
            s.AddInterval(delay);
            s.on_step_complete = callback;
            s.unscaled = ignoreTimeScale;
            return s;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(s.duration, t);
            return s;
        }

        /// <summary>
        /// Puts the tween where the last one went in, to play alongside it.
        /// </summary>
        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Add(s.last_insert, t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.AddInterval(interval);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.AddCallback(s.duration, callback);
            return s;
        }

        /// <summary>
        /// -1 loops for ever; 0 counts as 1.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loop_type = loopType;
            return t.SetLoops(loops);
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        /// <summary>
        /// With true the tween runs on unscaled time, so it plays while Time.timeScale is 0.
        /// </summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.on_start = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.on_complete = action;
            return t;
        }

        /// <summary>
        /// For a path tween: called with the index of each waypoint reached, 0 being where the
        /// path starts.
        /// </summary>
        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween
        {
            t.on_waypoint_change = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// Stops the tween where it is, or at its end (with its callbacks) when complete.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            t.Kill(complete);
        }

        /// <summary>
        /// For a coroutine to yield: it goes on once the tween has completed or was killed.
        /// </summary>
        public static YieldInstruction WaitForCompletion(this Tween t)
        {
            return new TweenWait(t);
        }
    }
}
