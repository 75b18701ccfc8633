// Stand-in for DOTween's manager and its extension methods: the members src calls. Tweens advance
// once a frame after Update; a tween whose target was destroyed is killed.
using StandIn;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTween
    {
        internal static readonly System.Collections.Generic.List<Tween> tweens = new System.Collections.Generic.List<Tween>();

        static DOTween()
        {
            Engine.Updated += Update;
            Engine.Booted += tweens.Clear;
        }

        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.target is Object o && o == null) t.killed = true;
                if (!t.killed) t.Advance(Time.deltaTime);
            }
            tweens.RemoveAll(t => t.killed);
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Tweener.To(target, () => target.position.y, y =>
            {
                Vector3 p = target.position;
                p.y = y;
                target.position = p;
            }, endValue, duration);
        }

        public static Tweener DOIntensity(this Light target, float endValue, float duration)
        {
            return Tweener.To(target, () => target.intensity, v => target.intensity = v, endValue, duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(s.duration, t);
            return s;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.on_complete = action;
            return t;
        }
    }
}
