/*
 * Raises and lowers a water object between -6 and 0 with linear tweens lasting 2 s per unit of
 * distance. While it moves, Update compares Y with thresholds -4, -2 and -1 and raises the static
 * On0Level, On1Level and On2Level events: true on the way up, false on the way down, each at most
 * once per move thanks to the on/out flags. Rain from small clouds starts a rise, a tap starts a
 * fall, and BossTime forces a fall. StartMoveUp and StartMoveDown are raised before each tween;
 * WaterBackgroundController follows the level events.
 */
using UnityEngine;
using OBTAVEL;
using DG.Tweening;

public class WaterDambController : MonoBehaviour {
    Transform transf;
    float minPosWat = -6f;
    /// <summary>
    /// Never assigned, so the top bound is 0 in world Y.
    /// </summary>
    float maxPosWat;
    /// <summary>
    /// Thresholds for levels 0, 1 and 2, announced rising when Y reaches them and falling when Y
    /// drops to them.
    /// </summary>
    float[] middlePoses = { -4f, -2f, -1f };
    bool onLevel0;
    bool onLevel1;
    bool onLevel2;
    bool outLevel0;
    bool outLevel1;
    bool outLevel2;
    bool startMoveUp;
    bool startMoveDown;

    public delegate void CallbackBool(bool val);
    public static event CallbackBool On2Level;
    public static event CallbackBool On1Level;
    public static event CallbackBool On0Level;
    public delegate void Callback();
    public static event Callback StartMoveDown;
    public static event Callback StartMoveUp;

    void Start() {
        transf = GetComponent<Transform>();
        transf.position = new Vector3(transf.position.x, minPosWat, 0f);
    }

    void OnEnable() {
        CloudSmallController.RainStarted += MoveUpStart;
        CloudSmallController.TapOn += MoveDownStart;
        SuperFightController.BossTime += OnTimeFinished;
    }

    void OnDisable() {
        CloudSmallController.RainStarted -= MoveUpStart;
        CloudSmallController.TapOn -= MoveDownStart;
        SuperFightController.BossTime -= OnTimeFinished;
    }

    void Update() {
        if (startMoveUp) {
            CheckPosUp();
        }
        if (startMoveDown) {
            CheckPosDown();
        }
    }

    void MoveUpStart() {
        // A rise needs more than 3 small clouds and no final phase; the !startMoveUp check keeps
        // repeated rain events from restarting a rise already under way.
        if (!FightSuper_Water_Controller.Instance.isFinal && FightSuper_Water_Controller.Instance.countSmallClouds > 3)
            if (!startMoveUp) {
                Debug.Log("UP_STARTED!!!!");
                StopMove();
                MoveUp();
            }
    }

    void MoveDownStart() {
        // A fall starts only when fewer than 2 small clouds remain.
        if (FightSuper_Water_Controller.Instance.countSmallClouds < 2)
            if (!startMoveDown) {
                Debug.Log("DOWN_STARTED!!!!");
                StopMove();
                MoveDown();
            }
    }

    void MoveUp() {
        if (StartMoveUp != null) {
            StartMoveUp();
        }
        // Clearing the out flags lets the next descent announce every level again; the on flags
        // stay set, so a rise that is stopped and restarted does not repeat levels already
        // announced.
        ResetDownValues();
        startMoveUp = true;
        // At 2 s per unit, a rise from -6 to 0 takes 12 s and one from -3 takes 6 s.
        float dist = Vector3.Distance(transf.position, new Vector3(transf.position.x, maxPosWat));
        transf.DOMoveY(maxPosWat, (dist * 2)).SetEase(Ease.Linear).OnComplete(() => {
            ResetUpValues();
        });
    }

    void MoveDown() {
        if (StartMoveDown != null) {
            StartMoveDown();
        }
        ResetUpValues();
        startMoveDown = true;
        float dist = Vector3.Distance(transf.position, new Vector3(transf.position.x, minPosWat));
        transf.DOMoveY(minPosWat, (dist * 2)).SetEase(Ease.Linear).OnComplete(() => {
            ResetDownValues();
        });
    }

    void ResetDownValues() {
        startMoveDown = false;
        outLevel0 = false;
        outLevel1 = false;
        outLevel2 = false;
    }

    void ResetUpValues() {
        startMoveUp = false;
        onLevel0 = false;
        onLevel1 = false;
        onLevel2 = false;
    }

    void StopMove() {
        startMoveUp = false;
        startMoveDown = false;
        transf.DOKill();
    }

    void CheckPosUp() {
        // The highest threshold is tested first, so one frame raises at most one event; if Y jumps
        // from -2.5 to -0.9 in one frame, On2Level(true) fires and On1Level is never raised during
        // that rise.
        if (transf.position.y >= middlePoses[2]) {
            if (!onLevel2) {
                onLevel2 = true;
                if (On2Level != null) {
                    On2Level(true);
                }
            }
        } else {
            if (transf.position.y >= middlePoses[1]) {
                if (!onLevel1) {
                    onLevel1 = true;
                    if (On1Level != null) {
                        On1Level(true);
                    }
                }
            } else {
                if (transf.position.y >= middlePoses[0]) {
                    if (!onLevel0) {
                        onLevel0 = true;
                        if (On0Level != null) {
                            On0Level(true);
                        }
                    }
                }
            }
        }
    }

    void CheckPosDown() {
        // Mirrors CheckPosUp starting from the lowest threshold, raising false as Y falls to -4,
        // -2 or -1.
        if (transf.position.y <= middlePoses[0]) {
            if (!outLevel0) {
                outLevel0 = true;
                if (On0Level != null) {
                    On0Level(false);
                }
            }
        } else {
            if (transf.position.y <= middlePoses[1]) {
                if (!outLevel1) {
                    outLevel1 = true;
                    if (On1Level != null) {
                        On1Level(false);
                    }
                }
            } else {
                if (transf.position.y <= middlePoses[2]) {
                    if (!outLevel2) {
                        outLevel2 = true;
                        if (On2Level != null) {
                            On2Level(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Cancels pending Invokes and coroutines and sends the water back to -6.
    /// </summary>
    void OnTimeFinished() {
        CancelInvoke();
        StopAllCoroutines();

        StopMove();
        MoveDown();
    }

    void EndMoveUp() {
        ResetUpValues();
    }

    void EndMoveDown() {
        ResetDownValues();
    }
}
