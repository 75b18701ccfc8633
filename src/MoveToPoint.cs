/*
 * Finds the first 2D collider at a point on layer 0 only, returning its GameObject or null.
 */
using UnityEngine;

public class MoveToPoint : MonoBehaviour
{
	
	public delegate void CallBack(Vector3 pos);

	public static event CallBack UserTap;

	void Start()
	{
	}

	void Update()
	{
	
	}

    GameObject CheckPoint(Vector3 vect)
	{
		Collider2D[] hit = Physics2D.OverlapPointAll(vect, 1);
		GameObject _hit = null;
		if (hit.Length > 0)
		{
			_hit = hit[0].gameObject;
		}

		return _hit;
	}
}
