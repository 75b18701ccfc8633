/*
 * Moves this object along Y between -14 and -4.5 with DOTween, driven by WaterDambController's
 * three level events and by BossTime. Each level event first picks up and down durations for that
 * level. A true value then kills the running tween and rises, and a false value for levels 0 and 1
 * kills it and sinks. Durations are fixed seconds, not scaled by distance, and Update, while a
 * direction flag is set, snaps the object to a bound it reaches and restores the default
 * durations.
 */
using UnityEngine;
using OBTAVEL;
using DG.Tweening;

public class WaterBackgroundController : MonoBehaviour {
    Transform transf;
    /// <summary>
    /// Set by MoveUp or MoveDown and cleared by the tween's OnComplete or by StopMove; Update
    /// checks bounds only while one of these is set.
    /// </summary>
    bool startMoveUp;
    bool startMoveDown;

    float maxPosWat = -4.5f;
    float minPosWat = -14f;

    public float startTweenDurationUp = 20f;
    public float startTweenDurationDown = 30f;

    /// <summary>
    /// Down durations grow with the level (5, 10, 15 s) while up durations shrink (15, 10, 5 s), so
    /// a higher dam level means a faster rise and a slower fall.
    /// </summary>
    float tweenDuration0LvlPassDown = 5f;
    float tweenDuration1LvlPassDown = 10f;
    float tweenDuration2LvlPassDown = 15f;

    float tweenDuration0LvlPassUp = 15f;
    float tweenDuration1LvlPassUp = 10f;
    float tweenDuration2LvlPassUp = 5f;

    int speed = 1;

    void Start() {
        transf = GetComponent<Transform>();
        // Starts at the bottom bound with z forced to 0.
        transf.position = new Vector3(transf.position.x, minPosWat, 0f);
    }

    void Update() {
        if (startMoveUp) {
            CheckPosUp();
        }
        if (startMoveDown) {
            CheckPosDown();
        }
    }

    void OnEnable() {
        WaterDambController.On0Level += OnOnLeve_0_lWaterDamb;
        WaterDambController.On1Level += OnOnLeve_1_lWaterDamb;
        WaterDambController.On2Level += OnOnLeve_2_lWaterDamb;

        SuperFightController.BossTime += OnTimeFinished;
    }

    void OnDisable() {
        WaterDambController.On0Level -= OnOnLeve_0_lWaterDamb;
        WaterDambController.On1Level -= OnOnLeve_1_lWaterDamb;
        WaterDambController.On2Level -= OnOnLeve_2_lWaterDamb;

        SuperFightController.BossTime -= OnTimeFinished;
    }

    void ResetSpeedValues() {
        speed = 1;
    }

    /// <summary>
    /// Restores the defaults of 20 s up and 30 s down; later moves keep them until a level event
    /// overrides them.
    /// </summary>
    void ResetSpeedValuesAll() {
        speed = 1;
        startTweenDurationUp = 20f;
        startTweenDurationDown = 30f;
    }

    void SpeedUpForUp(int level) {
        switch (level) {
            case 0:
                startTweenDurationUp = tweenDuration0LvlPassUp;
                break;
            case 1:
                startTweenDurationUp = tweenDuration1LvlPassUp;
                break;
            case 2:
                startTweenDurationUp = tweenDuration2LvlPassUp;
                break;
        }
    }

    void SpeedUpForDown(int level) {
        switch (level) {
            case 0:
                startTweenDurationDown = tweenDuration0LvlPassDown;
                break;
            case 1:
                startTweenDurationDown = tweenDuration1LvlPassDown;
                break;
            case 2:
                startTweenDurationDown = tweenDuration2LvlPassDown;
                break;
        }
    }

    /// <summary>
    /// Example: level 2 with true sets up to 5 s and down to 15 s, then rises to -4.5 in 5 s from
    /// wherever the water is; with false it only leaves the durations set and starts no movement.
    /// </summary>
    void OnOnLeve_2_lWaterDamb(bool on) {
        SpeedUpForUp(2);
        SpeedUpForDown(2);

        if (on) {
            StopMove();
            MoveUp();
        } else {
            SpeedUpForDown(2);
        }
    }

    void OnOnLeve_1_lWaterDamb(bool on) {
        SpeedUpForUp(1);
        SpeedUpForDown(1);

        if (on) {
            StopMove();
            MoveUp();
        } else {
            StopMove();
            MoveDown();
        }
    }

    void OnOnLeve_0_lWaterDamb(bool on) {
        SpeedUpForUp(0);
        SpeedUpForDown(0);

        if (on) {
            StopMove();
            MoveUp();
        } else {
            StopMove();
            MoveDown();
        }
    }

    void OnRainStartedFromCloudLarge() {
        StopMove();
        MoveUp();
    }

    void OnTapOnCloudLarge() {
        StopMove();
        MoveDown();
    }

    /// <summary>
    /// The trip always takes startTweenDurationUp seconds at linear speed: with 10 s from -14 that
    /// is 0.95 units/s, but from -8 only 0.35 units/s.
    /// </summary>
    void MoveUp() {
        startMoveUp = true;
        transf.DOMoveY(maxPosWat, startTweenDurationUp)
             .SetEase(Ease.Linear)
             .OnComplete(() => {
                 startMoveUp = false;
             });
    }

    void MoveDown() {
        startMoveDown = true;
        transf.DOMoveY(minPosWat, startTweenDurationDown)
             .SetEase(Ease.Linear)
             .OnComplete(() => {
                 startMoveDown = false;
             });
    }

    void CheckPosUp() {
        if (transf.position.y >= maxPosWat) {
            transf.position = new Vector3(transf.position.x, maxPosWat);
            ResetSpeedValuesAll();
        }
    }

    void CheckPosDown() {
        if (transf.position.y <= minPosWat) {
            transf.position = new Vector3(transf.position.x, minPosWat);
            ResetSpeedValuesAll();
        }
    }

    /// <summary>
    /// DOKill stops tweens on this transform without running their OnComplete, so the flags are
    /// cleared here; each move starts with this call so two tweens never drive Y at once.
    /// </summary>
    void StopMove() {
        startMoveUp = false;
        startMoveDown = false;
        transf.DOKill();
    }

    /// <summary>
    /// Cancels pending Invokes and coroutines on this component and sends the water to the bottom
    /// at the current down duration.
    /// </summary>
    void OnTimeFinished() {
        CancelInvoke();
        StopAllCoroutines();

        StopMove();
        MoveDown();
    }

    void EndMoveUp() {
        startMoveUp = false;
    }

    void EndMoveDown() {
        startMoveDown = false;
    }
}
