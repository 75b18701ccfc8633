using UnityEngine;

/// <summary>
/// A costume in the hub: a tap on its collider chooses its hero.
/// </summary>
public class CostumeScr : MonoBehaviour
{
    public delegate void CallBack(GD.Powers type);

    public static event CallBack TappedObject;

    public GD.Powers type;

    void OnMouseDown()
    {
        if (TappedObject != null)
            TappedObject(type);
    }
}
