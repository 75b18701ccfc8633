/*
 * Show needs an instance to have run Awake first. It plays the victory sound, reveals the
 * container and loops "FlyingUp" while moving the animation to local y -1 over 3 seconds, then
 * loops "Idle" and runs any callback. Every particle system starts at once, not after the move.
 */
using UnityEngine;
using Spine.Unity;
using OBTAVEL;
using DG.Tweening;


namespace ValnoVik
{
	sealed class Congratulations : MonoBehaviour
	{
		static Congratulations instance;

		[SerializeField]
		Transform m_Container;

		[SerializeField]
		SkeletonAnimation m_Animation;

		[SerializeField]
		ParticleSystem[] m_Particles;

		void Awake()
		{
			instance = this;
		}

		public static void Show(TweenCallback callback)
		{
			AudioController.PlaySound(Sounds.victory, StreamGroup.FX);

			instance.m_Container.gameObject.SetActive(true);

			instance.m_Animation.state.SetAnimation(0, "FlyingUp", true);
			instance.m_Animation.transform.DOLocalMoveY(-1, 3).OnComplete(() =>
				{
					instance.m_Animation.state.SetAnimation(0, "Idle", true);
					if (callback != null)
					callback();
				});

			for(int i = 0; i < instance.m_Particles.Length; ++i)
			{
				instance.m_Particles[i].Play();
			}
		}
	}
}
