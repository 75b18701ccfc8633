/*
 * Relays a button's press and release to listeners through two static events, each raised only if
 * it has a subscriber.
 */
using UnityEngine;

public class SuperAttackButton : MonoBehaviour {

    public delegate void CallBack();

    public static event CallBack OnButtonSuperDown;
    public static event CallBack OnButtonSuperUp;

    public void SuperOn()
    {
        if (OnButtonSuperDown != null) OnButtonSuperDown();
    }

    public void SuperOff()
    {
        if (OnButtonSuperUp != null) OnButtonSuperUp();
    }

}
