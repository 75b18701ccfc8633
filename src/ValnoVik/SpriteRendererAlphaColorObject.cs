using UnityEngine;

namespace ValnoVik
{
	/// <summary>
	/// Tints its sprite with the global colour but keeps the sprite's own alpha, which only
	/// SetAlpha changes.
	/// </summary>
	[RequireComponent(typeof(SpriteRenderer))]
	sealed class SpriteRendererAlphaColorObject : ColorObject
	{
		SpriteRenderer m_SpriteRenderer;

		public override Color colorObject
		{
			get { return m_SpriteRenderer.color; }
			set { m_SpriteRenderer.color = new Color(value.r, value.g, value.b, m_SpriteRenderer.color.a); }
		}

		void Awake()
		{
			m_SpriteRenderer = GetComponent<SpriteRenderer>();
		}

		public void SetAlpha(float alpha)
		{
			Color color = m_SpriteRenderer.color;
			m_SpriteRenderer.color = new Color(color.r, color.g, color.b, alpha);
		}
	}
}
