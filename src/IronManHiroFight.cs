/*
 * Runs one fighting hero's attacks. A tap hit plays the Spine hit clip and flies a fire object to
 * the tap point, hiding it after one second. In all-fight mode, FixedUpdate casts a ray to the
 * right on every physics step while the hero stands on its position. A "Flower" in line triggers
 * HitAllFight at most every 0.2 s; after SetDestroyAll, any of five boss tags is destroyed
 * instead. A frame counter driven by Update decides when the hero, having lost its Flower, may be
 * returned by ReturnParentInPosition. Huk2 starts a coroutine that throws pooled fireballs, and
 * TearOffHuk and OnFinish stop it and hide every active FireBall.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class IronManHiroFight : AHeroFight
{
    public GameObject fire;
    public ParticleWeapoonAllFight weapoon;
    public GameObject[] footFires;
    public Transform leftHandPos, rightHandPos;
    Vector3 startFirePosition;
    /// <summary>
    /// Minimum fixed-time gap between two HitAllFight calls from FixedUpdate, measured as
    /// Time.fixedTime - lastTime.
    /// </summary>
    private float timeInterval = 0.2f;
    private float superHitInterval = 0.1f;
    private GameObject bullet;
    private bool destroyAll;
    private bool startHit;
    private float lastTime;
    /// <summary>
    /// Counts Update frames, not seconds, while startTimer is set; at 50 frames it resets and sets
    /// canReturn, so the delay is about 0.83 s at 60 fps.
    /// </summary>
    private int timer;
    private bool startTimer;
    private bool canReturn;
    private DragablePersAllFight drag;
    private GameObject hitdestination;
    WaitForSeconds waiter = new WaitForSeconds(0.1f);
    GameObject ball;

    /// <summary>
    /// After 0.5 s it alternates left and right hand for three rounds, giving six fireballs 0.1 s
    /// apart (about 1.1 s in total), then stands back and stops the foot fires.
    /// </summary>
    IEnumerator Huk2Play()
    {
        animatorSkeleton.state.SetAnimation(0, "superhuck_ironman", false).TimeScale = 1f;
        FootFiresActivate();
        float duration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;

        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < 3; i++)
        {
            // Each ball spawns one unit to the right of the hand and is launched at once.
            ball = PoolManager.GetObject("FireBall", new Vector3(leftHandPos.position.x + 1f, leftHandPos.position.y));
            ball.GetComponent<C_Fireball_fight>().Move();
            yield return waiter;

            ball = PoolManager.GetObject("FireBall", new Vector3(rightHandPos.position.x+1f, rightHandPos.position.y));
            ball.GetComponent<C_Fireball_fight>().Move();
            yield return waiter;
        }

        StandBack(false);
        FootFiresDeactivate();
    }

    private void Start()
    {
        drag = gameObject.GetComponent<DragablePersAllFight>();
        // Seeds the throttle so the first HitAllFight needs 0.2 s of fixed time after Start.
        lastTime = Time.fixedTime;
        startFirePosition = fire.transform.position;

    }

    private void Update()
    {
        if (startTimer)
        {
            timer++;
        }

        // StopTimer zeroes the count, so canReturn only becomes true after 50 frames with no
        // Flower seen in between.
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
                // The origin is 3 units right and 0.2 up from the hero; the unbounded ray returns
                // only the first collider to the right.
                RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x + 3f, transform.position.y + 0.2f), Vector2.right);


                if (hit.collider != null)
                {
                    if (!destroyAll)
                    {
                        if (hit.collider.gameObject.tag.Equals("Flower"))
                        {
                            // A Flower in line clears the return countdown, so the hero stays
                            // engaged while any target remains.
                            StopTimer();
                            canReturn = false;
                            gameObject.GetComponentInParent<ColourController>().startHit = true;
                            hitdestination = hit.collider.gameObject;
                            // Example: lastTime 1.0, fixedTime 1.2 gives 0.2, which is not below
                            // 0.2, so the hit fires and lastTime becomes 1.2.
                            if (Time.fixedTime - lastTime >= timeInterval)
                            {
                                HitAllFight();
                                lastTime = Time.fixedTime;
                            }
                        }
                        else
                        {
                            // A return can only happen on a step whose ray hits something other
                            // than a Flower; when nothing is hit these flags are left alone.
                            StartTimer();
                            if (canReturn && gameObject.GetComponentInParent<ColourController>().startHit)
                            {
                                // The parent's startHit is cleared first, so
                                // ReturnParentInPosition runs once per engagement.
                                gameObject.GetComponentInParent<ColourController>().startHit = false;
                                ReturnParentInPosition();
                            }
                        }

                    }



                    // The first block only runs when destroyAll is false, so each step takes
                    // exactly one of the two branches.
                    if (destroyAll)
                    {
                        if (hit.collider.gameObject.tag.Equals("Flower") || hit.collider.gameObject.tag.Equals("Lava") ||
                        hit.collider.gameObject.tag.Equals("Slime") || hit.collider.gameObject.tag.Equals("Cloud") || hit.collider.gameObject.tag.Equals("Water"))
                        {
                            hit.collider.gameObject.GetComponent<AAllFightBossController>().DestroyHimself();
                        }
                    }
                }
            }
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
        // IDpos is put on the pause list here and removed again in StandUpAndGoFight, which also
        // clears destroyAll.
        destroyAll = true;
        AllFightController.Instance.AddPossInPause(IDpos);
    }

    public override void Hit()
    {
        base.Hit();
        // Ends any earlier flight and its pending hide, so each tap starts the fire from the hero.
        StopHit();
        // The hit clip restarts only when hitInProcess is clear; ResetHitState is handed the clip
        // length.
        if (!hitInProcess)
        {
            hitInProcess = true;
            animatorSkeleton.state.SetAnimation(0, "hit_ironman", false);
            hitAnimDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
            ResetHitState(hitAnimDuration);
        }

        // The sound is started only if it isn't already playing, so rapid taps don't stack it.
        if (!OBTAVEL.Audio.AudioControllerBase.IsSoundPlaying("im_2"))
            OBTAVEL.AudioController.PlaySound("im_2");

        HeroParticleWeapons.Activate(Fight_Controller.tapPosition.transform, 0.5f, 2f);
        fire.gameObject.SetActive(true);
        fire.gameObject.transform.DOMove(Fight_Controller.tapPosition.transform.position, 1);
        // The one-second delay matches the tween length, so the fire hides when it reaches the tap
        // point.
        Invoke("LateDisabledFire", 1);
    }

    public override void StopHit()
    {
        HeroParticleWeapons.Deactivate();

        LateDisabledFire();
    }

    public override void HitAllFight()
    {
        base.HitAllFight();
        if (!OBTAVEL.Audio.AudioControllerBase.IsSoundPlaying("im_2"))
			OBTAVEL.AudioController.PlaySound("im_2");
        weapoon.Activate(0.5f);
        if (!hitInProcess)
        {
            hitInProcess = true;
            animatorSkeleton.state.SetAnimation(0, "hit_ironman", false);
            hitAnimDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
            ResetHitState(hitAnimDuration);
        }
    }

    public override void HitBulletAllFight()
    {
        base.Hit();
        // The bullet spawns 0.3 units right and 1.4 units up from the hero.
        bullet = PoolManager.GetObject("BulletIron", new Vector2(transform.position.x + 0.3f, transform.position.y + 1.4f));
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

    public void WebOff()
    {
        WebOffMain();
    }

    private void LateDisabledFire()
    {
        // An earlier tap's flight and its pending hide end here, so they do not reach a new one.
        CancelInvoke("LateDisabledFire");
        fire.gameObject.transform.DOKill();
        // Parking the fire on the hero means the next Hit tween starts from there.
        fire.gameObject.transform.position = gameObject.transform.position;
        fire.gameObject.SetActive(false);
    }

    public override void Huk2()
    {
        base.Huk2();
        // The super attack only starts when no aura, huk, strip, web or stream is active;
        // hukInProcess blocks a second start.
        if (!auraIsactive && !hukInProcess && !stripInHero && !webInHero && !Fight_Controller.isStreamActive)
        {
            hukInProcess = true;
            // Started by name so that StopCoroutine(nameof(Huk2Play)) in TearOffHuk and OnFinish
            // can stop it.
            StartCoroutine(nameof(Huk2Play));
        }
    }
    void DisableAllFire()
    {
        // Only active objects are found, and this includes FireBalls from any source in the scene.
        GameObject[] active = GameObject.FindGameObjectsWithTag("FireBall");
        for (int i = 0; i < active.Length; i++)
        {
            active[i].SetActive(false);
        }
    }

    public override void TearOffHuk()
    {
        // The coroutine is stopped before the cleanup, so no fireball spawns after the active ones
        // are hidden.
        StopCoroutine(nameof(Huk2Play));
        DisableAllFire();
        FootFiresDeactivate();
        OBTAVEL.Audio.AudioControllerBase.StopSound("mt_boom_big");
        base.TearOffHuk();

    }

    private void FootFiresActivate()
    {
        foreach(var item in footFires)
        {
            item.GetComponent<ParticleSystem>().Play();
        }
    }

    private void FootFiresDeactivate()
    {
        foreach (var item in footFires)
        {
            item.GetComponent<ParticleSystem>().Stop();
        }
    }

    public override void OnFinish(){
        StopCoroutine(nameof(Huk2Play));
        StopAllCoroutines();
        // Cancels a pending LateDisabledFire from a recent tap.
        CancelInvoke();
        FootFiresDeactivate();
        DisableAllFire();
        base.OnFinish();
    }
}
