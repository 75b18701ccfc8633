/*
 * Mirror puzzle mini-game that exposes its latest instance statically. On Start it builds the
 * reflection grid and activates it; HidePanel only deactivates the grid.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using Spine.Unity;

namespace ValnoVik
{
	internal sealed class MiniGameRefillMirrors : MiniGame
	{
		public static MiniGameRefillMirrors instance;

		[SerializeField]
		ReflectionGrid m_MirrorsGrid;

		void Awake()
		{
			instance = this;
		}

		void Start()
		{
			ShowPanel();
		}

		public void ShowPanel()
		{
			m_MirrorsGrid.Build();
			m_MirrorsGrid.isActive = true;
		}

		public void HidePanel()
		{
			m_MirrorsGrid.isActive = false;
		}
	}
}
