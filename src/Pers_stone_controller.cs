/*
 * Turns the crowd character to stone when a "Box" trigger hits it. Tapping the stoned character
 * breaks it free with its own sound and particle and sends it running off screen.
 */
using OBTAVEL;
using UnityEngine;

public class Pers_stone_controller : APersMassovkaPlayground
{
    public override void OnEnable()
    {
        base.OnEnable();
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
            // Disabling the collider keeps later Box hits from turning the character to stone
            // again.
            collider.enabled = false;
            RunAnim();
            MoveForTheScreen(3f);
        }
    }

    public override void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag.Equals("Box"))
        {
            frozen = true;
            InBulletAnim();
            coll.gameObject.SetActive(false);
        }
    }

    public override void BrakeIce()
    {
        AudioController.Play("Led 5").SetGroup(StreamGroup.FX).Start();
        // The pool call passes only x and y, so z is 0. The position is set again after parenting
        // so the particle uses the character's z, 2 units above it.
        GameObject particleBrakeIce = PoolManager.GetObject("BrakeStone", new Vector3(transf.position.x,transf.position.y+2));
        particleBrakeIce.transform.SetParent(ground.transform);
        particleBrakeIce.transform.position = new Vector3(transf.position.x, transf.position.y + 2,transf.position.z);
    }

    public override void InBulletAnim()
    {
        animation.state.SetAnimation(0, "stone", false);
        float duration = animation.state.GetCurrent(0).Animation.Duration;
        // The looping clip starts once the one-shot stone clip has played its full length.
        Invoke("InBulletLoopAnim", duration);
    }

    public override void InBulletLoopAnim()
    {
        animation.state.SetAnimation(0, "stone_idel", true);
    }
}
