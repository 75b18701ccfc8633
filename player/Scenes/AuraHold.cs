// What the duels' scene files put on the aura button: an EventTrigger whose Pointer Down and
// Pointer Up entries call AuraButton.AuraOnO and AuraOffO, so the aura is up while the finger is on
// the button.
using UnityEngine;
using UnityEngine.EventSystems;

public class AuraHold : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public AuraButton button;

    public void OnPointerDown(PointerEventData eventData)
    {
        button.AuraOnO();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        button.AuraOffO();
    }
}
