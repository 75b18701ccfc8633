/*
 * Turns two public methods into static events: AuraOnO raises OnButtonAuraDown and AuraOffO raises
 * OnButtonAuraUp, each only when something is subscribed.
 */
using UnityEngine;

public class AuraButton : MonoBehaviour
{
    public delegate void CallBack();

    public static event CallBack OnButtonAuraDown;
    public static event CallBack OnButtonAuraUp;

    public void AuraOnO()
    {
        if (OnButtonAuraDown != null) {
            OnButtonAuraDown();
        }
    }

    public void AuraOffO()
    {
        if (OnButtonAuraUp != null) {
            OnButtonAuraUp();
        }
    }
}
