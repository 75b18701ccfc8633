/*
 * Relays a button press as the static JumpPressed event, doing nothing with no listener.
 */
using UnityEngine;

public class JumpButtonController : MonoBehaviour
{
    public delegate void CallBack();
    public static event CallBack JumpPressed;
    
    public void Press()
    {
        if (JumpPressed != null)
        {
            JumpPressed();
        }
    }
}
