/*
 * Freezes the crowd character when an icicle trigger touches it; a tap on the frozen character
 * thaws it and sends it running off screen over 3 s.
 */
using UnityEngine;

public class Pers_ice_controller :  APersMassovkaPlayground

{

    public override void OnEnable()
    {
        base.OnEnable();
        // Added on each enable and removed on disable, so inactive objects receive no touches.
        EasyTouch.On_TouchStart += OnFingerDown;
    }

    public override void OnDisable()
    {
        base.OnDisable();
        EasyTouch.On_TouchStart -= OnFingerDown;
    }
    
    public void OnFingerDown(Gesture gesture)
    {
        if (gesture.pickedObject == gameObject && frozen)
        {
            PlayStar();
            PostEventShotIn();
                BrakeIce();
            CancelInvoke("InBulletLoopAnim");
            collider.enabled = false;
            RunAnim();
            MoveForTheScreen(3f);
        }
    }

    public override void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag.Equals("Sosulka"))
        {
            // There is no frozen check here, so every further hit replays the ice clip.
            frozen = true;
            InBulletAnim();
            coll.gameObject.SetActive(false);
        }
    }

    public override void InBulletAnim()
    {
        animation.state.SetAnimation(0, "ice", false);
        float duration = animation.state.GetCurrent(0).Animation.Duration;
        Invoke("InBulletLoopAnim", duration);
    }

    public override void InBulletLoopAnim()
    {
        animation.state.SetAnimation(0, "ice_idel", true);
    }
}
