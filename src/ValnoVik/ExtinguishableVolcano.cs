/*
 * Volcano sprite that fills in while a collider tagged "Liser" stays in its trigger and the hose
 * reports active. Its alpha rises until 0.8; then it stops reacting, raises the static
 * Extinguished event and fades fully opaque over one second. Left untouched for 10 seconds, it
 * pulses towards red. After SuperFightController.BossTime fires, the pulse logic in LateUpdate no
 * longer runs.
 */
using OBTAVEL;
using UnityEngine;
using DG.Tweening;

namespace ValnoVik
{
    [RequireComponent(typeof(Collider2D))]
    sealed class ExtinguishableVolcano : MonoBehaviour
    {
        SpriteRenderer m_SpriteRenderer;

        bool m_IsActive = false;
        bool m_IsLighted = false;
        
        Color m_SavedColor;
        Color myRed = new Color(1, 0, 0, 0);
        
        bool isFinal = false;

		Color m_CachedColor = new Color(0, 0, 0, 0.4f);

		float m_TouchTime = -999;
        
		float m_Speed = 2;

        void Awake()
        {
            m_SpriteRenderer = GetComponent<SpriteRenderer>();
            m_IsActive = true;
            m_TouchTime = Time.time;
        }
        
        public delegate void Callback();
        public static event Callback Extinguished;
        
        

		void OnEnable()
		{
			// BossTime is static; removing the handler in OnDisable stops it reaching this object
			// once disabled.
			SuperFightController.BossTime += OnTimeFinished;
		}

		void OnDisable()
		{
			SuperFightController.BossTime -= OnTimeFinished;
		}

        void LateUpdate()
        {
            if (isFinal==false) {
                if (m_IsActive == false)
                {
                    return;
                }

                if (m_IsLighted == false)
                {
                    if (Time.time - m_TouchTime >= 10)
                    {
                        m_IsLighted = true;
                        m_SavedColor = m_SpriteRenderer.color;
                        m_TouchTime = -1;
                    }
                }
                else
                {
                    float t = (Mathf.Sin(Time.time * m_Speed) + 1) / 2;
                    // The red target takes the sprite's current alpha, so the pulse shifts colour
                    // rather than transparency.
                    m_SpriteRenderer.color = Color.Lerp(m_SavedColor, new Color(1, 0, 0, m_SpriteRenderer.color.a), t);
                }
            }
        }

        void OnTriggerEnter2D(Collider2D collision)
        {
            // Reading FireHose_volkano.isActive needs a hose to have run Awake, since it goes
            // through that class's static instance.
            if (collision.CompareTag("Liser") && m_IsActive == true && FireHose_volkano.isActive)
            {
                m_SpriteRenderer.color = new Color(1, 1, 1, m_SpriteRenderer.color.a);
                m_IsLighted = false;
                m_TouchTime = Time.time;
            }
        }

        void OnTriggerStay2D(Collider2D collision)
        {
			if (collision.CompareTag("Liser") && m_IsActive == true && FireHose_volkano.isActive)
			{
				m_TouchTime = Time.time;
				// Alpha rises by 0.4 per second with no speed factor, e.g. from 0 it reaches 0.8
				// after 2 seconds.
				m_SpriteRenderer.color += m_CachedColor * Time.deltaTime;
				if (m_SpriteRenderer.color.a >= 0.8f)
				{
                    m_SpriteRenderer.color = new Color(1, 1, 1, m_SpriteRenderer.color.a);
					m_IsActive = false;
					// Fires at most once per volcano, because m_IsActive was just set false and
					// only Awake sets it true.
					if(Extinguished!=null)
					{
						Extinguished();
					}
					m_SpriteRenderer.DOFade(1, 1);
				}
			}
		}
		
		void OnTimeFinished()
		{
			// Stops only the LateUpdate pulse; the trigger handlers do not check isFinal and keep
			// working.
			isFinal = true;
		}
		
    }
}
