/*
 * Handles 2D trigger contacts for a boss. Attack tags count as a hit only when the pointer is over
 * a layer-18 collider bearing this object's name, while Luk and Kran tags get their delayed open
 * call. It also casts ahead for unfrozen Massovka characters and fires a stream projectile at a
 * target. It drives Spine animations on track 0 for the body and track 1 for the walk's bottom
 * layer.
 */
using System;
using DG.Tweening;
using OBTAVEL;
using UnityEngine;
using OBTAVEL.Audio;

public class WaterBoss : ABossPlayground {
    public void OnTriggerEnter2D(Collider2D coll) {
        if (coll.gameObject.tag.Equals("Mouses") || coll.gameObject.tag.Equals("Scream") || coll.gameObject.tag.Equals("Fire") || coll.gameObject.tag.Equals("Web") || coll.gameObject.tag.Equals("Liser"))
        {
            GameObject underPointer = this.CheckPoint();
            // Matching is by name, so any layer-18 object sharing this boss's name also counts.
            if (underPointer != null && underPointer.name.Equals(this.gameObject.name))
            {
                // Skips a new "shot" while one is still playing, so rapid hits don't stack the
                // sound.
                if (!AudioControllerBase.IsSoundPlaying("shot"))
                {
                    AudioControllerBase.Play("shot").SetGroup(StreamGroup.FX).SetVolume(0.2f).Start();
                }
                this.Hit();
                // Sparks spawn at the pointer's world position, not at the colliding object.
                Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                this.splashHit = PoolManager.GetObject("SparksExplosionBigger", point);
                this.splashHit = null;
            }
        }
        else if (coll.gameObject.tag.Equals("Luk") || coll.gameObject.tag.Equals("Kran"))
        {
            // An object may carry both components; each one present is told to open.
            if (coll.gameObject.GetComponent<LukScript>())
            {
                coll.gameObject.GetComponent<LukScript>().OpenDelay();
            }
            if (coll.gameObject.GetComponent<KranScript>())
            {
                coll.gameObject.GetComponent<KranScript>().OpenDelay();
            }
        }
    }

    private GameObject CheckPoint() {
        Vector3 mousePosition = Input.mousePosition;
        Vector2 point = Camera.main.ScreenToWorldPoint(mousePosition);
        // Only layer 18 is tested. With no hit, this returns null.
        Collider2D[] targets = Physics2D.OverlapPointAll(point, 1 << 18);
        GameObject underPointer = null;
        if (targets.Length > 0)
        {
            underPointer = targets[0].gameObject;
        }
        return underPointer;
    }

    public override void CheckObstacle() {
        // Casts a radius-5 circle rightward with no distance limit, from 2 units right and 3 up of
        // the boss, against the Personage layer only.
        var hit = Physics2D.CircleCast(new Vector2(transform.position.x + 2f, transform.position.y + 3f), 5f, Vector2.right, Mathf.Infinity, 1 << LayerMask.NameToLayer("Personage"));
        Debug.DrawLine(new Vector3(transform.position.x + 2, transform.position.y + 3), hit.point);
        if (hit.collider != null && hit.collider.gameObject.tag.Equals("Massovka")) {
            // lastFreezedPers keeps the same character from being acted on twice in a row; a
            // different unfrozen one replaces it.
            if (lastFreezedPers != hit.collider.gameObject) {
                if (hit.collider.gameObject.GetComponent<APersMassovkaPlayground>() && hit.collider.gameObject.GetComponent<APersMassovkaPlayground>().frozen == false) {
                    lastFreezedPers = hit.collider.gameObject;
                    ActionToPersFromMassovka(hit.collider.gameObject);
                }
            }
        }
    }

    public override void RotateAndActionBullet(Vector3 target) {
        AudioControllerBase.Play("FireShoot-remade").SetGroup(StreamGroup.FX).Loop(true).Start();
        Vector3 posForBullet = new Vector3(gameObject.transform.position.x + 4, gameObject.transform.position.y + 3);

        GameObject bullet = PoolManager.GetObject("Sosulka_stream", posForBullet);

        pointer.transform.position = posForBullet;
        Vector3 posTarget = new Vector3(target.x, target.y - 2, 0);
        pointer.transform.position = posTarget;
        // pointer ends at the aim point, so the negated difference runs from the muzzle to a spot
        // 2 units below the target.
        Vector3 direction = posForBullet - pointer.transform.position;
        direction = new Vector3(-direction.x, -direction.y, 0);

        bullet.transform.right = direction;

        waterStream.SetActive(true);
        waterStream.transform.right = direction;

        Invoke("DelayDisableStream", 0.5f);

        // Example: boss at (0,0) and target (10,5) give muzzle (4,3), aim point (10,3), distance 6
        // and duration 6 × bulletSpeed; the bullet then tweens to (10,5) while facing along (6,0).
        float distance = Vector3.Distance(bullet.transform.position, posTarget);
        float duration = distance * bulletSpeed;
        bullet.transform.DOMove(new Vector3(posTarget.x, posTarget.y + 2, 0), duration).SetEase(Ease.Linear);
    }

    public override void IdleRandAnim() {
        animator.state.ClearTrack(1);
        // Integer Random.Range excludes the upper bound, so idle and talk each have a one-in-two
        // chance.
        if (UnityEngine.Random.Range(0, 2) == 0)
            animator.state.SetAnimation(0, "idel", true);
        else animator.state.SetAnimation(0, "talk", true);
    }

    public override void HitAnim() {
        animator.state.SetAnimation(0, "hit_backe", false);
    }

    public override void IdleAnim() {
        animator.state.ClearTrack(1);
        animator.state.SetAnimation(0, "idel", true);
    }

    public override void RunAnim() {
        // Restarting only when a different animation is playing keeps the looping walk from
        // resetting on every call.
        if (!animator.state.GetCurrent(0).Animation.Name.Equals("walk - Walk_top")) {
            animator.state.SetAnimation(0, "walk - Walk_top", true);
        }
        if (animator.state.GetCurrent(1) != null) {
            if (!animator.state.GetCurrent(1).Animation.Name.Equals("walk_bottom")) {
                animator.state.SetAnimation(1, "walk_bottom", true);
            }
        } else animator.state.SetAnimation(1, "walk_bottom", true);
    }
}
