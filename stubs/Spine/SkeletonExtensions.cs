// Stand-in for spine-unity's SkeletonExtensions: the skeleton's tint as a Unity Color. Nothing is
// drawn; the colour is kept on the skeleton (white at first).
using UnityEngine;

namespace Spine.Unity
{
    public static class SkeletonExtensions
    {
        public static Color GetColor(this Skeleton skeleton)
        {
            return new Color(skeleton.r, skeleton.g, skeleton.b, skeleton.a);
        }

        public static void SetColor(this Skeleton skeleton, Color color)
        {
            skeleton.r = color.r;
            skeleton.g = color.g;
            skeleton.b = color.b;
            skeleton.a = color.a;
        }
    }
}
