/*
 * Abstract base whose colorObject follows GlobalColor's shared colour while enabled. It takes the
 * current colour on enable, then every OnColorChanged value.
 */
using UnityEngine;

namespace ValnoVik
{
	abstract class ColorObject : MonoBehaviour, IColor
	{
		#region IColor

		public virtual Color colorObject
		{
			get; set;
		}

		#endregion

		void OnEnable()
		{
			GlobalColor.OnColorChanged += SetColor;

			colorObject = GlobalColor.currentColor;
		}

		void OnDisable()
		{
			GlobalColor.OnColorChanged -= SetColor;
		}

		public void SetColor(Color color)
		{
			colorObject = color;
		}
	}
}
