/*
 * Pipe puzzle scene controller, not derived from MiniGame, that shows the pipe grid on Awake and
 * plays a chained ending once HidePanel runs. Start keeps only the hero objects whose name matches
 * the current hero, destroys the rest, and stores the movable copy for the ending. HidePanel
 * starts a looping sound and runs that hero off the right edge. NextScene then pans the camera to
 * the car, plays the hose animations, drives the car and camera to the waypoint, and finally shows
 * the result panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using Spine.Unity;
using OBTAVEL.Audio;

namespace ValnoVik
{
	internal sealed class MiniGameRefillPipes : MonoBehaviour
	{
		public static MiniGameRefillPipes instance;

		[SerializeField] ResultPanelController resultPanel;

		[SerializeField]
		RectTransform m_PanelTransform;
		Vector2 m_PanelPosition;
		[SerializeField]
		PipeGrid m_PipesGrid;

		bool m_IsMiniGameFinished;
		[SerializeField]
		Camera m_Camera;
		[SerializeField]
		Transform m_PipesCenterTransform;
		[SerializeField]
		Transform m_CarCenterTransform;
		[SerializeField]
		SkeletonAnimation m_HoseAnimation;
		[SerializeField]
		Transform m_Waypoint;

		[SerializeField]
		SkeletonAnimation m_CarAnimation;

		[SerializeField]
		SkeletonAnimation m_HeroAnimation;

		[SerializeField]
		GameObject[] m_Heroes;
		[SerializeField]
		GameObject[] m_MoovableHeroes;

		PlayingSound m_AlerSource;
		GameObject hero;

		void Awake()
		{
			instance = this;
			Open();
			
				
				
		}

		void Start()
		{
			SetHeroSkin();
		}

		void OnDestroy()
		{
			if (m_AlerSource != null) m_AlerSource.Stop();
		}
		
		[ContextMenu("Open")]
		public void Open()
		{
			m_IsMiniGameFinished = false;

			ShowPanel();
		}

		void SetHeroSkin()
		{
			// m_Heroes and m_MoovableHeroes are paired by index, so both arrays must have the same
			// length and order. If no name matches, every hero is destroyed and hero stays null.
			Heroes currentHero = C_Game_Controller.Instance.currentHero;
		
			for (int i = 0; i < m_Heroes.Length; i++)
			{
				if (m_Heroes[i].name.Equals(currentHero.ToString()))
				{
					
					m_Heroes[i].SetActive(true);
					m_MoovableHeroes[i].SetActive(true);
					hero = m_MoovableHeroes[i];

				}
				else {
					Destroy(m_Heroes[i]);
					Destroy(m_MoovableHeroes[i]);
					
				}
				
				
				
			}

			
		}

		public void ShowPanel()
		{
			m_PipesGrid.Build();
			m_PipesGrid.isActive = true;
			m_PipesGrid.EnabePipesPanel();
		}

		public void HidePanel()
		{
			
			// Kept so the looping alarm can be stopped: a second finish stops the earlier one
			// first, and leaving the scene stops the last (OnDestroy).
			if (m_AlerSource != null) m_AlerSource.Stop();
			m_AlerSource = OBTAVEL.Audio.AudioControllerBase.Play(("trevoga")).Loop().Start();
			hero.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "run", true);
			// Moves the hero to 3 units past the screen's right edge over 3 seconds, so it is off
			// screen before NextScene runs.
			hero.transform.DOMoveX(OBTAVEL.GetScreen.right+3f, 3f)
				.OnComplete(NextScene);

			m_PipesGrid.isActive = false;
			m_IsMiniGameFinished = true;
		}

		void NextScene()
		{

			Destroy(hero);
			
			
					m_Camera.transform.DOMoveX(m_CarCenterTransform.position.x, 3f)
			.OnComplete(() => {
				m_HoseAnimation.state.SetAnimation(0, "BreakUp", false);
				m_HoseAnimation.state.AddAnimation(0, "BreakUpIdle", true, 0f);

				// Half a second after the hose animation starts, the car and camera move together
				// linearly over 3 seconds, so the car stays framed.
				DOVirtual.DelayedCall(0.5f, () => {
					m_CarAnimation.state.SetAnimation(0, "Idle3", true);
					m_CarAnimation.transform.DOMoveX(m_Waypoint.transform.position.x, 3f)
						.SetEase(Ease.Linear);

					m_Camera.transform.DOMoveX(m_Waypoint.transform.position.x, 3f)
						.SetEase(Ease.Linear)
						.OnComplete(() =>
						{
							m_CarAnimation.transform.DOMoveX(m_Waypoint.transform.position.x + 20f, 2f);

							resultPanel.ShowPanel(3);
						});
				});
			});

		}
	}
}
