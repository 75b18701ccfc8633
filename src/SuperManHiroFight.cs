/*
 * Controls a hero's fight behaviour: a laser attack on tap, automatic hits in the all-fight mode,
 * a timed special move and the bullet attack. In all-fight mode, FixedUpdate casts a ray to the
 * right each physics step. When the ray hits a "Cloud" target it attacks at most every 0.2
 * seconds. When it hits nothing of that kind, a 70-frame count starts, and at its end the hero
 * returns to position. In destroy-all mode, any target the ray hits that carries one of five tags
 * is told to destroy itself. One-second coroutine timers return tap hits and special moves to
 * idle, and each new tap restarts the timer.
 */
using System.Collections;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using Spine.Unity;
using UnityEngine;

[DisallowMultipleComponent]
public class SuperManHiroFight : AHeroFight
{

    public SpriteRenderer eyes;
    public GameObject laser;
    Vector3 startLaserPosition;
   
    GameObject bullet;
    bool destroyAll;

    float lastTime;

    int timer;
    bool startTimer;
    bool canReturn;
    DragablePersAllFight drag;
    GameObject hitdestination;
    GameObject particle;
    GameObject particle2;
    private int timer2;
    private float timeInterval = 0.2f;
    private int timeHit = 1; 

    /// <summary>
    /// Timing for an animation of duration d: rings appear at 0.3 s, the hit wave at d - 0.2 and
    /// the move ends at d + 0.3. For d = 2 that is 0.3, 1.8 and 2.3 seconds.
    /// </summary>
    private IEnumerator Huk2Play()
    {
        animatorSkeleton.state.SetAnimation(0, "superhuck_superman2", false).TimeScale = 1f;
        var time = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
        yield return new WaitForSeconds(0.3f);
        particle = PoolManager.GetObject("Rings", new Vector3(gameObject.transform.position.x,
                gameObject.transform.position.y + 2.0f));
        yield return new WaitForSeconds(time - 0.5f);
        particle2 = PoolManager.GetObject("HitWave", new Vector3(gameObject.transform.position.x + 0.5f,
                                     gameObject.transform.position.y));
        yield return new WaitForSeconds(0.5f);
        StandBack(false);
        Attack2Finished();
    }
    
    private IEnumerator Timer()
    {
        // With timeHit at 1, this waits about one second before resetting the hit state. Hit
        // restarts it, so repeated taps keep the idle-hit loop going.
        while (timer2 != timeHit)
        {
            timer2++;
            yield return new WaitForSeconds(1);
        }

        timer2 = 0;
        ResetHitState(hitAnimDuration);
    }
    // Use this for initialization
    void Start()
    {
        drag = gameObject.GetComponent<DragablePersAllFight>();
        lastTime = Time.fixedTime;
        startLaserPosition = laser.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (startTimer)
        {
            // Counts frames, not seconds. At 60 fps, reaching 70 takes about 1.2 s without a cloud
            // in the ray before the hero may return.
            timer++;
        }
        if (timer >= 70)
        {
            StopTimer();
            canReturn = true;
        }
    }

