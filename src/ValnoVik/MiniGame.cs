/*
 * Base component for a mini-game that lives in its own scene. The manager hands itself in through
 * Init, and CloseMiniGame has the manager close the scene before it calls the overridable Close.
 */
using UnityEngine;

namespace ValnoVik
{
	[DisallowMultipleComponent]
	internal class MiniGame : MonoBehaviour
	{
		private MiniGameManager m_CurrentManager;

		protected bool isOpened
		{
			get
			{
				return m_CurrentManager.isOpened;
			}
		}

		public void CloseMiniGame()
		{
			m_CurrentManager.CloseScene();
			Close();
		}

		public virtual void Init(MiniGameManager currentManager, Params parameters = null)
		{
			m_CurrentManager = currentManager;
		}

		public virtual void Open()
		{
			// Override this
		}

		public virtual void Close()
		{
			// Override this
		}
	}
}
