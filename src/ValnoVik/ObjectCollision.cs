/*
 * Forwards every 2D collision that starts on this object to the single callback set by Init. A
 * later Init replaces it, and with none set, collisions are ignored.
 */
using UnityEngine;

namespace ValnoVik
{
	internal sealed class ObjectCollision : MonoBehaviour
	{
		public delegate void CollisionDelegate(Collision2D collision);

		CollisionDelegate m_CollisionDelegate;

		public void Init(CollisionDelegate collisionDelegate)
		{
			m_CollisionDelegate = collisionDelegate;
		}

		void OnCollisionEnter2D(Collision2D collision)
		{
			if (m_CollisionDelegate != null)
			{
				m_CollisionDelegate(collision);
			}
		}
	}
}
