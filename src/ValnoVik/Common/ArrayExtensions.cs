using UnityEngine;

namespace ValnoVik.Common
{
	static class ArrayExtensions
	{
		/// <summary>
		/// One element of the array, each as likely as the others.
		/// </summary>
		public static T GetRandomElement<T>(this T[] array)
		{
			return array[Random.Range(0, array.Length)];
		}
	}
}
