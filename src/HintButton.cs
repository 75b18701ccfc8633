/*
 * Button handler that logs the press and raises the static PlayRight event.
 */
using UnityEngine;

public class HintButton : MonoBehaviour
{
    public delegate void CallBack();
    public static event CallBack PlayRight;

    public void PLay()
    {

        print("Hint BUTTON Pressed");

        PlayRight();
    }
}
