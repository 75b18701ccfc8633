/*
 * Drives a boss character that follows the hero's go and stop events. While running it plays walk
 * animations on tracks 0 and 1, and when stopped it plays a random idle with its x scale mirrored.
 * A collision with a tagged projectile counts as a hit only if the screen pointer is over a layer
 * 18 object named "Lava Monster". The hit plays a sound, a reaction animation and a pooled spark
 * effect, then returns to walking or idling. When boss time starts the boss sets finish, stays
 * idle, stays mirrored and ignores later hits and movement events.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using OBTAVEL.Extensions;
using Spine.Unity;
using UnityEngine;

public class Boss : MonoBehaviour
{
    public SkeletonAnimation animator;

    public delegate void CallBack();

    public static event CallBack OutOfScreen;
    public static event CallBack OnDie;

    private GameObject splashHit;

    /// <summary>
    /// StopAfterFinish sets this flag. Once it is true, RunAnim, Hit, Stop, Go and collisions do
    /// nothing.
    /// </summary>
    private bool finish;

    public Transform base_holder;
    public Transform paralax_holder;

    /// <summary>
    /// Idle reads this flag after a hit animation to choose between the walk loop and a random
    /// idle.
    /// </summary>
    private bool isRunning = true;
    private float speed = 4f;
    private Transform transf;

    private GameObject obstacle;

    private void Awake()
    {
        transf = GetComponent<Transform>();
    }

    private void SetHolder(bool is_base)
    {
        // Start always calls this with true, which parents the boss under base_holder.
        this.transform.SetParent(is_base ? base_holder : paralax_holder);
    }

    private void Start()
    {
        SetHolder(true);
        RunAnim();
    }

    private void OnEnable()
    {
        PersonageHero.Go += Go;
        PersonageHero.Stop += Stop;
        PlaygroundController.BossTime += ShowTime;
    }

    private void OnDisable()
    {
        PersonageHero.Go -= Go;
        PersonageHero.Stop -= Stop;
        PlaygroundController.BossTime -= ShowTime;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (!finish)
        {
            // The device vibrates on every collision before finish, even when the tag check below
            // fails.
            Vibration.Vibrate(30);

            if (collision.gameObject.tag.Equals("Mouses")
                || collision.gameObject.tag.Equals("Scream")
                || collision.gameObject.tag.Equals("Fire")
                || collision.gameObject.tag.Equals("Web")
                    || collision.gameObject.tag.Equals("Liser")
                )
            {
                // A hit needs both a collision and the pointer resting over the named object on
                // layer 18.
                GameObject underPointer = CheckPoint();
                if (underPointer != null)
                {
                    if (underPointer.name.Equals("Lava Monster"))
                    {
                        if (!AudioController.IsSoundPlaying("shot"))
                            AudioController.Play("shot").SetGroup(StreamGroup.FX).SetVolume(0.2f).Start();

                        Hit();
                        Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        // The pooled splash appears at the pointer's world position. The reference
                        // is dropped right away, so the pool keeps control of the object.
                        splashHit = PoolManager.GetObject("SparksExplosionBigger", point);
                        splashHit = null;
                    }
                }
            }
        }
    }

    private GameObject CheckPoint()
    {
        Vector3 mousePos = Input.mousePosition;
        Vector2 point = Camera.main.ScreenToWorldPoint(mousePos);
        // The mask 1 << 18 limits the overlap test to layer 18. The first collider returned is
        // used, and null is returned when nothing overlaps.
        Collider2D[] selectableMouseTargets = Physics2D.OverlapPointAll(point, 1 << 18);
        GameObject underPointer = null;
        if (selectableMouseTargets.Length > 0)
        {
            underPointer = selectableMouseTargets[0].gameObject;
        }
        return underPointer;
    }

    public void RunAnim()
    {
        if (!finish)
        {
            // Each track is reset only when a different animation is on it, so a walk loop already
            // playing is not restarted. Track 0 is assumed to have a current entry; track 1 is
            // checked for null first.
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

    public void IdleRandAnim()
    {
        // Clearing track 1 removes the lower-body walk layer, so the idle animation on track 0
        // plays alone.
        animator.state.ClearTrack(1);
        if (Random.Range(0, 2) == 0)
        {
            animator.state.SetAnimation(0, "idel2", true);
        }
        else
        {
            animator.state.SetAnimation(0, "talk", true);
        }
    }

    private void Hit()
    {
        if (!finish)
        {
            // Each hit cancels the pending Idle and schedules a new one after the full hit
            // animation. Example: with a 0.5 s hit clip, the walk or idle resumes 0.5 s after the
            // last hit.
            CancelInvoke("Idle");
            animator.state.SetAnimation(0, "hit_back_top", false);
            float duration = animator.state.GetCurrent(0).Animation.Duration;
            Invoke("Idle", duration);
        }
    }

    private void Idle()
    {
        if (isRunning)
        {
            RunAnim();
        }
        else
        {
            IdleRandAnim();
        }
    }

    private void StopAfterFinish()
    {
        finish = true;
        // Only Go is unsubscribed. Stop stays subscribed but does nothing, because finish is now
        // true.
        PersonageHero.Go -= Go;
        CancelInvoke("Idle");
        animator.state.ClearTrack(1);
        animator.state.SetAnimation(0, "idel", true);

        // The x scale is flipped only while it is positive, so calling this again keeps it
        // negative.
        if (transf.localScale.x > 0)
        {
            transf.localScale = new Vector3(transf.localScale.x * -1, transf.localScale.y, transf.localScale.z);
        }
    }

    private void Stop()
    {
        if (!finish)
        {
            // The isRunning guard means repeated Stop events do not restart the idle animation.
            if (isRunning)
            {
                CancelInvoke("Idle");
                animator.state.ClearTrack(1);
                IdleRandAnim();
                isRunning = false;
            }
            if (transf.localScale.x > 0)
            {
                transf.localScale = new Vector3(transf.localScale.x * -1, transf.localScale.y, transf.localScale.z);
            }
        }
    }

    private void Go()
    {
        if (!finish)
        {
            if (!isRunning)
            {
                CancelInvoke("Idle");
                RunAnim();
                isRunning = true;
            }

            // Go restores a positive x scale, undoing the mirroring done by Stop.
            if (transf.localScale.x < 0)
            {
                transf.localScale = new Vector3(transf.localScale.x * -1, transf.localScale.y, transf.localScale.z);
            }
        }
    }

    private void ShowTime()
    {
        StopAfterFinish();
    }
}
