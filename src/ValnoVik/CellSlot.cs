/*
 * Serializable integer grid coordinate with value equality and component-wise addition and
 * subtraction; each operator returns a new slot.
 */
using UnityEngine;

namespace ValnoVik
{
	[System.Serializable]
	sealed class CellSlot
	{
		public CellSlot(int x, int y)
		{
			m_X = x;
			m_Y = y;
		}

		[SerializeField]
		int m_X = 0;

		public int x
		{
			get { return m_X; }
		}

		[SerializeField]
		int m_Y = 0;

		public int y
		{
			get { return m_Y; }
		}

		/// <summary>
		/// Formats as "x:y", e.g. (3, 4) gives "3:4".
		/// </summary>
		public override string ToString()
		{
			return m_X + ":" + m_Y;
		}

		public override bool Equals(object slotObject)
		{
			var other = slotObject as CellSlot;
			return other != null && m_X == other.m_X && m_Y == other.m_Y;
		}

		public override int GetHashCode()
		{
			// XOR gives (1, 2) and (2, 1) the same hash 3, and every (n, n) hash 0; Equals still
			// tells them apart.
			return m_X ^ m_Y;
		}
		public bool Equals(CellSlot slot)
		{
			// Reads slot's fields directly, so unlike the object overload it needs a non-null
			// slot.
			return m_X == slot.m_X && m_Y == slot.m_Y;
		}
		public bool Equals(int x, int y)
		{
			return x == m_X && y == m_Y;
		}

		public static CellSlot operator +(CellSlot c1, CellSlot c2)
		{
			return new CellSlot(c1.x+c2.x, c1.y+c2.y);
		}
		public static CellSlot operator -(CellSlot c1, CellSlot c2)
		{
			return new CellSlot(c1.x-c2.x, c1.y-c2.y);
		}
	}
}
