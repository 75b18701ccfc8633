/*
 * Drifts every child transform rightward at its own random speed of 0.3 to 0.8 units per second.
 * When one reaches the right border it reappears three units left of GetScreen.left, at a random
 * height, with a new scale and speed. A sun hit count picks a colour for GlobalColor and an alpha
 * for the fade background, and raises the static OnSolarEclipsed with true at the maximum and
 * false below it. Awake caches the children and passes this manager to the sun.
 */
using OBTAVEL;
using UnityEngine;

namespace ValnoVik
{
	sealed class CloudsManager : MonoBehaviour
	{
		const int SUN_HIT_COUNT = 4;

		[SerializeField]
		float m_MinY = 0;
		[SerializeField]
		float m_MaxY = 0;

		[SerializeField]
		Transform m_RightBorder;

		[SerializeField]
		Sun m_Sun;

		Transform [] m_Clouds;
		float[] m_CloudsSpeed;

		public delegate void SolarEclipseDelegate(bool isEclipsed);
		public static SolarEclipseDelegate OnSolarEclipsed;

		GlobalColor m_GlobalColor;
		[SerializeField]
		Color[] m_ColorStates;
		[SerializeField]
		float[] m_AlphaStates;

		[SerializeField]
		SpriteRendererAlphaColorObject m_FadeBackground;

		int m_SunHitCount = 0;

		public int sunHitCount
		{
			get
			{		
				// The count is clamped to 0..SUN_HIT_COUNT, so the colour and alpha arrays need at
				// least five entries; e.g. 7 reads as 4 and -2 as 0.
				if(m_SunHitCount > SUN_HIT_COUNT)
				{
					return SUN_HIT_COUNT;
				}

				if(m_SunHitCount < 0)
				{
					return 0;
				}
						
				return m_SunHitCount;
			}
		}

		[SerializeField]
		Camera selectedCamera;

		void OnEnable()
		{
			// Runs after Awake, so m_GlobalColor is already cached when the state resets to 0.
			SetSunFade(0);
		}

		void Awake()
		{
			m_GlobalColor = GetComponent<GlobalColor>();

			m_Clouds = new Transform[transform.childCount];
			m_CloudsSpeed = new float[m_Clouds.Length];

			if(selectedCamera == null)
			{
			   selectedCamera = Camera.main;
			}
		
			for(int i = 0; i < m_Clouds.Length; ++i)
			{
				m_Clouds[i] = transform.GetChild(i).GetComponent<Transform>();
				m_CloudsSpeed[i] = Random.Range(0.3f, 0.8f);
			}

			m_Sun.Init(this);
		}

		void Update()
		{
			for(int i = 0; i < m_Clouds.Length; ++i)
			{
				m_Clouds[i].transform.position += Vector3.right * Time.deltaTime * m_CloudsSpeed[i];

				if(m_Clouds[i].transform.position.x >= m_RightBorder.position.x)
				{
                    m_Clouds[i].transform.position = new Vector3(GetScreen.left - 3, Random.Range(m_MinY, m_MaxY), m_Clouds[i].transform.position.z);
					m_Clouds[i].transform.localScale = Vector3.one * Random.Range(0.4f, 1.4f);
					m_CloudsSpeed[i] = Random.Range(0.3f, 0.8f);
				}
			}
		}

		public void SetSunFade(int value)
		{
			m_SunHitCount = value;

			int state = sunHitCount;

			m_GlobalColor.SetColor(m_ColorStates[state]);
			m_FadeBackground.SetAlpha(m_AlphaStates[state]);
			
			if(sunHitCount == SUN_HIT_COUNT)
			{
				if(OnSolarEclipsed!=null)
				{
					OnSolarEclipsed(true);
				}
			}
			else 
			{
				if(OnSolarEclipsed!=null)
				{
					OnSolarEclipsed(false);
				}
			}
		}
	}
}
