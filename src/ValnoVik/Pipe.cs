/*
 * Serializable description of one pipe tile: its shape type, its list of directions, and a normal
 * and an outline sprite. The type enum holds four plugs, two straights, four curves, four side
 * pieces and one cross. pipeDirections has a setter, so the directions can be replaced at runtime.
 */
using UnityEngine;

namespace ValnoVik
{

	[System.Serializable]
	internal sealed class Pipe
	{
		public enum Type
		{
			Plug_01,
			Plug_02,
			Plug_03,
			Plug_04,

			Straight_01,
			Straight_02,

			Curve_01,
			Curve_02,
			Curve_03,
			Curve_04,

			Side_01,
			Side_02,
			Side_03,
			Side_04,

			Cross
		}

		[SerializeField]
		Type m_Type;

		[EnumFlags]
		Direction[] m_PipeDirections;

		[SerializeField]
		Sprite m_Sprite;



        [SerializeField]
        Sprite m_SpriteOutline;

		public Type type
		{
			get
			{
				return m_Type;
			}
		}

		public Direction[] pipeDirections
		{
			get
			{
				return m_PipeDirections;
			}
			set
			{
				m_PipeDirections = value;
			}
		}

		public Sprite sprite
		{
			get
			{
				return m_Sprite;
			}
		}


		public Sprite spriteOutline
		{
			get
			{
				return m_SpriteOutline;
			}
		}
	}
}
