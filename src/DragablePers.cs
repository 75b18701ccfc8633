using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Drag handler for a wardrobe costume or mask: the piece follows the finger; a slot that takes it
/// reparents it, otherwise it tweens back to where it began.
/// </summary>
public class DragablePers : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public delegate void Callback();

    /// <summary>
    /// Raised when a drag begins, so that a flight the press started stops.
    /// </summary>
    public static event Callback StopMove;

    public static GameObject itemBeginDragged;

    private Transform startParent;
    private Vector3 startPosition;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (C_LevelController.Instance.canDrug)
        {
            if (StopMove != null)
            {
                StopMove();
            }
            itemBeginDragged = gameObject;
            startParent = transform.parent;
            startPosition = transform.position;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (C_LevelController.Instance.canDrug && itemBeginDragged != null)
        {
            var pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pos.z = 0;
            itemBeginDragged.transform.position = pos;
        }
    }

    /// <summary>
    /// An unchanged parent means no slot took the piece: it flies back at a tenth of a second per
    /// unit, and taps and drags open again when it is there.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        if (C_LevelController.Instance.canDrug && itemBeginDragged != null && itemBeginDragged.transform.parent == startParent)
        {
            C_LevelController.Instance.canDrug = false;
            itemBeginDragged.transform.DOMove(startPosition, Vector3.Distance(itemBeginDragged.transform.position, startPosition) * 0.1f).OnComplete(() =>
            {
                C_LevelController.Instance.canDrug = true;
                C_LevelController.Instance.canTap = true;
                itemBeginDragged = null;
            });
        }
    }
}
