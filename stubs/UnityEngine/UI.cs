// Stand-ins for Unity's UI components. They keep the values set on them (colour, sprite, fill,
// text, value, listeners); nothing is drawn or laid out. A Button's onClick runs when the host's
// pointer clicks it (StandIn.Pointer).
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

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }

        /// <summary>
        /// 0 shows the bottom of the content, 1 its top.
        /// </summary>
        public float verticalNormalizedPosition { get; set; } = 1f;
    }
}
