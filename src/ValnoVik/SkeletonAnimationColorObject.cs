/*
 * Exposes a Spine skeleton's tint as colorObject. Awake caches and initializes the required
 * SkeletonAnimation, so reading or writing the colour works only after Awake.
 */
using Spine.Unity;
using UnityEngine;

namespace ValnoVik {
    [RequireComponent(typeof(SkeletonAnimation))]
    internal sealed class SkeletonAnimationColorObject : ColorObject {
        private SkeletonAnimation m_SkeletonAnimation;

        public override Color colorObject {
            get { return m_SkeletonAnimation.skeleton.GetColor(); }
            set { m_SkeletonAnimation.skeleton.SetColor(value); }
        }

        private void Awake() {
            m_SkeletonAnimation = GetComponent<SkeletonAnimation>();
            m_SkeletonAnimation.Initialize(true);
        }
    }
}
