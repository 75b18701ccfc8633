/*
 * Water hose active while the left mouse button is held. It plays a looping sound, runs the water
 * particles, enables its collider and follows the cursor in world space; releasing the button
 * stops all of these. The static isActive reports the press state of the most recently awoken
 * hose.
 */
using UnityEngine;
using OBTAVEL;
using OBTAVEL.Audio;

namespace ValnoVik
{
	sealed class FireHose_volkano : MonoBehaviour
	{
		static FireHose_volkano instance;		

		[SerializeField]
		ParticleSystem m_WaterParticle;

		bool m_Active = false;

		public static bool isActive
		{
			get { return instance.m_Active; }
		}

		public Collider2D m_Collider;

		string m_SoundName = "voda ogon";

		void Awake()
		{
			instance = this;
		}

		void OnDisable()
		{
			StopHose();
		}

        PlayingSound m_HoseSource;

		void Update()
		{
			if (Input.GetMouseButtonDown(0))
			{
                // Stops any earlier loop first, so a fresh press never leaves two hose sounds
                // playing.
                StopHose();
                m_HoseSource = AudioControllerBase.Play(m_SoundName).Loop().Start();
				m_Active = true;
				m_WaterParticle.Play();
				m_Collider.enabled = true;
			}
			else if(Input.GetMouseButtonUp(0))
			{
				m_Active = false;
				m_WaterParticle.Stop();
				m_Collider.enabled = false;
                StopHose();
            }

			if(m_Active)
			{
				var mousePose = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				transform.position = new Vector3(mousePose.x, mousePose.y, transform.position.z);
			}
		}

        void StopHose()
        {
            if (m_HoseSource != null) m_HoseSource.Stop();
        }
    }
}
