/*
 * SetColor only stores a target. FixedUpdate eases the static currentColor towards it and raises
 * OnColorChanged on every step until the two compare equal.
 */
using UnityEngine;

namespace ValnoVik
{
	sealed class GlobalColor : MonoBehaviour
	{
		Color m_TargetColor = Color.white;

		public static Color currentColor = Color.white;

		public delegate void ColorDelegate(Color color);
		public static event ColorDelegate OnColorChanged;

		public void SetColor(Color color)
		{
			m_TargetColor = color;
		}

		void FixedUpdate()
		{
			if(currentColor != m_TargetColor)
			{
				// Each step closes a deltaTime share of the remaining gap, e.g. 2% at 0.02.
				currentColor = Color.Lerp(currentColor, m_TargetColor, Time.deltaTime);

				if(OnColorChanged != null)
				{
					OnColorChanged(currentColor);
				}
			}
		}
	}
}
