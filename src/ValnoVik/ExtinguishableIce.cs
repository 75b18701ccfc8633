/*
 * Ice sprite melted by colliders tagged "FireHose". Each moment of contact lowers its alpha, and
 * at 0.7 or below it stops reacting and fades out over one second. If it is active and left
 * untouched for 10 seconds, it pulses between its saved colour and red until touched again.
 */
using OBTAVEL;
using UnityEngine;
using DG.Tweening;

namespace ValnoVik
{
	[RequireComponent(typeof(Collider2D))]
	sealed class ExtinguishableIce : MonoBehaviour
	{
		SpriteRenderer m_SpriteRenderer;

		bool m_IsLighted = false;

		[SerializeField]
		float m_Speed = 2;

		[SerializeField]
		bool m_IsActive = true;

		Color m_CachedColor = new Color(0, 0, 0, 0.1f);

		float m_TouchTime = -999;

		void Awake()
		{
			m_SpriteRenderer = GetComponent<SpriteRenderer>();
			m_TouchTime = Time.time;
		}

		Color m_SavedColor;

		void LateUpdate()
		{
			if (m_IsActive == false)
			{
				return;
			}

			if (m_IsLighted == false)
			{
				if(Time.time - m_TouchTime >= 10)
				{
					m_IsLighted = true;
					m_SavedColor = m_SpriteRenderer.color;
					m_TouchTime = -1;
				}
			}
			else
			{
				// (sin + 1) / 2 maps to 0..1; with m_Speed 2 one full pulse takes about 3.1
				// seconds.
				float t = (Mathf.Sin(Time.time * m_Speed) + 1) / 2;
				m_SpriteRenderer.color = Color.Lerp(m_SavedColor, Color.red, t);
			}
		}

		void OnTriggerEnter2D(Collider2D collision)
		{
			if (collision.CompareTag("FireHose") && m_IsActive == true)
			{
				m_SpriteRenderer.color = new Color(1, 1, 1, m_SpriteRenderer.color.a);
				m_IsLighted = false;
				m_TouchTime = Time.time;
			}
		}

		void OnTriggerStay2D(Collider2D collision)
		{
			if (collision.CompareTag("FireHose") && m_IsActive == true)
			{
				m_TouchTime = Time.time;
				// Only alpha drops, by 0.1 × m_Speed per second; at speed 2, going from 1 to 0.7
				// takes about 1.5 seconds.
				m_SpriteRenderer.color -= m_CachedColor * m_Speed * Time.deltaTime;
				if(m_SpriteRenderer.color.a <= 0.7f)
				{
					m_SpriteRenderer.color = new Color(1, 1, 1, m_SpriteRenderer.color.a);
					m_IsActive = false;
					m_SpriteRenderer.DOFade(0, 1);
				}
			}
		}
		public void SetActive(bool state)
		{
			m_IsActive = state;
			// Reactivating restarts the 10-second wait before pulsing.
			if (state == true) {
				m_TouchTime = Time.time;
			}
		}
	}
}
