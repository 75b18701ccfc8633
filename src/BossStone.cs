/*
 * Stone boss for the playground scene, built on ABossPlayground. A trigger from a tagged
 * projectile counts as a hit when the screen pointer is over an object with this boss's name.
 * Obstacle checks cast a circle to the right to find crowd members that are not frozen and pass
 * each new one to the base class action. Thrown stones come from a pool and start 4 units right
 * and 3 units up from the boss. They fly linearly to a point 2 units above the target, then are
 * moved back to the launch offset and deactivated.
 */
using UnityEngine;
using DG.Tweening;
using OBTAVEL.Audio;
using OBTAVEL.Extensions;
using Doozy.Engine;
using OBTAVEL;
using OBTAVEL.Extensions.RemoteConfig;

public class BossStone : ABossPlayground
{
    public void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag.Equals("Mouses")
            || coll.gameObject.tag.Equals("Scream")
            || coll.gameObject.tag.Equals("Fire")
            || coll.gameObject.tag.Equals("Web")
                 || coll.gameObject.tag.Equals("Liser")
            )
        {
            GameObject underPointer = CheckPoint();
            if (underPointer != null)
            {
                // Matching is by name, not by reference, so any object on layer 18 that shares
                // this object's name also counts.
                if (underPointer.name.Equals(gameObject.name))
                {
                    if (!AudioController.IsSoundPlaying("shot"))
                        AudioController.Play("shot").SetGroup(StreamGroup.FX).SetVolume(0.2f).Start();

                    Hit();
                    Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    splashHit = PoolManager.GetObject("SparksExplosionBigger", point);
                    splashHit = null;
                }
            }
        }
    }

    public override void CheckObstacle()
    {
        // The cast starts 4 units right and 3 units up from the boss, uses radius 5 and unlimited
        // distance, and tests only the "Personage" layer.
        RaycastHit2D hit = Physics2D.CircleCast(new Vector2(transform.position.x + 4f, transform.position.y + 3f), 5, Vector2.right * 2F, Mathf.Infinity, (1 << LayerMask.NameToLayer("Personage")));
        Debug.DrawLine(new Vector3(transform.position.x + 4f, transform.position.y + 3f), hit.point);
        // lastFreezedPers stops the same person from being acted on twice in a row. The person
        // must also carry APersMassovkaPlayground and not be frozen.
        if (hit.collider != null && hit.collider.gameObject.tag.Equals("Massovka") && lastFreezedPers != hit.collider.gameObject && hit.collider.gameObject.GetComponent<APersMassovkaPlayground>() && !hit.collider.gameObject.GetComponent<APersMassovkaPlayground>().frozen)
        {
            lastFreezedPers = hit.collider.gameObject;
            ActionToPersFromMassovka(hit.collider.gameObject);
        }
    }

    private GameObject CheckPoint()
    {
        Vector3 mousePos = Input.mousePosition;
        Vector2 point = Camera.main.ScreenToWorldPoint(mousePos);
        Collider2D[] selectableMouseTargets = Physics2D.OverlapPointAll(point, 1 << 18);
        GameObject underPointer = null;
        if (selectableMouseTargets.Length > 0)
        {
            underPointer = selectableMouseTargets[0].gameObject; 
        }
        return underPointer;
    }

    public override void RotateAndActionBullet(Vector3 target)
    {
        Vector3 launchPos = new Vector3(gameObject.transform.position.x + 4f, gameObject.transform.position.y + 3f);
        GameObject stone = PoolManager.GetObject("Stone_playground", launchPos);
        pointer.transform.position = launchPos;
        Vector3 aimPos = new Vector3(target.x, target.y + 2f, 0);
        pointer.transform.position = aimPos;
        // The pointer ends at the aim position, so direction is launch minus aim. Negating it
        // gives aim minus launch, which turns the stone's right axis toward the target.
        Vector3 direction = launchPos - pointer.transform.position;
        direction = new Vector3(-direction.x, -direction.y, 0);
        stone.transform.right = direction;
        float distance = Vector3.Distance(stone.transform.position, aimPos);
        // Flight time grows with distance. Example: a distance of 10 with bulletSpeed 0.1 gives a
        // 1 s flight.
        float timing = distance * bulletSpeed;
        stone.transform.DOMove(aimPos, timing).SetEase(Ease.Linear).OnComplete(() =>
        {
            // The reset position is worked out from where the boss is when the stone lands, not
            // where it was at launch.
            stone.transform.position = new Vector3(this.gameObject.transform.position.x + 4F, this.gameObject.transform.position.y + 3f);
            stone.SetActive(false);
        });
    }
    
    public override void IdleRandAnim()
    {
        animator.state.ClearTrack(1);
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            animator.state.SetAnimation(0, "idle", true);
        }
        else
        {
            animator.state.SetAnimation(0, "idle_talk", true);
        }
    }

    public override void HitAnim()
    {
        animator.state.SetAnimation(0, "hit_back_top", false);
    }

    public override void IdleAnim()
    {
        animator.state.ClearTrack(1);
        animator.state.SetAnimation(0, "idle", true);
    }

    public override void RunAnim()
    {
        // As with the other walk loops, an animation is set only when it differs from the current
        // one, so a running loop is not restarted.
        if (!animator.state.GetCurrent(0).Animation.Name.Equals("walk - Walk_top"))
        {
            animator.state.SetAnimation(0, "walk - Walk_top", true);
        }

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
