/*
 * Slice mini-game whose Awake runs Open, which hides the SliceManager's slices and initialises it
 * again. HidePanel ends the game through CloseMiniGame and the manager.
 */
using UnityEngine;
using OBTAVEL.Audio;
using DG;
using DG.Tweening;

namespace ValnoVik
{
	internal sealed class MiniGameRefillSlice : MiniGame
	{
		public static MiniGameRefillSlice instance;

		[SerializeField] Transform m_MonitorPanel;

		[SerializeField] SliceManager m_SliceManager;

		void Awake()
		{
			instance = this;
			Open();
		}

		[ContextMenu("Open")]
		public override void Open()
		{
			m_SliceManager.HideSlices();
			m_SliceManager.Init();
		}

		public void HidePanel()
		{
			CloseMiniGame();
		}
	}
}
