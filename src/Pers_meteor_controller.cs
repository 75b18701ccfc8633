/*
 * Runs on enable, and after the base SetInBack or SetInFront it crosses the screen over 5 s.
 */
using UnityEngine;

public class Pers_meteor_controller : APersMassovkaPlayground
{
    public override void OnEnable()
    {
        base.OnEnable();
        RunAnim();
    }

    public override void SetInBack()
    {
        base.SetInBack();
        MoveForTheScreen(5);
    }

    public override void SetInFront()
    {
        base.SetInFront();
        MoveForTheScreen(5);
    }
}
