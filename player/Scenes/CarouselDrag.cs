// What the Intro scene file puts on the boss carousel's viewport: a horizontal ScrollRect that
// moves its content with the finger, and an EventTrigger whose Begin Drag and End Drag entries
// call ScrollingPanel.StartDrag and EndDrag.
using UnityEngine;
using UnityEngine.EventSystems;

public class CarouselDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public RectTransform content;
    public ScrollingPanel scrolling;

    Vector3 last;

    public void OnBeginDrag(PointerEventData eventData)
    {
        last = Camera.main.ScreenToWorldPoint(eventData.position);
        scrolling.StartDrag();
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 now = Camera.main.ScreenToWorldPoint(eventData.position);
        content.anchoredPosition += new Vector2(now.x - last.x, 0);
        last = now;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        scrolling.EndDrag();
    }
}
