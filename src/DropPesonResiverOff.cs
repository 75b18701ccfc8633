/*
 * Drop slot for the "body" and "mask" pieces of DragablePersOff: an empty Body-tagged slot accepts
 * "body" and an empty Head-tagged slot accepts "mask".
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropPesonResiverOff : MonoBehaviour, IDropHandler {
    public delegate void Callback2(string name);

    public static event Callback2 ItemInPos;

    public GameObject itemPosition
    {
        get
        {
            if (transform.childCount > 0)
            {
                return transform.GetChild(0).gameObject;
            }

            return null;
        }
    }

    public void OnDrop(PointerEventData eventData)
    {
        if (!itemPosition && DragablePersOff.itemBeginDragged != null)
        {
            if (DragablePersOff.itemBeginDragged.name.Equals("body") && gameObject.CompareTag("Body"))
            {
                SetParent(DragablePersOff.itemBeginDragged.name);
            }
            if (DragablePersOff.itemBeginDragged.name.Equals("mask") && gameObject.CompareTag("Head"))
            {
                SetParent(DragablePersOff.itemBeginDragged.name);
            }
            
        }
    }
    
    private void SetParent(string nameDragableItem)
    {
        DragablePersOff.itemBeginDragged.SetActive(false);
        // Reparenting makes itemPosition non-null, which blocks further drops.
        // DragablePersOff.OnEndDrag reads it as acceptance, since the piece's parent no longer
        // matches its start.
        DragablePersOff.itemBeginDragged.transform.SetParent(transform);
        // The slot's own sprite is shown in the piece's place before ItemInPos reports the name.
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        if(ItemInPos!=null)
        {
            ItemInPos(nameDragableItem);
        }
    }
}
