/*
 * Raises the static TappedOn event whenever this object's collider is clicked or tapped.
 */
using UnityEngine;

public class AllHeroStuffChoise : MonoBehaviour 
{
    public delegate void CallBack();

    public static event CallBack TappedOn;    

    void Start()
    {

    }

    void OnMouseDown()
    {
        if (TappedOn != null)
            TappedOn();
    }

    void Update()
    {

    }
}
