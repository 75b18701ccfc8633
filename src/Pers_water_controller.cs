/*
 * Washes a crowd character off when an icicle trigger hits it. The wash clip plays, its loop
 * starts at half the clip's length, and the character slides right, returning itself to the pool
 * once it is well past the right edge.
 */
using DG.Tweening;
using UnityEngine;

public class Pers_water_controller : APersMassovkaPlayground
{
    public GameObject washOffParticle;

    public override void Update()
    {
        // Five units past the right edge; WashOff targets ten, so the object goes back to the pool
        // before that tween ends. If mainPool is unset, nothing happens.
        if (transform.position.x > OBTAVEL.GetScreen.right + 5)
        {
            if (mainPool)
            {
                gameObject.transform.SetParent(mainPool.transform);
                gameObject.SetActive(false);
            }
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // The particle is hidden on each enable, so a reused object starts without it.
        washOffParticle.SetActive(false);
    }

    public override void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag.Equals("Sosulka"))
        {
            frozen = true;
            washOffParticle.SetActive(true);
            InBulletAnim();
            coll.gameObject.SetActive(false);
        }
    }

    public override void InBulletAnim()
    {
        animation.state.SetAnimation(0, "washOff", false);
        float duration = animation.state.GetCurrent(0).Animation.Duration;
        Invoke("InBulletLoopAnim", duration * 0.5f);
    }

    public override void InBulletLoopAnim()
    {
        animation.state.SetAnimation(0, "washOff_idel", true);
        WashOff();
    }

    public override void OnTimeFinished()
    {
       base.OnTimeFinished();
        washOffParticle.SetActive(false);
        // Cancels every pending Invoke on this component, including a scheduled loop clip and the
        // slide that follows it.
        CancelInvoke();
    }
    
    public void WashOff()
    {
        float targetX = OBTAVEL.GetScreen.right + 10;
        transf.DOMoveX(targetX, 4f).SetEase(Ease.Linear);
    }
}
