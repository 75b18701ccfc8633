/*
 * Serializable data for one mirror cell: its role (Start, End or rotatable Default) and the sprite
 * shown for it.
 */
using UnityEngine;

namespace ValnoVik
{
	[System.Serializable]
	internal sealed class Mirror
	{
		public enum Type
		{
			Default,
			Start,
			End,
		}

		[SerializeField]
		Type m_MirrorType;

		[SerializeField]
		Sprite m_Sprite;

		public Type mirrorType
		{
			get
			{
				return m_MirrorType;
			}
		}

		public Sprite sprite
		{
			get
			{
				return m_Sprite;
			}
		}
	}
}
