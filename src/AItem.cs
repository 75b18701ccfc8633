/*
 * Shows or hides the object by toggling only its SpriteRenderer, leaving the GameObject active.
 */
using UnityEngine;

public class AItem : MonoBehaviour, IHideItem, IShowItem 
{
    public void On_Activate()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
    }

    public void On_Deactivate()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
    }

}
