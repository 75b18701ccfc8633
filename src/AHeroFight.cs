/*
 * Drives one fighting hero's reactions by listening to global static input and combat events and
 * switching Spine animations, physics and tweens as the hero hits, falls under bullets, gets
 * webbed or tied, raises an aura, performs super attacks and finishes. State lives in the
 * protected flags and also in which handlers are attached, since many methods detach and later
 * reattach their own handlers to gate input while a state lasts. The hero raises its own static
 * events so other code can stop bullets, follow the aura and super attacks, or learn of a fall.
 * Timed steps use named Invoke calls, cancelled by the Kill methods, and DOTween delayed calls,
 * which those cancellations do not touch. Once finish is set, each path that reattaches handlers
 * detaches them all again.
 */
using DG.Tweening;
using OBTAVEL;
using Spine.Unity;
using Spine.Unity.Modules;
using UnityEngine;

public abstract class AHeroFight : MonoBehaviour
{
    public delegate void Callback();

    public SkeletonGhost ghost;
    public GameObject particleLighting;
    public ParticleWeapon HeroParticleWeapons;
    public SkeletonAnimation animatorSkeleton;
    public GameObject aura;

    /// <summary>
    /// Cleared by IdleAnimState and KillResetHitState.
    /// </summary>
    protected bool hitInProcess = false;
    protected float hitAnimDuration = 0f;
    /// <summary>
    /// Slot index copied from the parent ColourController whenever a TakePos event fires.
    /// </summary>
    protected int IDpos;

    public bool isStandOnPosition = false;
    /// <summary>
    /// Captured at each enable; super-attack recovery and StandBack tween the hero back to this
    /// point.
    /// </summary>
    Vector3 startPos;

    /// <summary>
    /// Cached in OnEnable. The body is switched to Dynamic to launch a super attack and back to
    /// Kinematic on recovery, and the collider is disabled while the aura is up.
    /// </summary>
    Rigidbody2D rb;
    Collider2D collider;
    /// <summary>
    /// Pooled splash spawned when a tied hero is tapped free, returned to the pool one second
    /// later.
    /// </summary>
    GameObject splashBrokenGrrenStrip;

    /// <summary>
    /// Cleared together with startTimerAura whenever the aura is switched off.
    /// </summary>
    int timerAura = 0;
    /// <summary>
    /// Set by OnFinish; handlers that reattach subscriptions check it and detach everything again,
    /// so a finished hero ignores further events.
    /// </summary>
    [HideInInspector]
    public bool finish = false;
    bool startTimerAura = false;
    #region static Events Fight
    /// <summary>
    /// Static, so every subscriber hears every hero. CanCreateBulletFalse and CanCreateBulletTrue
    /// bracket web and tie states, and AuraActive and AuraDisactive also bracket super attacks.
    /// </summary>
    public static event Callback Shot;
    public static event Callback AuraActive;
    public static event Callback AuraDisactive;
    public static event Callback CanCreateBulletFalse;
    public static event Callback WebInHero;
    public static event Callback CanCreateBulletTrue;
    public static event Callback WebFreeOutHero;
    public static event Callback HeroFall;
    public static event Callback SuperAttack1;
    public static event Callback SuperAttack2;
    public static event Callback SuperAttack2Finish;
    #endregion
    #region statuses hero
    /// <summary>
    /// Gates which reactions may start; Huk1, Huk2, WebOn, StripOn and OnAura each check some of
    /// these before acting.
    /// </summary>
    protected bool auraIsactive = false;
    protected bool hukInProcess = false;
    protected bool stripInHero = false;
    protected bool webInHero = false;
    protected bool streamActive = false;
    #endregion
    public void OnEnable()
    {
        collider = GetComponent<Collider2D>();
        rb = GetComponent<Rigidbody2D>();
        startPos = transform.position;
        Subscribe();
    }
    public void OnDisable()
    {
        UnSubscribe();
    }
    public void OnDestroy()
    {
        UnSubscribe();
    }
    /// <summary>
    /// Static events hold delegates to this instance. Adding the same handler twice makes it run
    /// twice per event, so a state that detaches a handler must reattach it only once.
    /// </summary>
    private void Subscribe()
    {
        Fight_Controller.UserTappedEmpty += Hit;
        AuraButton.OnButtonAuraDown += OnAura;
        AuraButton.OnButtonAuraUp += OffAura;
        SuperAttackButton.OnButtonSuperDown += Huk1;
        SuperAttack2Button.OnButtonSuperDown += Huk2;
        Fight_Controller.BossWin += OnBossWin;
        Fight_Controller.HeroWin += OnHeroWin;
        Fight_Controller.StreamInPlayer += ReactInStream;
        Fight_Controller.StreamStopInPlayer += Go;
        ABullet_fight.ShotInPlayer += Fall;
        webMoved.ShotInPlayer += WebOn;
        C_StripMove.ShotInPlayer += StripOn;
        AllFightController.ReturnHero += ReturnParentInPosition;
        DropPesonResiverAllFight.TakePos += On_TakePos;
    }

