// Stand-ins for Unity's UI components. They keep the values set on them (colour, sprite, fill,
// text, value, listeners); nothing is drawn. A Button's onClick runs when the host's pointer clicks
// it (StandIn.Pointer), a ScrollRect's content follows the finger that drags it, and a
// GridLayoutGroup places its children.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// The root of a UI: the host's pointer looks for UI objects only under an active canvas.
    /// </summary>
    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;

        /// <summary>
        /// Whether the pointer can hit it.
        /// </summary>
        public bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }

        float fill_amount = 1f;

        /// <summary>
        /// Kept within 0 and 1, as Unity keeps it.
        /// </summary>
        public float fillAmount
        {
            get { return fill_amount; }
            set { fill_amount = Mathf.Clamp(value, 0, 1); }
        }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class GraphicRaycaster : BaseRaycaster
    {
    }

    /// <summary>
    /// Clips its children to its rect: the finger reaches them only inside it (StandIn.Pointer).
    /// </summary>
    public class RectMask2D : UIBehaviour
    {
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        public float value { get; set; }
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler
    {
        public RectTransform content { get; set; }

        public bool vertical { get; set; } = true;

        /// <summary>
        /// 0 shows the bottom of the content, 1 its top.
        /// </summary>
        public float verticalNormalizedPosition { get; set; } = 1f;

        Vector2 start_cursor, start_content;

        /// <summary>
        /// The finger in the scroll rect's own units.
        /// </summary>
        Vector2 Cursor(PointerEventData eventData)
        {
            return transform.InverseTransformPoint(StandIn.Pointer.ToWorld(eventData.position));
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            start_cursor = Cursor(eventData);
            start_content = content.anchoredPosition;
        }

        /// <summary>
        /// Moves the content as far as the finger has moved since the drag began, across only
        /// unless it scrolls vertically.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            Vector2 position = start_content + Cursor(eventData) - start_cursor;
            content.anchoredPosition = new Vector2(position.x, vertical ? position.y : content.anchoredPosition.y);
        }
    }

    /// <summary>
    /// Places its object's active children, in their sibling order, in rows of cells from its top
    /// left corner, as many to a row as its width holds, and gives them the cell's size; each frame,
    /// before the canvas is drawn.
    /// </summary>
    public class GridLayoutGroup : UIBehaviour
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);

        void LateUpdate()
        {
            Rect area = ((RectTransform)transform).rect;
            // A width of just so many cells holds them all, whatever the rounding.
            int columns = Mathf.FloorToInt((area.width + 0.001f) / cellSize.x);
            int i = 0;
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeSelf) continue;
                ((RectTransform)child).sizeDelta = cellSize;
                child.localPosition = new Vector3(area.x + cellSize.x * (i % columns + 0.5f), area.y + area.height - cellSize.y * (i / columns + 0.5f), 0);
                i++;
            }
        }
    }
}
