/*
 * Runs a hero's fight actions. A tap hit flies the mouses object to the tap point with weapon
 * particles and a hit animation. In all-fight mode, FixedUpdate casts a ray to the right: a "Lava"
 * target is hit at most every 0.2 s, and once destroyAll is set any of five tagged targets is
 * destroyed. A frame counter, started when the ray sees something else, lets the parent return
 * after 50 frames. The Huk2 special runs as a coroutine started by name, which TearOffHuk and
 * OnFinish stop by name.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class BatmanHiroFight : AHeroFight
{
    private IEnumerator Huk2Play()
    {
        // Kept in a field so TearOffHuk can hide it if the coroutine is cut short; it spawns 0.3
        // units left of the hero.
        particle = PoolManager.GetObject("TornadoBat", new Vector3(gameObject.transform.position.x - 0.3f, gameObject.transform.position.y));
        animatorSkeleton.state.SetAnimation(0, "superhuck_batman", false);
        // The animation does not loop, so waiting its duration resumes exactly when it ends.
        float duration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
        yield return new WaitForSeconds(duration);
        Attack2Finished();
        particle2 = PoolManager.GetObject("AuraHitBat", new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 0.7f));
        OBTAVEL.AudioController.PlaySound("mt_boom_big", OBTAVEL.StreamGroup.FX, 1f, false);
        StandBack(false);
        yield break;
    }

    private void Start()
    {
        drag = gameObject.GetComponent<DragablePersAllFight>();
        lastTime = Time.fixedTime;
        startMousesPosition = mouses.transform.position;
    }

    private void Update()
    {
        if (startTimer)
        {
            // This counts Update calls, so the 50 below is 50 frames, and its length in seconds
            // depends on frame rate.
            timer++;
        }
        // After 50 frames away from a "Lava" target, the counter resets and canReturn lets
        // FixedUpdate send the parent back.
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
                // The ray starts 3 units right of and 0.2 units above the hero and points right,
                // so only things ahead of that point are seen.
                RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x + 3f, transform.position.y + 0.2f), Vector2.right);
                if (hit.collider != null)
                {
                    if (!destroyAll)
                    {
                        if (hit.collider.gameObject.tag.Equals("Lava"))
                        {
                            // While a target is in sight, the return countdown stops and canReturn
                            // is cleared, so the hero stays put.
                            StopTimer();
                            canReturn = false;
                            gameObject.GetComponentInParent<ColourController>().startHit = true;
                            hitdestination = hit.collider.gameObject;
                            // Throttle: with timeInterval 0.2 and a last hit at fixedTime 1.0, the
                            // next hit comes at 1.2 or later.
                            if (Time.fixedTime - lastTime >= timeInterval)
                            {
                                HitAllFight();
                                lastTime = Time.fixedTime;
                            }
                        }
                        else
                        {
                            // StartTimer only sets the flag, so repeated calls keep counting from
                            // the first frame after the last stop.
                            StartTimer();
                            if (canReturn && gameObject.GetComponentInParent<ColourController>().startHit)
                            {
                                // startHit is cleared first, so ReturnParentInPosition runs once
                                // per hit sequence.
                                gameObject.GetComponentInParent<ColourController>().startHit = false;
                                ReturnParentInPosition();
                            }
                        }
                    }
                    // This check is separate from the "Lava" branch above: while destroyAll is
                    // set, each frame the ray meets one of these tags, that object's
                    // AAllFightBossController is told to destroy itself.
                    if (destroyAll && (hit.collider.gameObject.tag.Equals("Flower") || hit.collider.gameObject.tag.Equals("Lava") || hit.collider.gameObject.tag.Equals("Slime") || hit.collider.gameObject.tag.Equals("Cloud") || hit.collider.gameObject.tag.Equals("Water")))
                    {
                        hit.collider.gameObject.GetComponent<AAllFightBossController>().DestroyHimself();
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
        // IDpos is registered with AddPossInPause here and removed by StandUpAndGoFight in
        // all-fight mode.
        AllFightController.Instance.AddPossInPause(IDpos);
    }

    public override void Hit()
    {
        // Clears the previous tap's particles and mouses before starting this one.
        StopHit();
        // hitInProcess keeps a running hit animation from restarting, and ResetHitState is given
        // that animation's length.
        if (!hitInProcess)
        {
            hitInProcess = true;
            animatorSkeleton.state.SetAnimation(0, "hit_batman", false);
            hitAnimDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
            ResetHitState(hitAnimDuration);
        }
        if (!OBTAVEL.Audio.AudioControllerBase.IsSoundPlaying("bt_2"))
        {
            OBTAVEL.AudioController.PlaySound("bt_2", OBTAVEL.StreamGroup.FX, 1f, false);
        }
        HeroParticleWeapons.Activate(Fight_Controller.tapPosition.transform, 1f, 2f);
        mouses.gameObject.SetActive(true);
        // The tween and the scheduled LateDisabledMouses both last 1 s, so mouses is hidden as it
        // arrives.
        mouses.gameObject.transform.DOMove(Fight_Controller.tapPosition.transform.position, 1f, false);
        Invoke("LateDisabledMouses", 1f);
    }

    public override void StopHit()
    {
        HeroParticleWeapons.Deactivate();
        LateDisabledMouses();
    }

    public override void HitAllFight()
    {
        base.HitAllFight();
        if (!OBTAVEL.Audio.AudioControllerBase.IsSoundPlaying("bt_2"))
        {
            OBTAVEL.AudioController.PlaySound("bt_2", OBTAVEL.StreamGroup.FX, 1f, false);
        }
        // hitdestination is set by FixedUpdate just before it calls this method.
        HeroParticleWeapons.Activate(hitdestination.transform, 0.5f, 0.7f);
        if (!hitInProcess)
        {
            hitInProcess = true;
            animatorSkeleton.state.SetAnimation(0, "hit_batman", false);
            hitAnimDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
            ResetHitState(hitAnimDuration);
        }
    }

    public override void HitBulletAllFight()
    {
        // Uses the base Hit behaviour, then spawns a bullet 0.3 units right of and 1.4 units above
        // the hero.
        base.Hit();
        bullet = PoolManager.GetObject("BulletBatman", new Vector2(transform.position.x + 0.3f, transform.position.y + 1.4f));
    }

    public override void StandUpAndGoFight()
    {
        if (C_Game_Controller.Instance.isAllFight)
        {
            AllFightController.Instance.DeletePossInPause(IDpos);
            // Lets the parent be dragged again once it leaves the pause list.
            gameObject.GetComponentInParent<DragablePersAllFight>().candrug = true;
            destroyAll = false;
        }
    }

    public void WebOff()
    {
        WebOffMain();
    }

    private void LateDisabledMouses()
    {
        // An earlier tap's flight and its pending hide end here, so they do not reach a new one.
        CancelInvoke("LateDisabledMouses");
        mouses.gameObject.transform.DOKill();
        mouses.gameObject.transform.position = gameObject.transform.position;
        mouses.gameObject.SetActive(false);
    }

    public override void Huk2()
    {
        base.Huk2();
        // hukInProcess is set before the coroutine starts, so a second call is blocked until it is
        // cleared.
        if (!auraIsactive && !hukInProcess && !stripInHero && !webInHero && !Fight_Controller.isStreamActive)
        {
            hukInProcess = true;
            StartCoroutine("Huk2Play");
        }
    }

    public override void TearOffHuk()
    {
        // Stopped by name, since the coroutine was started by name.
        StopCoroutine("Huk2Play");
        if (particle != null)
        {
            particle.SetActive(false);
        }
        if (particle2 != null)
        {
            particle2.SetActive(false);
        }
        OBTAVEL.Audio.AudioControllerBase.StopSound("mt_boom_big");
        base.TearOffHuk();
    }

    public override void OnFinish()
    {
        StopCoroutine("Huk2Play");
        StopAllCoroutines();
        // Drops any pending LateDisabledMouses as well as other scheduled calls.
        CancelInvoke();
        base.OnFinish();
    }

    /// <summary>
    /// Object flown to the tap point on each Hit and parked, hidden, on the hero afterwards.
    /// </summary>
    public GameObject mouses;

    private Vector3 startMousesPosition;

    private GameObject bullet;

    private bool destroyAll;

    private bool startHit;

    /// <summary>
    /// fixedTime of the last all-fight hit; it is set in Start, so the first hit waits at least
    /// timeInterval.
    /// </summary>
    private float lastTime;

    private float timeInterval = 0.2f;

    private DragablePersAllFight drag;

    private int timer;

    private bool startTimer;

    /// <summary>
    /// Set only after the 50-frame count completes, and cleared whenever a target is seen.
    /// </summary>
    private bool canReturn;

    /// <summary>
    /// Target of the latest all-fight hit, and the anchor for its particles.
    /// </summary>
    private GameObject hitdestination;

    private GameObject particle;

    private GameObject particle2;
}