    /// <summary>
    /// Removing a handler that is not attached does nothing, so the repeated calls made on finish
    /// paths have no extra effect.
    /// </summary>
    private void UnSubscribe()
    {

        Fight_Controller.UserTappedEmpty -= Hit;
        AuraButton.OnButtonAuraDown -= OnAura;
        AuraButton.OnButtonAuraUp -= OffAura;
        SuperAttackButton.OnButtonSuperDown -= Huk1;
        SuperAttack2Button.OnButtonSuperDown -= Huk2;
        Fight_Controller.BossWin -= OnBossWin;
        Fight_Controller.HeroWin -= OnHeroWin;
        Fight_Controller.StreamInPlayer -= ReactInStream;
        Fight_Controller.StreamStopInPlayer -= Go;
        ABullet_fight.ShotInPlayer -= Fall;
        webMoved.ShotInPlayer -= WebOn;
        C_StripMove.ShotInPlayer -= StripOn;
        AllFightController.ReturnHero -= ReturnParentInPosition;
        DropPesonResiverAllFight.TakePos -= On_TakePos;
    }

    /// <summary>
    /// Releases a tie and acts only while stripInHero is set. It restores the Fall, Go and OnAura
    /// handlers that StripOnAnimState removed, clears the global stream flag and lets bullets be
    /// created again.
    /// </summary>
    public void OnMouseDown()
    {
        if (stripInHero == true)
        {
            stripInHero = false;

            KillResetHitState();
            ABullet_fight.ShotInPlayer += Fall;
            IdleAnimState();
            Vector3 brokenstripPos = Fight_Controller.tapPosition.transform.position;
            splashBrokenGrrenStrip = PoolManager.GetObject("SpikyExplosion", gameObject.transform.position);
            DOVirtual.DelayedCall(1f, () => LateDestroySplash());

            Fight_Controller.StreamStopInPlayer += Go;
            AuraButton.OnButtonAuraDown += OnAura;
            Fight_Controller.isStreamActive = false;
            streamActive = false;
            CanCreateBulletTrue?.Invoke();
            WebFreeOutHero?.Invoke();
            if (finish)
            {
                UnSubscribe();
            }
        }
    }

    /// <summary>
    /// The click sound plays on every TakePos event, and IDpos is read fresh from the nearest
    /// ColourController among the parents.
    /// </summary>
    private void On_TakePos()
    {
        AudioController.PlaySound("click");
        IDpos = gameObject.GetComponentInParent<ColourController>().IDpos;
    }

    protected void ReturnParentInPosition()
    {
        var colorControll = gameObject.GetComponentInParent<ColourController>();
        colorControll.ReturnToUpPosition();
        colorControll.startParentRoad = null;
        colorControll.startParentUp = null;
    }
    void LateDestroySplash()
    {
        splashBrokenGrrenStrip.GetComponent<PoolObject>().ReturnToPool();
    }
    /// <summary>
    /// The base bodies of these hooks do nothing, so each subclass decides what an attack does.
    /// </summary>
    public virtual void Hit()
    { }
    public virtual void StopHit()
    { }
    public virtual void HitAllFight()
    { }
    /// <summary>
    /// Cancels every pending Invoke on this component, including scheduled idle or fall recovery,
    /// and restores normal time after a super-attack slowdown.
    /// </summary>
    public virtual void OnFinish()
    {
        finish = true;
        StopAllCoroutines();
        CancelInvoke();
        Time.timeScale = 1;
    }
    public abstract void SetDestroyAll();
    public abstract void HitBulletAllFight();
    /// <summary>
    /// Loops Idle on track 0. It is also the method named in ResetHitState's Invoke.
    /// </summary>
    public void IdleAnimState()
    {
        animatorSkeleton.state.SetAnimation(0, "Idle", true);
        hitInProcess = false;
    }
    public void ReactInStreamAnimState()
    {
        animatorSkeleton.state.SetAnimation(0, "Protect", true);
    }
    /// <summary>
    /// Webbed state: stream and aura input is detached, the global stream flag is set, bullets stop
    /// and remove_web plays once. Its length, read right after SetAnimation, times the delayed call
    /// that frees the hero through WebOffMain and returns to idle.
    /// </summary>
    public void WebOnAnimState()
    {
        Fight_Controller.StreamStopInPlayer -= Go;
        AuraButton.OnButtonAuraDown -= OnAura;
        AuraButton.OnButtonAuraUp -= OffAura;
        Fight_Controller.isStreamActive = true;
        CanCreateBulletFalse?.Invoke();
        WebInHero?.Invoke();
        animatorSkeleton.state.SetAnimation(0, "remove_web", false);
        var d = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
        DOVirtual.DelayedCall(d, () =>
        {
            WebOffMain();
            IdleAnimState();
        });
    }

