using System;
using DG.Tweening;
using OBTAVEL;
using UnityEngine;
using OBTAVEL.Audio;

/// <summary>
/// Takes hits from attack-tagged triggers only when the pointer is over this object. Hatch and
/// valve triggers are opened instead of hurting it.
/// </summary>
public class WaterBoss : ABossPlayground {
    public void OnTriggerEnter2D(Collider2D coll) {
        if (coll.gameObject.tag.Equals("Mouses") || coll.gameObject.tag.Equals("Scream") || coll.gameObject.tag.Equals("Fire") || coll.gameObject.tag.Equals("Web") || coll.gameObject.tag.Equals("Liser"))
        {
            // The hit counts only if the first collider under the pointer has the same name as
            // this object. A different object with the same name also passes.
            GameObject gameObject = this.CheckPoint();
            if (gameObject != null && gameObject.gameObject.name.Equals(this.gameObject.name))
            {
                // Skips the sound while it is already playing, so rapid hits don't stack "shot".
                bool flag = !AudioControllerBase.IsSoundPlaying("shot");
                if (flag)
                {
                    AudioControllerBase.Play("shot").SetGroup(StreamGroup.FX).SetVolume(0.2f).Start();
                }
                this.Hit();
                Vector2 vector = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Sparks spawn at the pointer position, not at the contact point. The reference is
                // then dropped.
                this.splashHit = PoolManager.GetObject("SparksExplosionBigger", vector);
                this.splashHit = null;
            }
        }
        else if (coll.gameObject.tag.Equals("Luk") || coll.gameObject.tag.Equals("Kran"))
        {
            // An object may carry LukScript, KranScript or both, and each one present gets opened.
            bool flag4 = coll.gameObject.GetComponent<LukScript>();
            if (flag4)
            {
                coll.gameObject.GetComponent<LukScript>().OpenDelay();
            }
            bool flag5 = coll.gameObject.GetComponent<KranScript>();
            if (flag5)
            {
                coll.gameObject.GetComponent<KranScript>().OpenDelay();
            }
        }
    }

    private GameObject CheckPoint() {
        Vector3 mousePosition = Input.mousePosition;
        Vector2 point = Camera.main.ScreenToWorldPoint(mousePosition);
        // 262144 is 1 << 18, so only layer 18 is tested. With no hit, this returns null.
        Collider2D[] array = Physics2D.OverlapPointAll(point, 262144);
        GameObject result = null;
        bool flag = array.Length > 0;
        if (flag)
        {
            result = array[0].gameObject;
        }
        return result;
    }

    public override void CheckObstacle() {
        var hit = Physics2D.CircleCast(new Vector2(transform.position.x + 2f, transform.position.y + 3f), 5f, Vector2.right, Mathf.Infinity, 1 << LayerMask.NameToLayer("Personage"));
        Debug.DrawLine(new Vector3(transform.position.x + 2, transform.position.y + 3), hit.point);
        if (hit.collider != null && hit.collider.gameObject.tag.Equals("Massovka")) {
            // lastFreezedPers stops the same crowd member being hit on every frame. It can only be
            // hit again after another one has been hit.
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

        GameObject res = PoolManager.GetObject("Sosulka_stream", posForBullet);

        pointer.transform.position = posForBullet;
        Vector3 posTarget = new Vector3(target.x, target.y - 2, 0);
        pointer.transform.position = posTarget;
        // Negating (spawn - target) points the stream from the spawn toward a spot 2 units below
        // the target.
        Vector3 a = posForBullet - pointer.transform.position;
        a = new Vector3(-a.x, -a.y, 0);

        res.transform.right = a;

        waterStream.SetActive(true);
        waterStream.transform.right = a;

        Invoke("DelayDisableStream", 0.5f);

        // bulletSpeed acts as seconds per unit. A distance of 5 with bulletSpeed 0.2 gives 1 s.
        // Distance is measured to the lowered point, but the tween ends at the target's own
        // height.
        float dist = Vector3.Distance(res.transform.position, posTarget);
        float duration = dist * bulletSpeed;
        res.transform.DOMove(new Vector3(posTarget.x, posTarget.y + 2, 0), duration).SetEase(Ease.Linear);
    }

    public override void IdleRandAnim() {
        // Clearing track 1 removes the walk_bottom layer so it doesn't play under idle.
        animator.state.ClearTrack(1);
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
        // Animations are only set when they differ, so the walk doesn't restart on each call.
        // Track 0 must already have an entry.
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
