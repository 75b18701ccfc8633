/*
 * Fight behaviour for one hero with a web and a particle weapon, built on AHeroFight's hooks. In
 * all-fight mode, FixedUpdate casts a ray to the right on every physics step. A "Water" hit fires
 * HitAllFight at most once every 0.2 s; any other hit runs a frame counter, and after 50 frames
 * the parent may be returned to position. SetDestroyAll makes the ray destroy every listed boss
 * type it touches until StandUpAndGoFight clears it. Hit tweens the web to the tap point and hides
 * it a second later, and Huk2 runs a timed coroutine that TearOffHuk and OnFinish can stop.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using System;
using System.Collections;
using UnityEngine;

public class SpiderHiroFight : AHeroFight
{
    public GameObject web;

    public ParticleWeapoonAllFight weapoon;

    private Vector3 startWebPosition;

    private GameObject bullet;

    private bool destroyAll;

    private bool startHit;

    private float lastTime;

    /// <summary>
    /// Minimum fixed-time seconds between two raycast-driven HitAllFight calls.
    /// </summary>
    private float timeInterval = 0.2f;

    /// <summary>
    /// Counts Update frames, not seconds, while startTimer is set; 50 frames is about 0.8 s at 60
    /// fps.
    /// </summary>
    private int timer;

    private bool startTimer;

    /// <summary>
    /// Set only when the counter reaches 50; until then a non-water hit can't send the parent back.
    /// </summary>
    private bool canReturn;

    private GameObject hitdestination;

    private GameObject particle;

    private GameObject core;

    /// <summary>
    /// Timeline: the animation starts, the particle spawns at 0.2 s, the core spawns three units
    /// right and two up at 0.6 s and starts moving, and StandBack runs at 0.9 s.
    /// </summary>
    private IEnumerator Huk2Play()
    {
        animatorSkeleton.state.SetAnimation(0, "superhuck_spiderman", false).TimeScale = 1f;
        float duration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
        yield return new WaitForSeconds(0.2f);
        particle = PoolManager.GetObject("BlueInfluence", new Vector3(gameObject.transform.position.x + 2f, gameObject.transform.position.y + 2f, 0f));
        yield return new WaitForSeconds(0.4f);
        core = PoolManager.GetObject("BlueCore", new Vector3(gameObject.transform.position.x + 3f, gameObject.transform.position.y + 2f, 0f));
        core.GetComponent<C_BlueCore_fight>().Move();
        yield return new WaitForSeconds(0.3f);
        StandBack(false);
    }

    private void Start()
    {
        // Seeds the throttle, so the first raycast attack waits a full interval after Start.
        lastTime = Time.fixedTime;
        startWebPosition = web.transform.position;
        IdleAnimState();
    }

    private void Update()
    {
        if (startTimer)
        {
            timer++;
        }
        // Checked even when not counting; StopTimer zeroes the counter, so this fires once per 50
        // counted frames.
        if (timer >= 50)
        {
            StopTimer();
            canReturn = true;
        }
    }


    private void FixedUpdate()
    {
        if (C_Game_Controller.Instance.isAllFight)
        {
        if (gameObject.GetComponentInParent<ColourController>().isStandOnPos)
        {
            // The ray starts three units right and half a unit up from the hero and has unlimited
            // length; the first collider it hits decides the branch.
            RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x + 3f, transform.position.y + 0.5f), Vector2.right);
            if (hit.collider != null)
            {
                if (!destroyAll)
                {
                   // Water cancels any pending return and marks the parent as hitting. With
                   // lastTime 1.0, a step at 1.1 is skipped, and one at 1.22 attacks and moves
                   // lastTime to 1.22.
                   if (hit.collider.gameObject.tag.Equals("Water"))
                   {
                        StopTimer();
                        canReturn = false;
                        gameObject.GetComponentInParent<ColourController>().startHit = true;
                        hitdestination = hit.collider.gameObject;
                        if (Time.fixedTime - lastTime >= timeInterval)
                        {
                            HitAllFight();
                            lastTime = Time.fixedTime;
                      }
                   }
                   else
                   {
                        // The parent is returned only once, because startHit is cleared before
                        // ReturnParentInPosition runs.
                        StartTimer();
                        if (canReturn && gameObject.GetComponentInParent<ColourController>().startHit)
                        {
                            gameObject.GetComponentInParent<ColourController>().startHit = false;
                            ReturnParentInPosition();
                        }
                    }
                }
               if (destroyAll)
                {
                        // Each object hit with one of these tags must carry an
                        // AAllFightBossController.
                        if (hit.collider.gameObject.tag.Equals("Flower") || hit.collider.gameObject.tag.Equals("Lava") || hit.collider.gameObject.tag.Equals("Slime") || hit.collider.gameObject.tag.Equals("Cloud") || hit.collider.gameObject.tag.Equals("Water"))
                        {
                            hit.collider.gameObject.GetComponent<AAllFightBossController>().DestroyHimself();
                      }
                   }
              }
           }
        }
    }

    private void StopTimer()
    {
        timer = 0;
        startTimer = false;
    }

    private void StartTimer()
    {
        startTimer = true;
    }

    public override void SetDestroyAll()
    {
        destroyAll = true;
        // Registers this position as paused; StandUpAndGoFight removes it again.
        AllFightController.Instance.AddPossInPause(IDpos);
    }

    public override void Hit()
    {
        base.Hit();
        // Clears the previous web and particle weapon before restarting them at the new tap.
        StopHit();
        // Blocks restarting the hit animation while one is running; ResetHitState receives the
        // clip length.
        if (!hitInProcess)
        {
            hitInProcess = true;
            animatorSkeleton.state.SetAnimation(0, "hit_spiderman", false);
            hitAnimDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
            ResetHitState(hitAnimDuration);
        }
        // Avoids stacking the same sound when hits come quickly.
        if (!AudioControllerBase.IsSoundPlaying("sp_2"))
        {
            AudioController.PlaySound("sp_2", StreamGroup.FX, 1f, false);
        }
        HeroParticleWeapons.Activate(Fight_Controller.tapPosition.transform, 0.4f, 2f);
        web.gameObject.SetActive(true);
        web.gameObject.transform.DOMove(Fight_Controller.tapPosition.transform.position, 1f);
        // Invoked by name one second later, as the 1 s web tween ends; StopHit hides the web at
        // once instead.
        Invoke("LateDisabledWeb", 1f);
    }

    public override void StopHit()
    {
        HeroParticleWeapons.Deactivate();
        LateDisabledWeb();
    }

    public override void HitAllFight()
    {
        base.HitAllFight();
        if (!AudioControllerBase.IsSoundPlaying("sp_2"))
        {
            AudioController.PlaySound("sp_2", StreamGroup.FX, 1f, false);
        }
        // The particle weapon fires on every call, while the animation is gated by hitInProcess.
        weapoon.Activate(0.5f);
        if (!hitInProcess)
        {
            hitInProcess = true;
            animatorSkeleton.state.SetAnimation(0, "hit_spiderman", false);
           hitAnimDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
            ResetHitState(hitAnimDuration);
        }
    }

    public override void HitBulletAllFight()
    {
        // Calls base.Hit rather than base.HitBulletAllFight, then spawns a pooled bullet just
        // ahead of and above the hero.
        base.Hit();
        bullet = PoolManager.GetObject("BulletSpider", new Vector2(transform.position.x + 0.3f, transform.position.y + 1.4f));
    }

    public override void StandUpAndGoFight()
    {
        if (C_Game_Controller.Instance.isAllFight)
        {
            AllFightController.Instance.DeletePossInPause(IDpos);
            // Only in all-fight mode: un-pauses the position, re-enables dragging on the parent
            // and turns off destroy-all.
            gameObject.GetComponentInParent<DragablePersAllFight>().candrug = true;
            destroyAll = false;
        }
    }

    public void WebOff()
    {
        WebOffMain();
    }

    private void LateDisabledWeb()
    {
        // Snaps the web back to the hero before hiding it, so the next DOMove starts from the
        // hero.
        web.gameObject.transform.position = gameObject.transform.position;
        web.gameObject.SetActive(false);
    }

    public override void Huk2()
    {
        base.Huk2();
        // Allows one Huk2 at a time, and none while auraIsactive, stripInHero or webInHero is set
        // or a stream is active.
        if (!auraIsactive && !hukInProcess && !stripInHero && !webInHero && !Fight_Controller.isStreamActive)
        {
            hukInProcess = true;
            // Started by name so that StopCoroutine("Huk2Play") can stop it.
            StartCoroutine("Huk2Play");
        }
    }

    public override void TearOffHuk()
    {
        // Stopping mid-sequence can leave the spawned particle or core visible, so each is hidden
        // if it exists.
        StopCoroutine("Huk2Play");
        if (particle != null)
        {
            particle.SetActive(false);
        }
        if (core != null)
        {
            core.SetActive(false);
        }
        AudioControllerBase.StopSound("mt_boom_big");
        base.TearOffHuk();
    }

    public override void OnFinish()
    {
        StopCoroutine("Huk2Play");
        StopAllCoroutines();
        // Also drops any pending LateDisabledWeb invoke.
        CancelInvoke();
        base.OnFinish();
    }
}
