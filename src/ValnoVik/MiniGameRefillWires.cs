/*
 * Wire puzzle mini-game that builds and activates its WireGrid on Start, then keeps only the hero
 * object named after the current hero. HidePanel deactivates the grid and marks the game finished.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ValnoVik
{
	internal sealed class MiniGameRefillWires : MiniGame
	{
		public static MiniGameRefillWires instance;

		[SerializeField]
		RectTransform m_PanelTransform;
		Vector2 m_PanelPosition;
		[SerializeField]
		WireGrid m_PipesGrid;
		[SerializeField]
		GameObject[] m_Heroes;
		bool m_IsMiniGameFinished;
		object m_Camera;

		void Awake()
		{
			instance = this;
		}

		void Start()
		{
			Open();
			SetHeroSkin();
		}
		
		[ContextMenu("Open")]
		public override void Open()
		{
			m_IsMiniGameFinished = false;

			ShowPanel();
		}

		public void ShowPanel()
		{
			m_PipesGrid.Build();
			m_PipesGrid.isActive = true;
			m_PipesGrid.EnabePipesPanel();
		}

		public void HidePanel()
		{
			m_PipesGrid.isActive = false;
			m_IsMiniGameFinished = true;
		}

		void SetHeroSkin()
		{
			Heroes currentHero = C_Game_Controller.Instance.currentHero;
		
			for (int i = 0; i < m_Heroes.Length; i++)
			{
				// Names are compared with the enum value's ToString, so each hero object must be
				// named exactly like a Heroes value. If none matches, every hero object is
				// destroyed.
				if (m_Heroes[i].name.Equals(currentHero.ToString()))
				{
					
					m_Heroes[i].SetActive(true);
				}
				else {
					Destroy(m_Heroes[i]);

				}
		
			}
			
		}
	}
}
