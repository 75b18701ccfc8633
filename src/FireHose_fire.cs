/*
 * Moves a water hose with the mouse or touch and plays its looping spray sound. A press restarts
 * the sound and the water particles. While the button is held, the hose follows the pointer in
 * world space, but only while the pointer stays below y = 1.5. Release snaps the hose back to (0,
 * -4) and stops everything, and disabling the component also stops the sound.
 */
using UnityEngine;
using OBTAVEL.Audio;

public class FireHose_fire : MonoBehaviour 
{
	#region Singleton

		private static FireHose_fire instance;
		public static FireHose_fire Instance { get { return instance; } }
	#endregion Singleton
	
	#region Fields

		[SerializeField]
		private GameObject waterStreamObject;
		[SerializeField]
		private GameObject collideWithObject;
        [SerializeField]
        private ParticleSystem WaterParticle;
        private float minY;
        private float maxY = 50;

		[HideInInspector]
		public Ray ray;
		[HideInInspector]
		public RaycastHit hit;

        private bool m_Active;
        private bool lookOnWindow;

		OBTAVEL.Audio.PlayingSound m_HoseSource;
		string m_SoundName = "voda ogon";

        Vector3 posCenter = new Vector3(0, -4);
    #endregion Fields

    #region MonoBehaviour methods

        private void Awake()
        {
            if (instance == null) instance = this;
            else DestroyImmediate(this);
        }

        private void Start ()
		{
        			
		}

		private void OnDisable ()
		{
            StopHose();
		}

		private void OnEnable ()
		{
            
		}

		private void Update ()
        {
            if (Input.GetMouseButtonDown (0))
            {
                // Stops any previous sound first so that repeated presses never leave two spray
                // loops playing.
                StopHose();
                m_HoseSource = AudioControllerBase.Play(m_SoundName).Loop(true).Start();
                m_Active = true;
                WaterParticle.Play();
            }
            else if (Input.GetMouseButtonUp(0))
            {
                transform.position = posCenter;
                m_Active = false;
                WaterParticle.Stop();
                StopHose();
            }

            if (m_Active)
            {
                Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
                Vector3 worldPos = Camera.main.ScreenToWorldPoint(mousePos);
                // With a screen z of 0 the result lies at the camera's own depth, so z is reset to
                // put the hose on the 2D plane.
                worldPos.z = 0;
                // Above 1.5 the hose keeps its last position instead of following the pointer.
                if (worldPos.y < 1.5f)
                {
                    transform.position = worldPos;
                }
            }
        }

        private void StopHose()
        {
            if (m_HoseSource != null)
            {
                m_HoseSource.Stop();
            }
        }

	#endregion MonoBehaviour methods
}
