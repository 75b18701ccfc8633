/*
 * Runs the boss in the super-fight scene. On a timer, CheckObstacle picks a house index different
 * from the last one. If that house is not burning and is not the last target, the boss turns off
 * every other house's collider, walks to local x 2 or -2 if needed, calls the house's OnHouseFiery
 * and aims its flame at it for 3 seconds. A pick that finds a burning house or the last target
 * restarts the timer on a 6-second period. DelayDisableStream leads to DisableFire, which stops
 * the sound and flame, turns all house colliders back on and returns to idle.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

public class MeteorBossSuperFight : MonoBehaviour
{
    public SkeletonAnimation animator;
    Transform transf;
    public GameObject pointer;

    bool subscribed;
    bool hitInProcess = false;
    bool isRunning;
    /// <summary>
    /// This starts at 0, like randIndex, so the first pick can never be house 0.
    /// </summary>
    int lastObstIndex = 0;
    public float bulletSpeed;
    int randIndex;
    bool finish;
    Window_fire_fight_controller windowController;
    GameObject splashHit;
    GameObject lastTargetHouse;
    public ParticleSystem fire;
    public GameObject fireStreamObject;
    public HouseController_Fire[] houses;
    GameObject targetObst;

    private void Awake()
    {
        transf = GetComponent<Transform>();   
    }

    // Use this for initialization
    private void Start()
    {
        // The first check runs at once, then every 8 s until CheckObstacle moves it to a 6-second
        // period.
        InvokeRepeating("CheckObstacle", 0, 8);
    }

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the static event from calling this
        // boss while it is disabled.
        SuperFightController.BossTime += OnTimeFinished;
    }

    private void OnDisable()
    {
        SuperFightController.BossTime -= OnTimeFinished;
    }

    void DisableFire()
    {
        OBTAVEL.Audio.AudioControllerBase.StopSound("FireShoot-remade");
        // Turns back on the colliders that DisableAllObstacles switched off when the target was
        // chosen.
        EnableAllObstacles();
        IdleAnim();
        fire.Stop();
    }

    void EnableFire()
    {
        OBTAVEL.Audio.AudioControllerBase.Play("FireShoot-remade").SetGroup(OBTAVEL.StreamGroup.FX).Loop().Volume(0.1f).Start();
        fire.Play();
    }

    public void CheckObstacle()
    {
        // Redraws until the index differs from the last one, so houses must hold at least two
        // entries for this loop to finish.
        while (lastObstIndex == randIndex)
        {
            randIndex = Random.Range(0, houses.Length);
        }

        lastObstIndex = randIndex;

        targetObst = houses[randIndex].gameObject;

        if (targetObst != lastTargetHouse)
        {
            if (!houses[randIndex].houseFiery)
            {
                // During the attack, only the chosen house keeps its collider state.
                DisableAllObstacles(houses[randIndex]);
                lastTargetHouse = targetObst;
                MoveAndRotate(targetObst);
            }
            else
            {
                // Cancelling and restarting with no delay runs a new check straight away and moves
                // all later checks to a 6-second period. The 8-second period is not restored.
                CancelInvoke("CheckObstacle");
                InvokeRepeating("CheckObstacle", 0, 6);
            }
        }
        else
        {
            CancelInvoke("CheckObstacle");
            InvokeRepeating("CheckObstacle", 0, 6);
        }     
    }

    void DisableAllObstacles(HouseController_Fire target)
    {
        foreach (HouseController_Fire obst in houses)
        {
            if (obst.gameObject != target.gameObject)
            {
                obst.EnableCollider(false);
            } 
        }
    }

    void EnableAllObstacles()
    {
        foreach (HouseController_Fire obst in houses)
        {
            obst.EnableCollider(true);
        }
    }

    void ActionToPersFromMassovka(GameObject pers)
    {
        RotateAndActionBullet(pers.transform.position);
    }

    void RotateAndActionBullet(Vector3 target)
    {
        // A pending stop from an earlier shot is cancelled, so the new shot gets its full 3
        // seconds of flame instead of being cut short.
        CancelInvoke("DelayDisableStream");
        Vector3 gunPos = fireStreamObject.transform.position;
        pointer.transform.position = gunPos;
        pointer.transform.position = new Vector3(target.x, target.y, 0);
        Vector3 relative = gunPos - pointer.transform.position;
        // relative is target minus gun position with z dropped. A gun at (1,2) and a target at
        // (5,2) give (4,0), which points the flame's right axis along +x.
        relative = new Vector3(-relative.x, -relative.y, 0);        
        fireStreamObject.transform.right = relative;      
        EnableFire();
        Invoke("DelayDisableStream", 3);        
    }

    void MoveAndRotate (GameObject target)
    {
        HouseController_Fire houseController = target.GetComponent<HouseController_Fire>();
        // The boss walks only when the house lies on a side where it has not yet reached its
        // limit: local x 2 to the right, -2 to the left. For example, from local x 0 with the
        // house to the right, it walks to 2 in 1 s and then attacks. If it is already at the
        // limit, it falls through to the direct attack below.
        if (target.transform.position.x > transf.position.x)
        {
            if (transf.localPosition.x < 2)
            {
                RunAnim();    
                transf.rotation = Quaternion.Euler(0, 0, 0);
                // The attack and OnHouseFiery wait for the walk to end. OnTimeFinished kills this
                // tween without completing it, so this callback then does not run.
                transf.DOLocalMoveX(2, 1).SetEase(Ease.Linear).OnComplete(() => {
                    AttackAnim();
                    houseController.OnHouseFiery();
                    ActionToPersFromMassovka(target);
                });
                return;
            }
        }
        if (target.transform.position.x < transf.position.x)
        {
            if (transf.localPosition.x > -2)
            {
                RunAnim();    
                // A 180° turn around Y mirrors the boss so it faces left.
                transf.rotation = Quaternion.Euler(0, 180, 0);
                transf.DOLocalMoveX(-2, 1).SetEase(Ease.Linear).OnComplete(() => {
                    AttackAnim();
                    houseController.OnHouseFiery();
                    ActionToPersFromMassovka(target);
                });
                return;
            }
        }   
        // No walk is needed, so the boss attacks at once from where it stands.
        AttackAnim();    
        houseController.OnHouseFiery();    
        ActionToPersFromMassovka(target);    

    }

    void DelayDisableStream ()
    {
        DisableFire();
    }

    void IdleRandAnim()
    {
        if (Random.Range(0, 2)  == 0)
        {
            animator.state.SetAnimation(0, "idel2", true);
        }
        else
        {
            animator.state.SetAnimation(0, "talk", true);
        }
    }

    void AttackAnim()
    {
        animator.state.SetAnimation(0, "attack", true);
    }

    void IdleAnim()
    {
        animator.state.SetAnimation(0, "idel3", true);
    }

    void RunAnim()
    {
        // The walk loop restarts only if something else is playing. This reads track 0 without a
        // null check, so it assumes track 0 already holds an animation.
        if (!animator.state.GetCurrent(0).Animation.Name.Equals("walk"))
        {
            animator.state.SetAnimation(0, "walk", true);
        }
    }

    /// <summary>
    /// Stops the repeating checks, any walk to a house and any pending flame stop, then puts out
    /// the flame now.
    /// </summary>
    void OnTimeFinished ()
    {
        CancelInvoke();
        transf.DOKill();
        StopAllCoroutines();
        DisableFire();
    }
}
