// Stand-in for DOTween's tweens: a small working replacement. A tween moves a value from where it
// stands when the tween starts to its end value over its duration, eased, advancing with the
// engine's frames on scaled time; a Sequence plays its tweens one after another.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal int loops = 1;
        internal Ease ease;
        internal TweenCallback on_complete;
        internal float position;
        internal bool completed, killed;

        /// <summary>
        /// The length of all loops; infinite loops (-1) count as one.
        /// </summary>
        internal float Full
        {
            get { return duration * Math.Max(loops, 1); }
        }

        /// <summary>
        /// Shows the tween at a time of one loop, coming from another time of it; a later time
        /// before an earlier one means the loop began again.
        /// </summary>
        internal abstract void Render(float from, float to);

        int Loop(float time)
        {
            int loop = duration > 0 ? (int)(time / duration) : 0;
            return loops >= 0 ? Math.Min(loop, Math.Max(loops, 1) - 1) : loop;
        }

        internal void Goto(float to)
        {
            float from = position;
            position = to;
            int loop_from = Loop(from), loop_to = Loop(to);
            float local_from = from - loop_from * duration, local_to = to - loop_to * duration;
            if (loop_to > loop_from)
            {
                Render(local_from, duration);
                local_from = duration;
            }
            Render(local_from, local_to);
            if (loops >= 0 && to >= Full)
            {
                if (!completed)
                {
                    completed = true;
                    on_complete?.Invoke();
                }
            }
            else completed = false;
        }

        internal void Advance(float seconds)
        {
            float to = position + seconds;
            if (loops >= 0) to = Math.Min(to, Full);
            Goto(to);
            if (completed) killed = true;
        }

        internal float Eased(float time)
        {
            float t = duration > 0 ? time / duration : 1;
            return ease == Ease.OutQuad ? t * (2 - t) : t;
        }
    }

    public sealed class Tweener : Tween
    {
        readonly Action startup;
        readonly Action<float> apply;
        bool started;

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

        internal override void Render(float from, float to)
        {
            if (!started)
            {
                started = true;
                startup();
            }
            apply(Eased(to));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float start, Tween tween)> items = new List<(float start, Tween tween)>();

        internal Sequence()
        {
            ease = Ease.Linear;
            DOTween.tweens.Add(this);
        }

        internal void Add(float start, Tween tween)
        {
            DOTween.tweens.Remove(tween);
            items.Add((start, tween));
            duration = Math.Max(duration, start + tween.Full);
        }

        internal override void Render(float from, float to)
        {
            if (to < from)
            {
                // Rewinds what was played, last first, so each value goes back to where it started.
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    if (items[i].start < from) items[i].tween.Goto(0);
                }
                from = 0;
            }
            foreach ((float start, Tween tween) in items)
            {
                if (to >= start && from <= start + tween.Full) tween.Goto(Math.Min(to - start, tween.Full));
            }
        }
    }
}
