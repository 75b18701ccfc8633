// Stand-in for spine-unity's SkeletonRenderer and SkeletonAnimation components (and the
// interfaces they implement). Nothing is drawn. Each SkeletonAnimation has its own skeleton data,
// a Skeleton and an AnimationState from the moment it is made, so the order of Awake calls does
// not matter; its state advances once a frame after Update, on scaled time, while the component
// is enabled and its object active, and not once the object is destroyed.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>
    /// The interfaces of spine-unity's components; src uses none of their members.
    /// </summary>
    public interface ISkeletonComponent
    {
    }

    public interface IAnimationStateComponent
    {
    }

    public interface ISkeletonAnimation
    {
    }

    public class SkeletonRenderer : MonoBehaviour, ISkeletonComponent
    {
        [NonSerialized]
        public Skeleton skeleton = new Skeleton(new SkeletonData());

        /// <summary>
        /// With overwrite, makes the skeleton anew from its data (no skin set, white); without,
        /// keeps the one there is.
        /// </summary>
        public virtual void Initialize(bool overwrite)
        {
            if (overwrite) skeleton = new Skeleton(skeleton.Data);
        }
    }

    public class SkeletonAnimation : SkeletonRenderer, ISkeletonAnimation, IAnimationStateComponent
    {
        static readonly List<SkeletonAnimation> live = new List<SkeletonAnimation>();

        [NonSerialized]
        public AnimationState state;

        static SkeletonAnimation()
        {
            Engine.Updated += Tick;
            Engine.Booted += live.Clear;
        }

        public SkeletonAnimation()
        {
            state = new AnimationState(skeleton.Data);
            live.Add(this);
        }

        /// <summary>
        /// With overwrite, also makes a new AnimationState: the tracks and the handlers of the old
        /// one are dropped, as in Spine.
        /// </summary>
        public override void Initialize(bool overwrite)
        {
            base.Initialize(overwrite);
            if (overwrite) state = new AnimationState(skeleton.Data);
        }

        /// <summary>
        /// An exception in a handler is logged and the other skeletons go on, as in Unity.
        /// </summary>
        static void Tick()
        {
            live.RemoveAll(a => a == null);
            foreach (SkeletonAnimation a in live.ToArray())
            {
                if (a == null || a.gameObject == null || !a.isActiveAndEnabled) continue;
                try
                {
                    a.state.Update(Time.deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