    void FixedUpdate()
    {
        if (C_Game_Controller.Instance.isAllFight)
        {
            if (gameObject.GetComponentInParent<ColourController>().isStandOnPos)
            {
                // The ray starts 3 units right of and 0.5 above the hero and points right, so
                // targets closer than that are not seen.
                RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x + 3, transform.position.y + 0.5f), Vector2.right);
                if (hit.collider != null)
                {
                    if (!destroyAll)
                    {
                        if (hit.collider.gameObject.tag.Equals("Cloud"))
                        {
                            StopTimer();
                            canReturn = false;
                            gameObject.GetComponentInParent<ColourController>().startHit = true;
                            hitdestination = hit.collider.gameObject;
                            // Rate limit: a hit fires only once 0.2 s have passed since the last
                            // one.
                            if (Time.fixedTime - lastTime >= timeInterval)
                            {
                                HitAllFight();
                                lastTime = Time.fixedTime;
                            }
                        }
                        else
                        {
                            StartTimer();
                            // Returns only after the 70-frame count and only if a hit had started,
                            // so a short gap between clouds does not pull the hero back.
                            if (canReturn && gameObject.GetComponentInParent<ColourController>().startHit)
                            {
                                gameObject.GetComponentInParent<ColourController>().startHit = false;
                                ReturnParentInPosition();
                            }
                        }
                    }

                    if (destroyAll)
                    {
                        if (hit.collider.gameObject.tag.Equals("Flower") || hit.collider.gameObject.tag.Equals("Lava") || hit.collider.gameObject.tag.Equals("Slime") || hit.collider.gameObject.tag.Equals("Cloud") || hit.collider.gameObject.tag.Equals("Water"))
                        {
                            hit.collider.gameObject.GetComponent<AAllFightBossController>().DestroyHimself();
                        }
                    }
                }
            }
        }
    }

    void OpenEyes()
    {
        if (eyes)
        {
            // Hides the eyes sprite, and does nothing if none is assigned.
            eyes.enabled = false;
        }
    }

    void StopTimer()
    {
        timer = 0;
        startTimer = false;
    }

    void StartTimer()
    {
        startTimer = true;
    }

    public override void SetDestroyAll()
    {
        destroyAll = true;
        // Registers this position as paused; StandUpAndGoFight removes it and turns destroy-all
        // off again.
        AllFightController.Instance.AddPossInPause(IDpos);
    }

    public override void Hit()
    {
        //stop other Hits
        StopHit();

        StopCoroutine("Timer");
        timer2 = 0;
        // Sets the looping idle-hit animation only when it is not already playing, so rapid taps
        // do not restart it from the first frame.
        if (animatorSkeleton.state.GetCurrent(0) != null)
        {
            if (!animatorSkeleton.state.GetCurrent(0).Animation.Name.Equals("hit_superman_idel"))
            {
                animatorSkeleton.state.SetAnimation(0, "hit_superman_idel", true);
            }
        }
        else
        {
            animatorSkeleton.state.SetAnimation(0, "hit_superman_idel", true);
        }
        StartCoroutine("Timer");
        if (!AudioControllerBase.IsSoundPlaying("su_2"))
        {
            AudioController.PlaySound("su_2");

        }
        //hit particle
        HeroParticleWeapons.Activate(Fight_Controller.tapPosition.transform, 0.4f, 1.7f);
        //laser
        laser.gameObject.SetActive(true);
        // The laser flies toward the tap for 1 s, but LateDisabledLaser hides it and resets it
        // after 0.4 s.
        laser.gameObject.transform.DOMove(Fight_Controller.tapPosition.transform.position, 1.0f);
        Invoke("LateDisabledLaser", 0.4f);
    }

    //приостановка действий
    public override void StopHit()
    {
        StopCoroutine("Timer");
        HeroParticleWeapons.Deactivate();
        LateDisabledLaser();
    }


    public override void HitAllFight()
    {
        base.HitAllFight();
        if (!AudioControllerBase.IsSoundPlaying("su_2"))
        {
            AudioController.PlaySound("su_2");

        }
        HeroParticleWeapons.Activate(hitdestination.transform, 0.5f, 0.7f);
        // hitInProcess keeps repeated calls from restarting the hit animation until ResetHitState
        // runs after the animation's duration.
        if (!hitInProcess)
        {
            hitInProcess = true;
            animatorSkeleton.state.SetAnimation(0, "hit_superman", false);
            hitAnimDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
            ResetHitState(hitAnimDuration);
        }
    }

    public override void HitBulletAllFight()
    {
        base.Hit();
        //produce bullet
        bullet = PoolManager.GetObject("BulletSuper", new Vector2(transform.position.x + 0.3f, transform.position.y + 1.4f));
    }

    public void WebOff()
    {
        WebOffMain();
    }

    public override void StandUpAndGoFight()
    {
        if (C_Game_Controller.Instance.isAllFight)
        {
            AllFightController.Instance.DeletePossInPause(IDpos);
            gameObject.GetComponentInParent<DragablePersAllFight>().candrug = true;
            destroyAll = false;
        }
    }

    void LateDisabledLaser()
    {
        OpenEyes();
        // The laser's flight and an earlier tap's pending hide end here, so they do not reach a
        // new one.
        CancelInvoke("LateDisabledLaser");
        laser.gameObject.transform.DOKill();
        // Parks the laser on the hero so the next shot starts from there.
        laser.gameObject.transform.position = gameObject.transform.position;
        laser.gameObject.SetActive(false);
    }

    public override void Huk2()
    {
        base.Huk2();
        // The move starts only when no aura, special move, strip, web or stream is active;
        // hukInProcess blocks re-entry.
        if (!auraIsactive && !hukInProcess && !stripInHero && !webInHero && !Fight_Controller.isStreamActive)
        {
            hukInProcess = true;
            StartCoroutine("Huk2Play");
        }
    }

    public override void TearOffHuk()
    {
        StopCoroutine("Timer");
        StopCoroutine("Huk2Play");
        // Pooled effects from an interrupted move are hidden; a null check covers moves cut off
        // before they were spawned.
        if (particle != null)
        {
            particle.SetActive(false);
        }
        if (particle2 != null)
        {
            particle2.SetActive(false);
        }
        AudioControllerBase.StopSound("mt_boom_big");
        base.TearOffHuk();
    }

    public override void OnFinish()
    {
        // StopAllCoroutines already covers Huk2Play and Timer, and CancelInvoke clears any pending
        // laser hide.
        StopCoroutine("Huk2Play");
        StopAllCoroutines();
        CancelInvoke();
        base.OnFinish();
    }
}
