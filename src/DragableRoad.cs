/*
 * Caches its collider, rigidbody and start position on Awake. The static itemBeginDragged and
 * stand are shared with DropPesonRoad, which sets stand on a drop.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragableRoad : MonoBehaviour {

	public static GameObject itemBeginDragged;

	public static bool stand;
	private Vector3 startPosX;
	private Collider2D coll;
	private Rigidbody2D rb;
	private float maxX = 3.5f;
	private float minX = -3.5f;
	private float deltaPosition;
	private float ofsetX = -8f;

	private void Awake()
	{
		coll = gameObject.GetComponent<Collider2D>();
		rb = gameObject.GetComponent<Rigidbody2D>();
		startPosX = transform.position;
	}

	private void Update()
	{
		
	}
}