    /// <summary>
    /// Tied state works like the web, but Fall is also detached so bullets no longer knock the
    /// hero. After the tied clip, tied_idel loops with no timer, and only OnMouseDown ends it.
    /// </summary>
    public void StripOnAnimState()
    {
        Fight_Controller.StreamStopInPlayer -= Go;
        AuraButton.OnButtonAuraDown -= OnAura;
        ABullet_fight.ShotInPlayer -= Fall;
        Fight_Controller.isStreamActive = true;
        streamActive = true;
        CanCreateBulletFalse?.Invoke();
        WebInHero?.Invoke();
        animatorSkeleton.state.SetAnimation(0, "tied", false);
        var d = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
        DOVirtual.DelayedCall(d, () =>
        {
            animatorSkeleton.state.SetAnimation(0, "tied_idel", true);
        });
    }
    public void Attack2Finished()
    {
        SuperAttack2Finish?.Invoke();
    }

    /// <summary>
    /// End of a fall: while a stream is active the hero keeps the Protect pose and tapping stays
    /// detached; otherwise Hit is reattached and the hero idles.
    /// </summary>
    public void AfterFallAnimState()
    {
        if (Fight_Controller.isStreamActive)
            ReactInStreamAnimState();
        else
        {
            Fight_Controller.UserTappedEmpty += Hit;
            IdleAnimState();
        }

        if (finish)
        {
            UnSubscribe();
        }
    }

    /// <summary>
    /// Schedules IdleAnimState by name after delay seconds; KillResetHitState cancels it.
    /// </summary>
    public void ResetHitState(float delay)
    {
        this.Invoke("IdleAnimState", delay);
    }
    /// <summary>
    /// Launches Huk1 with a fast looping huck_idel clip, then turns the body Dynamic and pushes it
    /// right with an impulse of 70.
    /// </summary>
    void DelayAddRBVelosity()
    {
        animatorSkeleton.state.SetAnimation(0, "huck_idel", true).TimeScale = 3;
        rb.bodyType = RigidbodyType2D.Dynamic;
        rb.AddForce(Vector2.right * 70, ForceMode2D.Impulse);
    }
    void KillDelayAddRBVelosity()
    {
        CancelInvoke("DelayAddRBVelosity");
    }
    void KillResetHitState()
    {
        CancelInvoke("IdleAnimState");
        hitInProcess = false;
    }
    void KillAfterFallAnimState()
    {
        CancelInvoke("AfterFallAnimState");
    }
    /// <summary>
    /// Drops all pending timers. A hero in the middle of an attack is pulled back through
    /// TearOffHuk, whose completion picks the pose from the status flags; otherwise Protect plays
    /// at once.
    /// </summary>
    public virtual void ReactInStream()
    {
        KillAfterFallAnimState();
        KillResetHitState();
        KillDelayAddRBVelosity();
        StopHit();
        if (hukInProcess)
        {
            TearOffHuk();
        }
        else
        {
            ReactInStreamAnimState();
        }
    }
    public virtual void StandUpAndGoFight()
    {

    }

