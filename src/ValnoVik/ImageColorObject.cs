/*
 * Applies the shared colour to the required Image; Awake caches it before the base OnEnable
 * assigns the colour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ValnoVik
{
	[RequireComponent(typeof(Image))]
	sealed class ImageColorObject : ColorObject
	{
		Image m_Image;

		public override Color colorObject
		{
			get { return m_Image.color; }
			set { m_Image.color = value; }
		}

		void Awake()
		{
			m_Image = GetComponent<Image>();
		}
	}
}
