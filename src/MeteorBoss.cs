/*
 * Specialises the playground boss for the meteor level by overriding the base class's target
 * search, shot and Spine animation hooks. The fields it uses (hit, lastFreezedPers, splashHit,
 * pointer, waterStream, bulletSpeed, animator) and the calls Hit, ActionToPersFromMassovka and
 * DelayDisableStream are not defined here, so they come from ABossPlayground. CheckObstacle picks
 * a crowd character and hands it on, and RotateAndActionBullet fires a pooled stream at a point.
 * OnTriggerEnter2D counts a hit only while the pointer is over this boss. The walk uses track 0
 * for the top body and track 1 for the legs, so the idle states clear track 1.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

public class MeteorBoss : ABossPlayground
{
    public override void CheckObstacle()
    {
        // Only bit 14 is set, so the cast sees colliders on layer 14 alone.
        int layerMask = 1 << 14;
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        // The ray keeps its start at the view centre, but its direction is replaced, so the sweep
        // goes up and to the right rather than into the screen.
        ray.direction = new Vector3(1, 1, 0);
        // The radius of 15 is much larger than the length of 5, so the sweep mostly catches
        // whatever lies near the start point. The result lands in the shared hit field; on a miss
        // its collider is null, which the next check tests.
        Physics.SphereCast(ray, 15f, out hit, 5f, layerMask);
        Debug.DrawLine(ray.origin, hit.point);
        if (hit.collider != null)
        {
            // Skipping lastFreezedPers keeps the boss from picking the same character twice in a
            // row, and the frozen check skips characters already frozen.
            if (hit.collider.gameObject.tag.Equals("Massovka") && lastFreezedPers != hit.collider.gameObject)
            {
                if (hit.collider.gameObject.GetComponent<APersMassovkaPlayground>() != null && !hit.collider.gameObject.GetComponent<APersMassovkaPlayground>().frozen)
                {
                    lastFreezedPers = hit.collider.gameObject;
                    ActionToPersFromMassovka(hit.collider.gameObject);
                }
            }
        }
    }

    public void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag.Equals("Mouses") || coll.gameObject.tag.Equals("Scream") || coll.gameObject.tag.Equals("Fire") || coll.gameObject.tag.Equals("Web") || coll.gameObject.tag.Equals("Liser"))
        {
            // The trigger alone is not enough. The hit counts only if the first layer-18 collider
            // under the mouse belongs to an object with the same name as this boss.
            GameObject underPointer = CheckPoint();
            if (underPointer != null)
            {
                if (underPointer.name.Equals(this.gameObject.name))
                {
                    // The shot sound starts only if it is not already playing, so rapid hits do
                    // not stack copies.
                    if (!OBTAVEL.Audio.AudioControllerBase.IsSoundPlaying("shot"))
                    {
                        OBTAVEL.Audio.AudioControllerBase.Play("shot").SetGroup(OBTAVEL.StreamGroup.FX).SetVolume(0.2f).Start();
                    }
                    Hit();
                    Vector2 mousepos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    // The sparks come from the pool at the mouse's world point, and the reference
                    // is cleared at once, so nothing here tracks that object.
                    splashHit = PoolManager.GetObject("SparksExplosionBigger", mousepos);
                    splashHit = null;

                }
            }
        }
    }

    GameObject CheckPoint()
    {

        Vector3 mousePos = Input.mousePosition;
        Vector2 point = Camera.main.ScreenToWorldPoint(mousePos);
        // Checks layer 18 only. When nothing on that layer is under the pointer, the method
        // returns null.
        Collider2D[] targets = Physics2D.OverlapPointAll(point, 1 << 18);
        GameObject underPointer = null;
        if (targets.Length > 0)
        {            
            underPointer = targets[0].gameObject;
        }
        return underPointer;
    }

    public override void RotateAndActionBullet(Vector3 target)
    {
        if (!OBTAVEL.Audio.AudioControllerBase.IsSoundPlaying("FireShoot-remade"))
        {
            OBTAVEL.Audio.AudioControllerBase.Play("FireShoot-remade").SetGroup(OBTAVEL.StreamGroup.FX).Loop().Start();
        }
        // The muzzle sits 4 units right of and 3 above the boss's pivot, with z at 0.
        Vector3 muzzlePos = new Vector3(this.gameObject.transform.position.x + 4, this.gameObject.transform.position.y + 3);

        GameObject stream = PoolManager.GetObject("Sosulka_stream3D", muzzlePos);
        stream.transform.position = muzzlePos;

        pointer.transform.position = muzzlePos;
        Vector3 targetPos = new Vector3(target.x, target.y, 0);
        pointer.transform.position = targetPos;
        // The pointer is moved to the target only so its position can be read back. relative ends
        // up as target minus muzzle: a muzzle at (4,3) and a target at (10,5) give (6,2), the
        // direction the stream's right axis turns to.
        Vector3 relative = muzzlePos - pointer.transform.position;
        relative = new Vector3(-relative.x, -relative.y, 0);

        stream.transform.right = relative;

        waterStream.SetActive(true);
        waterStream.transform.right = relative;
        // The waterStream is left on, and DelayDisableStream is scheduled for one second later.
        Invoke("DelayDisableStream", 1);

        float distance = Vector3.Distance(stream.transform.position, targetPos);
        // bulletSpeed acts as seconds per unit: a 10-unit shot with bulletSpeed 0.05 takes 0.5 s.
        float time = distance * bulletSpeed;

        stream.transform.DOMove(targetPos, time).SetEase(Ease.Linear).OnComplete(() =>
        {
            // On arrival the stream is put back at the muzzle and deactivated.
            stream.transform.position = muzzlePos;
            stream.SetActive(false);
        });
    }



    public override void IdleRandAnim()
    {
        // Clearing track 1 stops the walking legs from layering over the idle.
        animator.state.ClearTrack(1);
        // Integer Random.Range(0, 2) returns 0 or 1, so the two idles are equally likely.
        if (Random.Range(0, 2) == 0)
        {
            animator.state.SetAnimation(0, "idel2", true);
        }
        else
        {
            animator.state.SetAnimation(0, "talk", true);
        }
    }

    public override void HitAnim()
    {
        animator.state.SetAnimation(0, "hit_back_top", false);
    }

    public override void IdleAnim()
    {
        animator.state.ClearTrack(1);
        animator.state.SetAnimation(0, "idel3", true);
    }

    public override void RunAnim()
    {
        // The walk restarts only when a different animation is on track 0, so a running loop is
        // not reset on every call. This reads track 0 without a null check, so it assumes track 0
        // already holds an animation.
        if (!animator.state.GetCurrent(0).Animation.Name.Equals("walk - Walk_top"))
        {
            animator.state.SetAnimation(0, "walk - Walk_top", true);
        }
        // Track 1 may be empty after IdleAnim or IdleRandAnim cleared it, so null is handled
        // before its name is read.
        if (animator.state.GetCurrent(1) != null)
        {
            if (!animator.state.GetCurrent(1).Animation.Name.Equals("walk - walk_bottom"))
            {
                animator.state.SetAnimation(1, "walk - walk_bottom", true);
            }
        }
        else
        {
            animator.state.SetAnimation(1, "walk - walk_bottom", true);            
        }
    }
}