    /// <summary>
    /// Cancels pending timers and detaches tapping. Unless the boss has won, weight_hit plays and
    /// AfterFallAnimState is scheduled for its length: a 0.8 second clip reattaches Hit 0.8 seconds
    /// of game time later. If the boss has won, the loss sequence runs instead.
    /// </summary>
    public void Fall()
    {
        KillAfterFallAnimState();
        KillResetHitState();
        KillDelayAddRBVelosity();
        StopHit();
        Vibration.Vibrate(30);
        Fight_Controller.UserTappedEmpty -= Hit;
        AudioController.PlaySound("padaet 1");
        if (!C_Game_Controller.Instance.boss_is_win)
        {
            animatorSkeleton.state.SetAnimation(0, "weight_hit", false);
            var d = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
            this.Invoke("AfterFallAnimState", d);
        }
        else
        {
            OnBossWin();
        }
        // Clearing the web and stream flags keeps the recovery tween from replaying those poses.
        if (hukInProcess)
        {
            webInHero = false;
            streamActive = false;
            TearOffHuk();
            // TearOffHuk reattached Hit; it stays off until AfterFallAnimState.
            Fight_Controller.UserTappedEmpty -= Hit;
        }
    }
    public void Go()
    {
        if (!auraIsactive)
            IdleAnimState();
    }
    /// <summary>
    /// Turns the aura off and stops attacks. In all-fight mode the hero stops being draggable,
    /// sits, then stands and calls StandUpAndGoFight; otherwise it sits and returns to idle. In
    /// both cases every handler is detached and OnFinish sets finish.
    /// </summary>
    public void OnBossWin()
    {
        OffAura();
        KillResetHitState();
        StopHit();
        if (C_Game_Controller.Instance.isAllFight)
        {
            SetDestroyAll();
            var drag = gameObject.GetComponentInParent<DragablePersAllFight>();
            drag.candrug = false;
            animatorSkeleton.state.SetAnimation(0, "sit_after_hit", false);
            var d = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
            HeroFall?.Invoke();
            DOVirtual.DelayedCall(d, () =>
            {
                IdleAnimState();
                StandUpAndGoFight();
            });
        }
        else
        {
            animatorSkeleton.state.SetAnimation(0, "sit_after_hit", false);
            var d = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
            // A delayed call, as OnFinish below cancels the Invoke calls.
            DOVirtual.DelayedCall(d, () => IdleAnimState());
            HeroFall?.Invoke();
        }

        UnSubscribe();
        StopAllCoroutines();
        OnFinish();
    }
    /// <summary>
    /// Loops heroic_idle and ends the fight for this hero like a loss, but without raising
    /// HeroFall.
    /// </summary>
    void OnHeroWin()
    {
        StopHit();
        animatorSkeleton.state.SetAnimation(0, "heroic_idle", true);
        UnSubscribe();
        StopAllCoroutines();
        OnFinish();
    }
    /// <summary>
    /// Starts only when there is no aura, attack, strip, web or global stream. Time slows to 0.6,
    /// and tap and aura input stay detached until TearOffHuk or StandBack reattaches them.
    /// </summary>
    public void Huk1()
    {
        if (auraIsactive == false && hukInProcess == false
            && stripInHero == false
            && webInHero == false
            && Fight_Controller.isStreamActive == false)
        {
            hukInProcess = true;
            AuraActive?.Invoke();
            SuperAttack1?.Invoke();
            KillAfterFallAnimState();
            KillResetHitState();
            StopHit();
            ghost.ghostingEnabled = true;
            Fight_Controller.UserTappedEmpty -= Hit;
            AuraButton.OnButtonAuraDown -= OnAura;
            AuraButton.OnButtonAuraUp -= OffAura;
            Time.timeScale = 0.6f;
            DelayAddRBVelosity();
        }
    }

