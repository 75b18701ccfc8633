/*
 * Forwards UI pointer clicks on this object to OnClick subscribers; with none, a click does
 * nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MyCanvasBlocker : MonoBehaviour, IPointerClickHandler
{
    public delegate void ActionCallback();

    public event ActionCallback OnClick;

    private void Action()
    {
        if (OnClick != null) OnClick();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Action();
    }

}
