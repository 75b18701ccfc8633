/*
 * Controls a boss on the playground that scans ahead for crowd characters and acts on each new one
 * it finds, while reacting to hits and to the hero's stop and go events. Update casts for targets
 * only while no hit is playing and the final run has not begun. Stop and Go switch between random
 * idle and running, and Idle restores whichever of the two applies after a hit. StopFinal runs the
 * boss to the right screen edge, and from then on finish makes Hit, Stop, Go and scanning do
 * nothing. Subclasses supply the animations and the shot.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using Spine.Unity;
using UnityEngine;

public class ABossPlayground : MonoBehaviour
{
    public SkeletonAnimation animator;
    public GameObject pointer;
    public float bulletSpeed;
     Transform transf;
     Collider2D collider;

    [HideInInspector] public bool finish;
    [HideInInspector] public GameObject splashHit;
    [HideInInspector] public Ray ray;
    [HideInInspector] public RaycastHit hit;
    [HideInInspector] public GameObject lastFreezedPers;
    [HideInInspector] public GameObject waterStream;

    /// <summary>
    /// True while Go is subscribed to PersonageHero.Go; reset in OnDisable.
    /// </summary>
    bool subscribed;
    bool hitInProcess;
    bool isRunning;

    void Awake()
    {
        this.isRunning = true;
        this.collider = GetComponent<Collider2D>();
        this.transf = GetComponent<Transform>();
    }
    void Start()
    {
        RunAnim();
    }
    void Update()
    {
        if (!hitInProcess && !finish)
        {
            CheckObstacle();
        }
    }
    public virtual void CheckObstacle()
    {
        // Casts a circle of radius 5 from 4 units right and 3 units up of the boss, rightward
        // without limit, against the Personage layer only. The first collider hit is examined.
        RaycastHit2D hit = Physics2D.CircleCast(new Vector2(this.transform.position.x + 4, this.transform.position.y + 3), 5.0f, Vector2.right, Mathf.Infinity, 1 << LayerMask.NameToLayer("Personage"));
        Debug.DrawLine(new Vector3(this.transform.position.x + 3, this.transform.position.y + 4), hit.point, Color.red);

        // Acts only on an unfrozen Massovka character that differs from the last one acted on, so
        // the same target is not handled on consecutive frames.
        if (hit.collider != null && hit.collider.gameObject.tag.Equals("Massovka") && lastFreezedPers != hit.collider.gameObject && hit.collider.gameObject.GetComponent<APersMassovkaPlayground>() && !hit.collider.gameObject.GetComponent<APersMassovkaPlayground>().frozen)
        {
            lastFreezedPers = hit.collider.gameObject;
            ActionToPersFromMassovka(hit.collider.gameObject);
        }

    }
    public virtual void OnEnable()
    {
        // Go is not subscribed here; Stop adds it when first needed.
        PersonageHero.Stop += Stop;
        PlaygroundController.BossTime += StopFinal;
    }
    public virtual void OnDisable()
    {
        PersonageHero.Stop -= Stop;
        PersonageHero.Go -= Go;
        subscribed = false;
        PlaygroundController.BossTime -= StopFinal;
    }
    public virtual void IdleRandAnim()
    {

    }
    public virtual void IdleAnim()
    {

    }
    public virtual void RunAnim()
    {

    }
    public virtual void HitAnim()
    {

    }
    public void ActionToPersFromMassovka(GameObject pers)
    {
        RotateAndActionBullet(pers.transform.position);
    }
    public virtual void RotateAndActionBullet(Vector3 target)
    {

    }
    public void DelayDisableStream()
    {
        AudioControllerBase.StopSound("FireShoot-remade");
        waterStream.SetActive(false);
    }
    /// <summary>
    /// A new hit cancels the pending Idle and reschedules it for the length of the hit clip on
    /// track 0.
    /// </summary>
    public void Hit()
    {
        if (!finish)
        {
            hitInProcess = true;
            CancelInvoke(nameof(Idle));
            HitAnim();
            float t = animator.state.GetCurrent(0).Animation.Duration;
            Invoke(nameof(Idle), t);
        }
    }
    /// <summary>
    /// After a hit, this resumes running if the boss was running, and random idling if the hero had
    /// stopped.
    /// </summary>
    public void Idle()
    {
        hitInProcess = false;
        if (isRunning)
        {
            RunAnim();
        }
        else
        {
            IdleRandAnim();
        }

    }
    public void Stop()
    {
        if (!finish)
        {
            // Go is subscribed only on the first Stop after an enable, so the handler is never added twice.
            if (!subscribed)
            {
                subscribed = true;
                PersonageHero.Go += Go;
            }
            CancelInvoke(nameof(Idle));
            this.isRunning = false;
            IdleRandAnim();
        }

    }
    public void Go()
    {
        if (!finish)
        {
            CancelInvoke(nameof(Idle));
            hitInProcess = false;
            this.isRunning = true;
            RunAnim();
        }
    }
    /// <summary>
    /// Runs to 5 units left of the right screen edge in 2 s at constant speed, then turns 180
    /// degrees about Y and idles.
    /// </summary>
    public void StopFinal()
    {
        this.collider.enabled = false;
        var targetX = GetScreen.right - 5;

        finish = true;
        PersonageHero.Go -= Go;
        CancelInvoke(nameof(Idle));

        RunAnim();
        transf.DOMoveX(targetX, 2).SetEase(Ease.Linear).OnComplete(() =>
        {
            transf.rotation = Quaternion.Euler(0, 180, 0);
            IdleAnim();
        });
    }
}
