using UnityEngine;

namespace ValnoVik
{
	/// <summary>
	/// An object that takes the scene's global colour.
	/// </summary>
	interface IColor
	{
		Color colorObject { get; set; }
	}
}
