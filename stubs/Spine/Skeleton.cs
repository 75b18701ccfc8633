// Stand-in for the Spine runtime's Skeleton, SkeletonData, Skin and ExposedList. There is no
// exported skeleton: the data starts with the skin "default" and makes each skin and animation
// the first time it is asked for by name, then keeps it, so the game's names always resolve.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Spine
{
    /// <summary>
    /// Spine's list type. Items holds exactly the elements (Spine's array may be longer than its
    /// count; src reads Items.Length as the count).
    /// </summary>
    public class ExposedList<T> : IEnumerable<T>
    {
        public T[] Items = Array.Empty<T>();

        internal void Add(T item)
        {
            Array.Resize(ref Items, Items.Length + 1);
            Items[Items.Length - 1] = item;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)Items).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Skin
    {
        internal Skin(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// The skeleton data of one SkeletonAnimation: its skins, the default one first, and its
    /// animations, each made on first lookup by name.
    /// </summary>
    public class SkeletonData
    {
        readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();

        internal SkeletonData()
        {
            DefaultSkin = FindSkin("default");
        }

        public ExposedList<Skin> Skins { get; } = new ExposedList<Skin>();

        public Skin DefaultSkin { get; }

        internal Skin FindSkin(string skinName)
        {
            if (skinName == null) throw new ArgumentNullException(nameof(skinName));
            foreach (Skin skin in Skins)
            {
                if (skin.Name == skinName) return skin;
            }
            Skin made = new Skin(skinName);
            Skins.Add(made);
            return made;
        }

        internal Animation FindAnimation(string animationName)
        {
            if (animationName == null) throw new ArgumentNullException(nameof(animationName));
            if (!animations.TryGetValue(animationName, out Animation animation))
            {
                animation = new Animation(animationName);
                animations[animationName] = animation;
            }
            return animation;
        }
    }

    public class Skeleton
    {
        /// <summary>
        /// The skin set last (none at first, as in Spine: the default skin's attachments show).
        /// </summary>
        internal Skin skin;
        internal float r = 1f, g = 1f, b = 1f, a = 1f;

        internal Skeleton(SkeletonData data)
        {
            Data = data;
        }

        public SkeletonData Data { get; }

        /// <summary>
        /// Sets the skin of that name, made in the data if it had none of it yet.
        /// </summary>
        public void SetSkin(string skinName)
        {
            SetSkin(Data.FindSkin(skinName));
        }

        public void SetSkin(Skin newSkin)
        {
            skin = newSkin;
        }
    }
}
