using UnityEngine;

namespace ValnoVik
{
	/// <summary>
	/// The sun behind the clouds: each tap on it is a hit that darkens the sky one state further,
	/// up to the eclipse.
	/// </summary>
	sealed class Sun : MonoBehaviour
	{
		CloudsManager m_Manager;

		public void Init(CloudsManager manager)
		{
			m_Manager = manager;
		}

		void OnMouseDown()
		{
			m_Manager.SetSunFade(m_Manager.sunHitCount + 1);
		}
	}
}
