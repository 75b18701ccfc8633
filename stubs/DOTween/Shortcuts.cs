// Stand-in for DOTween's shortcut extensions (ShortcutExtensions and the UI module's): the DO*
// tweens src starts on transforms, renderers, UI graphics, sliders and lights, and the control of
// a target's tweens. Punches and shakes are deterministic and end where they started.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum RotateMode
    {
        /// <summary>
        /// To the end rotation the shortest way round each axis.
        /// </summary>
        Fast,

        /// <summary>
        /// By the whole difference of the angles, so a turn may pass 360 degrees.
        /// </summary>
        FastBeyond360
    }

    public enum PathType
    {
        Linear,
        CatmullRom
    }

    /// <summary>
    /// How a path tween would orient its target; nothing here orients along a path.
    /// </summary>
    public enum PathMode
    {
        Full3D
    }

    public static class ShortcutExtensions
    {
        // ---- moving

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Tweener.To(target, () => target.position, v => target.position = Snap(v, snapping), endValue, duration);
        }

        /// <summary>
        /// Moves the x of the position only; the other axes stay free for other changes.
        /// </summary>
        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.To(target, () => target.position.x, x =>
            {
                Vector3 p = target.position;
                p.x = Snap(x, snapping);
                target.position = p;
            }, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.To(target, () => target.position.y, y =>
            {
                Vector3 p = target.position;
                p.y = Snap(y, snapping);
                target.position = p;
            }, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Tweener.To(target, () => target.localPosition, v => target.localPosition = Snap(v, snapping), endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.To(target, () => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                p.x = Snap(x, snapping);
                target.localPosition = p;
            }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.To(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = Snap(y, snapping);
                target.localPosition = p;
            }, endValue, duration);
        }

        /// <summary>
        /// Jumps to the end position: x and z go there evenly, y eases there (OutQuad) while the
        /// target hops numJumps parabolas of jumpPower height. A Sequence of the target, eased
        /// OutQuad as DOTween's default.
        /// </summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            int jumps = Math.Max(numJumps, 1);
            Vector3 start = Vector3.zero;
            Tweener jump = new Tweener(target, duration, () => start = target.position, e =>
            {
                float hop = e * jumps - MathF.Floor(e * jumps);
                Vector3 p = start + (endValue - start) * e;
                p.y = start.y + (endValue.y - start.y) * EaseCurve.Evaluate(Ease.OutQuad, e) + jumpPower * 4 * hop * (1 - hop);
                target.position = Snap(p, snapping);
            });
            jump.ease = Ease.Linear;
            Sequence s = DOTween.Sequence().Append(jump);
            s.target = target;
            s.ease = Ease.OutQuad;
            return s;
        }

        /// <summary>
        /// Moves the position along the waypoints from where the target stands, at an even speed
        /// along the path (eased as any tween), calling OnWaypointChange as waypoints are reached.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D)
        {
            Path route = null;
            Tweener t = null;
            int reached = -1;
            t = new Tweener(target, duration, () => route = new Path(target.position, path, pathType), e =>
            {
                target.position = route.At(e);
                int now = route.Waypoint(e);
                if (now == reached) return;
                int from = now > reached ? reached + 1 : now;
                reached = now;
                for (int i = from; i <= now && !t.killed; i++) Tween.Call(t.on_waypoint_change, i);
            });
            return t;
        }

        // ---- rotating and scaling

        /// <summary>
        /// Turns the rotation to the end Euler angles; see RotateMode for the way round.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, () => target.rotation, q => target.rotation = q, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, () => target.localRotation, q => target.localRotation = q, endValue, duration, mode);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// Punches the scale towards start + punch and back, vibrating and settling at the start.
        /// </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.localScale,
                e => target.localScale = start + punch * Punch(e, duration, vibrato, elasticity));
        }

        /// <summary>
        /// Punches the local Euler angles by punch and back, vibrating and settling at the start.
        /// </summary>
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Quaternion start = Quaternion.identity;
            return new Tweener(target, duration, () => start = target.localRotation, e =>
            {
                float share = Punch(e, duration, vibrato, elasticity);
                target.localRotation = share == 0 ? start : Quaternion.Euler(start.eulerAngles + punch * share);
            });
        }

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.localPosition, e =>
            {
                Vector3 offset = Shake(e, duration, strength, vibrato, randomness);
                target.localPosition = e <= 0 || e >= 1 ? start : Snap(start + offset, snapping);
            });
        }

        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.localScale,
                e => target.localScale = start + Shake(e, duration, strength, vibrato, randomness));
        }

        // ---- colours and values

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return Tweener.To(target, () => target.color, c => target.color = c, endValue, duration);
        }

        /// <summary>
        /// Fades the alpha only.
        /// </summary>
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Tweener.To(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }

        /// <summary>
        /// Fades the alpha of an Image or a Text only.
        /// </summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Tweener.To(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }

        /// <summary>
        /// The end value is kept within 0 to 1.
        /// </summary>
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return Tweener.To(target, () => target.fillAmount, v => target.fillAmount = v, Math.Clamp(endValue, 0, 1), duration);
        }

        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.To(target, () => target.value, v => target.value = Snap(v, snapping), endValue, duration);
        }

        public static Tweener DOIntensity(this Light target, float endValue, float duration)
        {
            return Tweener.To(target, () => target.intensity, v => target.intensity = v, endValue, duration);
        }

        // ---- a target's tweens

        /// <summary>
        /// Kills the tweens whose target is this object, completing them first when complete;
        /// gives how many.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in DOTween.tweens.ToArray())
            {
                if (t.killed || !ReferenceEquals(t.target, target)) continue;
                t.Kill(complete);
                count++;
            }
            return count;
        }

        /// <summary>
        /// Pauses the tweens whose target is this object; gives how many.
        /// </summary>
        public static int DOPause(this Component target)
        {
            return DOTween.SetPaused(target, true);
        }

        /// <summary>
        /// Plays on the paused tweens whose target is this object; gives how many.
        /// </summary>
        public static int DOPlay(this Component target)
        {
            return DOTween.SetPaused(target, false);
        }

        // ---- rules

        static float Snap(float value, bool snapping)
        {
            return snapping ? MathF.Round(value) : value;
        }

        static Vector3 Snap(Vector3 value, bool snapping)
        {
            return snapping ? new Vector3(MathF.Round(value.x), MathF.Round(value.y), MathF.Round(value.z)) : value;
        }

        /// <summary>
        /// Starts at the current Euler angles. Fast takes each axis the shortest way to the end
        /// angle (an end above 360 taken modulo 360); FastBeyond360 turns by the whole difference.
        /// </summary>
        static Tweener Rotate(Transform target, Func<Quaternion> getter, Action<Quaternion> setter, Vector3 end, float duration, RotateMode mode)
        {
            Vector3 start = Vector3.zero, change = Vector3.zero;
            return new Tweener(target, duration, () =>
            {
                start = getter().eulerAngles;
                change = end - start;
                if (mode == RotateMode.Fast)
                {
                    change = new Vector3(Shortest(start.x, end.x), Shortest(start.y, end.y), Shortest(start.z, end.z));
                }
            }, e => setter(Quaternion.Euler(start + change * e)));
        }

        static float Shortest(float start, float end)
        {
            if (end > 360) end %= 360;
            float change = end - start, size = Math.Abs(change);
            if (size > 180) change = change > 0 ? -(360 - size) : 360 - size;
            return change;
        }

        /// <summary>
        /// The share of the punch at the eased time e: vibrato half-waves a second (at least 2),
        /// those against the punch scaled by the elasticity (0 to 1), fading evenly to nothing.
        /// </summary>
        static float Punch(float e, float duration, int vibrato, float elasticity)
        {
            if (e <= 0 || e >= 1) return 0;
            int waves = Math.Max(2, (int)(vibrato * duration));
            float wave = MathF.Sin(MathF.PI * waves * e);
            if (wave < 0) wave *= Math.Clamp(elasticity, 0, 1);
            return (1 - e) * wave;
        }

        /// <summary>
        /// The shake's offset at the eased time e, in the x-y plane: vibrato half-waves a second
        /// (at least 2), the first along +x and each turned from the last by 180 - randomness
        /// degrees, fading evenly from the strength to nothing.
        /// </summary>
        static Vector3 Shake(float e, float duration, float strength, int vibrato, float randomness)
        {
            if (e <= 0 || e >= 1) return Vector3.zero;
            int waves = Math.Max(2, (int)(vibrato * duration));
            int wave = Math.Min((int)(e * waves), waves - 1);
            float angle = wave * (180 - randomness) * MathF.PI / 180;
            float size = strength * (1 - e) * MathF.Abs(MathF.Sin(MathF.PI * waves * e));
            return new Vector3(MathF.Cos(angle) * size, MathF.Sin(angle) * size, 0);
        }
    }

    /// <summary>
    /// A path from a start through waypoints, as a line of short straight pieces measured for an
    /// even speed: Linear goes straight between the waypoints; CatmullRom curves through them
    /// (a Catmull-Rom spline whose ends are their own outer neighbours) in 10 pieces a span, as
    /// DOTween's default resolution.
    /// </summary>
    internal sealed class Path
    {
        readonly Vector3[] points;
        readonly float[] lengths, marks;

        internal Path(Vector3 start, Vector3[] waypoints, PathType type)
        {
            Vector3[] all = new Vector3[waypoints.Length + 1];
            all[0] = start;
            waypoints.CopyTo(all, 1);
            int pieces = type == PathType.CatmullRom ? 10 : 1;
            points = new Vector3[waypoints.Length * pieces + 1];
            lengths = new float[points.Length];
            marks = new float[all.Length];
            points[0] = start;
            int n = 0;
            for (int i = 0; i + 1 < all.Length; i++)
            {
                for (int k = 1; k <= pieces; k++)
                {
                    n++;
                    points[n] = k == pieces ? all[i + 1] : CatmullRom(all, i, k / (float)pieces);
                    lengths[n] = lengths[n - 1] + Vector3.Distance(points[n - 1], points[n]);
                }
                marks[i + 1] = lengths[n];
            }
        }

        float Length
        {
            get { return lengths[lengths.Length - 1]; }
        }

        /// <summary>
        /// The point at the share e (0 to 1, kept within) of the path's length.
        /// </summary>
        internal Vector3 At(float e)
        {
            if (e <= 0) return points[0];
            if (e >= 1) return points[points.Length - 1];
            float distance = e * Length;
            for (int i = 1; i < points.Length; i++)
            {
                if (lengths[i] < distance) continue;
                float piece = lengths[i] - lengths[i - 1];
                return piece > 0 ? Vector3.Lerp(points[i - 1], points[i], (distance - lengths[i - 1]) / piece) : points[i];
            }
            return points[points.Length - 1];
        }

        /// <summary>
        /// The last waypoint reached at the share e of the length: 0 is the start, the last
        /// waypoint counts only at the end.
        /// </summary>
        internal int Waypoint(float e)
        {
            if (e >= 1) return marks.Length - 1;
            float distance = Math.Max(e, 0) * Length;
            int reached = 0;
            while (reached + 1 < marks.Length - 1 && marks[reached + 1] <= distance) reached++;
            return reached;
        }

        static Vector3 CatmullRom(Vector3[] p, int i, float u)
        {
            Vector3 p0 = p[Math.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[Math.Min(i + 2, p.Length - 1)];
            return 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (u * u) + (3 * p1 - p0 - 3 * p2 + p3) * (u * u * u));
        }
    }
}
