/*
 * Controls a character that freezes when an icicle trigger hits it and thaws when fire touches it,
 * built on AObstacleControllerIce. A hit while unfrozen stops the character's tweens and plays the
 * ice clip, then its loop, and shows the stars after 0.8 s. Fire while frozen cancels those
 * pending calls, hides the stars, breaks the ice, disables the collider and runs the character off
 * the left edge.
 */
using DG.Tweening;
using OBTAVEL;
using Spine.Unity;
using UnityEngine;

public class Pers_iceFightSuper_controller : AObstacleControllerIce
{
    public SkeletonAnimation animation;
    public SpriteRenderer starSprite;

    MeshRenderer renderer;
    
    public override void Awake()
    {
        base.Awake();
        renderer = GetComponent<MeshRenderer>();
    }

    public override void OnEnable()
    {
        base.OnEnable();
        IdleAnim();
        gameObject.layer = 17;
        // PlayStar hides the star sprite, so it is shown again on each enable.
        if (starSprite != null)
        {
            starSprite.enabled = true; 
        }
    }

    public override void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag.Equals("Sosulka") && !frozen)
        {
            PlaySnowSplash();
            transform.DOKill();
            frozen = true;
            InBulletAnim();
            Invoke("ActivateStars", 0.8f);
        }

        // A collider carries one tag, so at most one of these branches runs for a contact.
        if (coll.gameObject.tag.Equals("Fire") && frozen)
        {
            frozen = false;
            PlayStar();
            CancelInvoke("ActivateStars");
            DeactivateStars();
            BrakeIce();
            // Without this cancel, a pending loop call could put a thawed, running character back
            // into the ice loop.
            CancelInvoke("InBulletLoopAnim");
            
            DisableCollider();
            RunAnim();
            MoveForTheScreen(3f);
        }
    }

    /// <summary>
    /// Repeats the thaw for a fire collider that was already overlapping when the character froze,
    /// since Enter is not raised again for that collider.
    /// </summary>
    public override void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Fire") && frozen)
        {
            frozen = false;
            PlayStar();
            CancelInvoke("ActivateStars");
            DeactivateStars();
            BrakeIce();
            CancelInvoke("InBulletLoopAnim");
            DisableCollider();
            RunAnim();
            MoveForTheScreen(3f);
        }
    }

    public override void PlayStar()
    {
         base.PlayStar();
        if(starSprite != null)
            starSprite.enabled = false;
    }

    public void InBulletAnim()
    {
        animation.state.SetAnimation(0, "ice", false);
        float durr = animation.state.GetCurrent(0).Animation.Duration;
        // The loop starts when the one-shot clip ends, using the clip's own length.
        Invoke("InBulletLoopAnim", durr);
    }

    public void InBulletLoopAnim()
    {
        animation.state.SetAnimation(0, "ice_idel", true);
    }

    public void IdleAnim()
    {
       animation.state.SetAnimation(0, "Idle", true);
    }

    public void RunAnim()
    {
       animation.state.SetAnimation(0, "run_panic", true);
    }

    public void MoveForTheScreen(float time)
    {
        float toX = OBTAVEL.GetScreen.left - 20;
        transform.DOMoveX(toX, time, false).SetEase(Ease.Linear);
    }

    public void SetInBack()
    {
        RunAnim();
        MoveForTheScreen(3);
        // The back row uses scale 0.8 and the Default sorting layer, the front row uses scale 1
        // and "Obsticle"; the z scale is kept in both.
        transform.localScale = new Vector3(0.8f, 0.8f, transform.localScale.z);
        renderer.sortingLayerName = "Default";
        if(starSprite != null)
            starSprite.sortingLayerName = "Default";
    }
    
    public void SetInFront()
    {
        RunAnim();
        MoveForTheScreen(3);
        transform.localScale = new Vector3(1, 1, transform.localScale.z);
        renderer.sortingLayerName = "Obsticle";
        if(starSprite != null)
            starSprite.sortingLayerName = "Obsticle";
    }
    
}
