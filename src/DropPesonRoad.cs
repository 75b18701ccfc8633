/*
 * On any drop, sets the shared DragableRoad.stand flag, but only while
 * DragableRoad.itemBeginDragged is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropPesonRoad : MonoBehaviour, IDropHandler {
	public int ID;
	private void Awake()
	{
		
	}

	private void Update()
	{

	}

	public void OnDrop(PointerEventData eventData)
	{
		Debug.Log("Stand");
		if (DragableRoad.itemBeginDragged != null)
		{
			DragableRoad.stand = true;
		}
	}
}
