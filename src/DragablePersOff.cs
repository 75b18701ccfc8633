/*
 * Drag handling for the removable "body" and "mask" pieces, gated by
 * C_LevelControllerOff.Instance.canDrug. Starting a drag raises StopMove, shows the sprite,
 * disables the collider, remembers the parent and raises BodyTookOff or MaskTookOff by the
 * object's name. If the drag ends with the parent unchanged, no DropPesonResiverOff slot took the
 * piece. Dragging and tapping are then locked and the piece tweens back to the world position
 * saved in Awake; otherwise isCanDrag is set false.
 */
using DG.Tweening;
using OBTAVEL.Audio;
using UnityEngine;
using UnityEngine.EventSystems;

public class DragablePersOff : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

	public delegate void Callback();

	public static event Callback StopMove;

	public static event Callback MaskTookOff;
	public static event Callback BodyTookOff;

	public static event Callback MaskBackOff;
	public static event Callback BodyBackOff;

	public static GameObject itemBeginDragged;

	private SpriteRenderer sprite;
	private BoxCollider2D boxCol;

	private Transform startParent;
	public Vector3 startPosition { get; set; }

	public bool isInSlot { get; set; }
	
	public bool isCanDrag { get; set; }
	
	public bool isCanTapBack { get; set; }
	
	private Vector3 positionDestination { get; set; }


	public void Awake()
	{
		startPosition = transform.position;
		sprite = gameObject.GetComponent<SpriteRenderer>();
		boxCol = gameObject.GetComponent<BoxCollider2D>();
		isCanDrag = true;
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (C_LevelControllerOff.Instance.canDrug)
		{
			if (StopMove != null)
			{
				StopMove();
			}
			sprite.enabled = true;
			boxCol.enabled = false;
			itemBeginDragged = gameObject;
			startParent = transform.parent;
			PostEventTookOff();
		}


	}

	public void OnDrag(PointerEventData eventData)
	{
		if (C_LevelControllerOff.Instance.canDrug)
		{
			var pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			pos.z = 0;

			if (itemBeginDragged != null)
			{
				itemBeginDragged.transform.position = pos;
			}
		}

	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (C_LevelControllerOff.Instance.canDrug)
		{
			if (itemBeginDragged != null)
			{
				if (itemBeginDragged.transform.parent == startParent)
				{
					// Both flags stay false until the return tween completes, so no piece can be
					// dragged or tapped meanwhile.
					C_LevelControllerOff.Instance.canDrug = false;
					C_LevelControllerOff.Instance.canTap = false;
					MoveBack();
					boxCol.enabled = true;
				}
				else
				{
					isCanDrag = false;
				}
			}
		}
	}
	public void MoveBack()
	{
		// Duration scales with distance: 5 units away gives 0.5 seconds. The completion callback
		// restores the flags and must raise the back-off event before clearing itemBeginDragged,
		// because PostEventBackOff reads its name.
		itemBeginDragged.transform.DOMove(startPosition, Vector3.Distance(itemBeginDragged.transform.position, startPosition) * 0.1f).OnComplete(() =>
		{
			C_LevelControllerOff.Instance.canDrug = true;
			C_LevelControllerOff.Instance.canTap = true;
			PostEventBackOff();
			sprite.enabled = false;
			itemBeginDragged = null;
		});
	}

	private void PostEventTookOff()
	{
		// Names are compared exactly; a piece named anything else raises no event.
		if (itemBeginDragged.name.Equals("body") && BodyTookOff != null)
		{
			BodyTookOff();
		}
		if (itemBeginDragged.name.Equals("mask") && MaskTookOff != null)
		{
			MaskTookOff();
		}
	}

	private void PostEventBackOff()
	{
		if (itemBeginDragged.name.Equals("body") && BodyBackOff != null)
		{
			BodyBackOff();
		}
		if (itemBeginDragged.name.Equals("mask") && MaskBackOff != null)
		{
			MaskBackOff();
		}
	}

	/// <summary>
	/// Repeats the steps of the MoveBack completion callback, in the same order.
	/// </summary>
	private void FinishMoveBack()
	{
		C_LevelControllerOff.Instance.canDrug = true;
		C_LevelControllerOff.Instance.canTap = true;
		PostEventBackOff();
		sprite.enabled = false;
		itemBeginDragged = null;
	}
}
