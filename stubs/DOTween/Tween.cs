// Stand-in for DOTween's tweens: a small working replacement. A tween moves a value from where it
// stands when the tween starts to its end value over its duration, eased, advancing with the
// engine's frames on scaled time (unscaled after SetUpdate(true)), after its delay, times its
// timeScale, over its loops (restarting or yoyo). A Sequence plays tweens, intervals and callbacks
// on one timeline.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T value);

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>
    /// DOTween's common base of what a Sequence holds.
    /// </summary>
    public abstract class ABSSequentiable
    {
    }

    public abstract class Tween : ABSSequentiable
    {
        public object id;

        /// <summary>
        /// The tween plays this many times as fast as its clock runs.
        /// </summary>
        public float timeScale = 1;

        internal object target;
        internal float duration, delay;
        internal int loops = 1;
        internal LoopType loop_type;
        internal Ease ease;
        internal bool unscaled;
        internal TweenCallback on_start, on_step_complete, on_complete;
        internal TweenCallback<int> on_waypoint_change;
        internal Sequence parent;
        internal float position, waited;
        internal bool started, completed, killed, paused;

        /// <summary>
        /// The length of all loops; infinite loops (-1) count as one.
        /// </summary>
        internal float Full
        {
            get { return duration * Math.Max(loops, 1); }
        }

        /// <summary>
        /// Whether the Unity object the tween animates was destroyed.
        /// </summary>
        internal bool Lost
        {
            get { return target is UnityEngine.Object o && o == null; }
        }

        /// <summary>
        /// Takes the start values, once, when the tween first plays.
        /// </summary>
        internal virtual void Startup()
        {
        }

        /// <summary>
        /// Shows the tween at a time of one loop, coming from another time of it.
        /// </summary>
        internal abstract void Render(float from, float to);

        int Loop(float time)
        {
            int loop = duration > 0 ? (int)(time / duration) : 0;
            return loops >= 0 ? Math.Min(loop, Math.Max(loops, 1) - 1) : loop;
        }

        /// <summary>
        /// The time within its loop that a time of all loops shows: a yoyo plays its odd loops
        /// backwards.
        /// </summary>
        float Local(int loop, float time)
        {
            time -= loop * duration;
            return loop_type == LoopType.Yoyo && loop % 2 == 1 ? duration - time : time;
        }

        /// <summary>
        /// Moves the tween to a time of all its loops, firing OnStart on the first move, the end of
        /// each loop passed and OnComplete on reaching the end of the last. A restarting loop
        /// rewinds to its start; a yoyo turns round.
        /// </summary>
        internal void Goto(float to)
        {
            float from = position;
            if (started && to == from) return;
            position = to;
            if (!started)
            {
                started = true;
                Startup();
                Call(on_start);
                if (killed) return;
            }
            int loop_from = Loop(from), loop_to = Loop(to);
            float now = Local(loop_from, from);
            for (int loop = loop_from; loop < loop_to; loop++)
            {
                float end = Local(loop, (loop + 1) * duration);
                Render(now, end);
                if (killed) return;
                Call(on_step_complete);
                if (killed) return;
                now = Local(loop + 1, (loop + 1) * duration);
                Render(end, now);
            }
            Render(now, Local(loop_to, to));
            if (killed) return;
            if (loops >= 0 && to >= Full)
            {
                if (!completed)
                {
                    completed = true;
                    Call(on_step_complete);
                    if (!killed) Call(on_complete);
                }
            }
            else completed = false;
        }

        /// <summary>
        /// Plays the tween on by some seconds of its clock: first the rest of its delay, then its
        /// loops. A finished tween is killed.
        /// </summary>
        internal void Advance(float seconds)
        {
            seconds *= timeScale;
            if (waited < delay)
            {
                float wait = Math.Min(delay - waited, seconds);
                waited += wait;
                seconds -= wait;
                if (waited < delay) return;
            }
            float to = position + seconds;
            if (loops >= 0) to = Math.Min(to, Full);
            Goto(to);
            if (completed) killed = true;
        }

        /// <summary>
        /// Sends the tween to its end, with its callbacks; an infinite loop has no end.
        /// </summary>
        internal void Complete()
        {
            if (loops < 0) return;
            waited = delay;
            Goto(Full);
        }

        /// <summary>
        /// Stops the tween where it is, or at its end when complete; a tween inside a Sequence
        /// goes only with its Sequence, as DOTween has it.
        /// </summary>
        internal void Kill(bool complete)
        {
            if (killed || parent != null) return;
            if (complete) Complete();
            killed = true;
        }

        internal float Eased(float time)
        {
            return EaseCurve.Evaluate(ease, duration > 0 ? time / duration : 1);
        }

        /// <summary>
        /// Runs a callback; an error in it is logged as a warning and the tween goes on, as in
        /// DOTween's safe mode.
        /// </summary>
        internal static void Call(TweenCallback callback)
        {
            try
            {
                callback?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogWarning("An error inside a tween callback was taken care of: " + e);
            }
        }

        internal static void Call<T>(TweenCallback<T> callback, T value)
        {
            Call(callback == null ? null : () => callback(value));
        }
    }

    public sealed class Tweener : Tween
    {
        readonly Action startup;
        readonly Action<float> apply;

        /// <summary>
        /// A tween that takes its start values with startup and shows each eased share of the
        /// way (0 to 1, beyond for overshooting eases) with apply.
        /// </summary>
        internal Tweener(object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
            ease = Ease.OutQuad;
            DOTween.tweens.Add(this);
        }

        /// <summary>
        /// A tween of a float from its value at the start to the end value.
        /// </summary>
        internal static Tweener To(object target, Func<float> getter, Action<float> setter, float end, float duration)
        {
            float start = 0;
            return new Tweener(target, duration, () => start = getter(), e => setter(start + (end - start) * e));
        }

        internal static Tweener To(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = getter(), e => setter(start + (end - start) * e));
        }

        internal static Tweener To(object target, Func<Color> getter, Action<Color> setter, Color end, float duration)
        {
            Color start = Color.white;
            return new Tweener(target, duration, () => start = getter(), e => setter(start + (end - start) * e));
        }

        internal override void Startup()
        {
            startup();
        }

        internal override void Render(float from, float to)
        {
            apply(Eased(to));
        }
    }

    public sealed class Sequence : Tween
    {
        /// <summary>
        /// A tween or a callback at its place on the timeline.
        /// </summary>
        sealed class Entry
        {
            public float start;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        readonly List<Entry> entries = new List<Entry>();

        /// <summary>
        /// Where the last tween, callback or interval went in: Join puts the next tween there.
        /// </summary>
        internal float last_insert;

        internal Sequence()
        {
            ease = Ease.Linear;
            DOTween.tweens.Add(this);
        }

        /// <summary>
        /// Puts a tween on the timeline at a time, after its own delay; it leaves the tweens that
        /// play by themselves, and its infinite loops become one.
        /// </summary>
        internal void Add(float start, Tween tween)
        {
            DOTween.tweens.Remove(tween);
            tween.parent = this;
            start += tween.delay;
            tween.delay = tween.waited = 0;
            if (tween.loops < 0) tween.loops = 1;
            Place(new Entry { start = start, tween = tween });
            duration = Math.Max(duration, start + tween.Full);
        }

        internal void AddCallback(float time, TweenCallback callback)
        {
            Place(new Entry { start = time, callback = callback });
        }

        internal void AddInterval(float interval)
        {
            last_insert = duration;
            duration += interval;
        }

        /// <summary>
        /// Keeps the entries in timeline order, later ones after earlier ones at the same time.
        /// </summary>
        void Place(Entry entry)
        {
            int i = entries.Count;
            while (i > 0 && entries[i - 1].start > entry.start) i--;
            entries.Insert(i, entry);
            last_insert = entry.start;
        }

        /// <summary>
        /// The timeline time eases with the Sequence's own ease. Played forwards, the entries go in
        /// timeline order and each callback reached fires once; played backwards (a restarting
        /// loop rewinds), they go back last first and the callbacks passed are armed again.
        /// </summary>
        internal override void Render(float from, float to)
        {
            bool forward = to >= from;
            from = duration * Eased(from);
            to = duration * Eased(to);
            float low = Math.Min(from, to), high = Math.Max(from, to);
            Entry[] order = entries.ToArray();
            if (!forward) Array.Reverse(order);
            foreach (Entry entry in order)
            {
                if (killed) return;
                if (entry.callback != null)
                {
                    if (forward && !entry.fired && entry.start <= to)
                    {
                        entry.fired = true;
                        Call(entry.callback);
                    }
                    else if (!forward && entry.start >= to) entry.fired = false;
                }
                else if (entry.start <= high && entry.start + entry.tween.Full >= low)
                {
                    if (entry.tween.Lost) Drop(entry);
                    else entry.tween.Goto(Math.Clamp(to - entry.start, 0, entry.tween.Full));
                }
            }
        }

        /// <summary>
        /// Takes out a tween whose target was destroyed so the rest plays on; a Sequence of that
        /// tween alone, with no callbacks, is killed instead (DOTween's default).
        /// </summary>
        void Drop(Entry entry)
        {
            bool callbacks = on_start != null || on_step_complete != null || on_complete != null;
            if (entries.Count == 1 && !callbacks)
            {
                killed = true;
                return;
            }
            entry.tween.killed = true;
            entries.Remove(entry);
        }
    }

    /// <summary>
    /// What WaitForCompletion gives a coroutine: an enumerator, so the engine runs it in place,
    /// that keeps the coroutine waiting a frame at a time until the tween completes or is killed.
    /// </summary>
    internal sealed class TweenWait : YieldInstruction, IEnumerator
    {
        readonly Tween tween;

        internal TweenWait(Tween tween)
        {
            this.tween = tween;
        }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return !tween.killed && !tween.completed;
        }

        public void Reset()
        {
        }
    }
}
