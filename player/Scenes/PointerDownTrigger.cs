// What an EventTrigger's PointerDown entry on a scene's or prefab's object does: when a finger
// goes down on the object, it calls the named method, without arguments, of the script it names
// (in a clone, the clone's script).
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

public class PointerDownTrigger : MonoBehaviour, IPointerDownHandler
{
    public MonoBehaviour target;
    public string method;

    public void OnPointerDown(PointerEventData eventData)
    {
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null).Invoke(target, null);
    }
}