    /// <summary>
    /// Uses the same gate and input detach as Huk1, but this base version neither sets hukInProcess
    /// nor launches the body.
    /// </summary>
    public virtual void Huk2()
    {
        if (auraIsactive == false && hukInProcess == false 
            && stripInHero == false
            && webInHero == false
            && Fight_Controller.isStreamActive == false)
        {
            AuraActive?.Invoke();
            SuperAttack2?.Invoke();
            KillAfterFallAnimState();
            KillResetHitState();
            StopHit();
            ghost.ghostingEnabled = true;
            Fight_Controller.UserTappedEmpty -= Hit;
            AuraButton.OnButtonAuraDown -= OnAura;
            AuraButton.OnButtonAuraUp -= OffAura;
            Time.timeScale = 0.6f;
        }  
    }
    /// <summary>
    /// Restores input and time, stops the body and makes it Kinematic, then tweens it to startPos
    /// over 0.1 seconds. On completion the skeleton scales to 2.5, and a web, stream or tie that
    /// arrived during the attack is applied, checked in that order.
    /// </summary>
    public virtual void TearOffHuk()
    {
        Fight_Controller.UserTappedEmpty += Hit;
        AuraButton.OnButtonAuraDown += OnAura;
        AuraButton.OnButtonAuraUp += OffAura;
        Time.timeScale = 1f;
        ghost.ghostingEnabled = false;
        rb.bodyType = RigidbodyType2D.Kinematic;
        rb.velocity = Vector2.zero;
        transform.DOMove(startPos, 0.1f).OnComplete(() =>
        {
            AuraDisactive?.Invoke();
            animatorSkeleton.transform.DOScale(2.5f, 0.1f);
            if (webInHero)
            {
                WebOnAnimState();
            }
            else if (streamActive)
                ReactInStreamAnimState();
            else if (stripInHero)
                StripOnAnimState();
        });
        // Cleared before the tween completes, so a new attack is allowed while the hero is still
        // returning.
        hukInProcess = false;
        if (finish)
        {
            UnSubscribe();
        }
    }
    /// <summary>
    /// With backScale the skeleton shrinks to zero and grows back to 2.5 once home. The tween's
    /// timeScale of 3 runs the 0.1 second move in about a third of that time.
    /// </summary>
    public void StandBack(bool backScale)
    {
        Fight_Controller.UserTappedEmpty += Hit;
        AuraButton.OnButtonAuraDown += OnAura;
        AuraButton.OnButtonAuraUp += OffAura;
        rb.bodyType = RigidbodyType2D.Kinematic;
        if (backScale)
            animatorSkeleton.transform.localScale = Vector3.zero;
        transform.DOMove(startPos, 0.1f).OnComplete(() =>
        {
            AuraDisactive?.Invoke();
            Time.timeScale = 1;
            ghost.ghostingEnabled = false;
            if (backScale)
                animatorSkeleton.transform.DOScale(2.5f, 0.1f);
            if (Fight_Controller.isStreamActive)
                animatorSkeleton.state.SetAnimation(0, "Protect", true);
            else
                IdleAnimState();
        }).timeScale = 3;
        hukInProcess = false;
        if (finish)
        {
            UnSubscribe();
        }
    }
    /// <summary>
    /// Cancels timers and stops attacks even when the web is ignored. It takes effect only with no
    /// aura and no web already; a hero mid-attack is torn off first, and the recovery tween then
    /// plays the web sequence.
    /// </summary>
    public void WebOn()
    {
        KillAfterFallAnimState();
        KillResetHitState();
        KillDelayAddRBVelosity();
        StopHit();
        if (auraIsactive == false && webInHero == false)
        {
            webInHero = true;
            if (hukInProcess)
            {
                TearOffHuk();
            }
            else
            {
                WebOnAnimState();
            }
        }
    }
    /// <summary>
    /// Follows the same pattern as WebOn for the tie, guarded by stripInHero.
    /// </summary>
    public void StripOn()
    {

        KillAfterFallAnimState();
        KillResetHitState();
        KillDelayAddRBVelosity();
        StopHit();
        if (auraIsactive == false && stripInHero == false)
        {
            stripInHero = true;
            if (hukInProcess)
            {
                TearOffHuk();
            }
            else
            {
                StripOnAnimState();
            }
        }
    }

    /// <summary>
    /// Reattaches the handlers that WebOnAnimState detached, clears the stream flag and restarts
    /// bullets.
    /// </summary>
    protected void WebOffMain()
    {
        webInHero = false;
        Fight_Controller.StreamStopInPlayer += Go;
        AuraButton.OnButtonAuraDown += OnAura;
        AuraButton.OnButtonAuraUp += OffAura;
        Fight_Controller.isStreamActive = false;
        CanCreateBulletTrue?.Invoke();
        WebFreeOutHero?.Invoke();
        if (finish)
        {
            UnSubscribe();
        }
    }
    /// <summary>
    /// The guard keeps repeated presses from attaching anything twice. With the collider disabled
    /// and Fall detached, bullets and taps on the hero have no effect while the aura sound loops in
    /// the FX group.
    /// </summary>
    public void OnAura()
    {
        if (auraIsactive == false)
        {
            KillAfterFallAnimState();
            KillResetHitState();
            StopHit();
            AudioController.Play("aura").SetGroup(StreamGroup.FX).Loop(true).Start();
            Fight_Controller.UserTappedEmpty -= Hit;
            animatorSkeleton.state.SetAnimation(0, "ProtectInAura", true);
            auraIsactive = true;
            Fight_Controller.isAuraActive = true;
            collider.enabled = false;
            aura.gameObject.SetActive(true);
            ABullet_fight.ShotInPlayer -= Fall;
            AuraActive?.Invoke();
        }
    }
    /// <summary>
    /// Reverses OnAura only while it is active, reattaching Hit and Fall once each.
    /// </summary>
    public void OffAura()
    {
        if (auraIsactive == true)
        {
            KillResetHitState();
            AudioController.StopSound("aura");
            IdleAnimState();

            Fight_Controller.UserTappedEmpty += Hit;
            auraIsactive = false;
            Fight_Controller.isAuraActive = false;
            startTimerAura = false;
            timerAura = 0;
            collider.enabled = true;
            aura.gameObject.SetActive(false);
            ABullet_fight.ShotInPlayer += Fall;
            AuraDisactive?.Invoke();
            if (finish)
            {
                UnSubscribe();
            }
        }
    }
}
