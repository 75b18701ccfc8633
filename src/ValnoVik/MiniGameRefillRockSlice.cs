/*
 * Slice mini-game whose Awake resets its SliceManager by hiding the slices and initialising them
 * again. HidePanel ends the game through CloseMiniGame and the manager.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ValnoVik
{
	internal sealed class MiniGameRefillRockSlice : MiniGame
	{
		public static MiniGameRefillRockSlice instance;

		[SerializeField] SliceManager m_SliceManager;

		[SerializeField] string[] m_Sounds;

		void Awake()
		{
			instance = this;
			Open();
		}

		void Start()
		{
			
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
