/*
 * A boss fires icicles from 3 units above itself at targets that enter its trigger. Crowd objects
 * tagged "Massovka" get an icicle and a short water-stream effect, objects tagged "Plane" get an
 * image icicle only, and targets whose controller reports frozen are skipped. Each icicle is taken
 * from PoolManager, aimed from the start point toward the target, moved linearly by DOTween, and
 * then deactivated. When SuperFightController raises BossTime, StopFinal disables the collider,
 * walks the boss to GetScreen.right minus 5, then turns it around and idles. The animation helpers
 * all set track 0 of the Spine skeleton.
 */
using DG.Tweening;
using OBTAVEL;
using Spine.Unity;
using UnityEngine;

public class IceMonster_superFight_controller : MonoBehaviour
{
    public SkeletonAnimation animator;
    public GameObject waterStream;
    public GameObject pointer;
    public float bulletSpeed;
    /// <summary>
    /// Cached in Awake; StopFinal disables it, so no further trigger hits fire once the finale
    /// starts.
    /// </summary>
    Collider2D collider;
    Transform transf;

    RaycastHit hit;
    bool finish = false;

    void Awake()
    {
        collider = GetComponent<Collider2D>();
        transf = GetComponent<Transform>();
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Paired with the removal in OnDisable, so a disabled boss is not moved by BossTime.
    /// </summary>
    public virtual void OnEnable()
    {
        SuperFightController.BossTime += StopFinal;
    }

    public virtual void OnDisable()
    {
        SuperFightController.BossTime -= StopFinal;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Massovka"))
        {
            bool frozen = false;
            // frozen defaults to false, so an object with neither controller is always shot; if
            // both controllers exist, the later check decides.
            if (collision.gameObject.GetComponent<HouseController_Ice>())
                frozen = collision.gameObject.GetComponent<HouseController_Ice>().frozen;
            if (collision.gameObject.GetComponent<Pers_iceFightSuper_controller>())
                frozen = collision.gameObject.GetComponent<Pers_iceFightSuper_controller>().frozen;
            if (!frozen)
                RotateAndActionBullet(collision.gameObject.transform.position);
        }

        if (collision.gameObject.tag.Equals("Plane"))
        {
            bool frozen = false;
            if (collision.gameObject.GetComponent<CarController_Ice>())
                frozen = collision.gameObject.GetComponent<CarController_Ice>().frozen;
            if (!frozen)
                RotateAndActionBulletWithoutStream(collision.gameObject.transform.position);
        }
    }


    public void RotateAndActionBullet(Vector3 target)
    {
        // Cancelling the pending shutdown means the stream stays visible a full second after the
        // latest shot instead of being cut off by an earlier timer.
        CancelInvoke("DelayDisableStream");

        Vector3 start = new Vector3(transform.position.x, transform.position.y + 3);
        var icicle = PoolManager.GetObject("Sosulka_stream", start);
        // The pointer ends at the destination, and the direction below is measured from start to
        // it.
        pointer.transform.position = start;
        var destination = new Vector3(target.x, target.y, 0);
        pointer.transform.position = destination;
        // Negating start minus destination gives destination minus start; boss at (0,0) gives
        // start (0,3), and a target at (4,3) yields (4,0), so the icicle's right axis faces +x.
        var direction = start - pointer.transform.position;
        direction = new Vector3(-direction.x, -direction.y, 0);
        icicle.transform.right = direction;
        waterStream.SetActive(true);
        waterStream.transform.right = direction;
        Invoke("DelayDisableStream", 1f);
        var distance = Vector3.Distance(icicle.transform.position, destination);
        // bulletSpeed acts as seconds per unit, so a larger value slows the icicle; a distance of
        // 4 with bulletSpeed 0.25 gives a 1-second flight.
        var time = distance * bulletSpeed;
        // On arrival the icicle is deactivated rather than destroyed.
        icicle.transform.DOMove(destination, time).SetEase(Ease.Linear).OnComplete(() => icicle.SetActive(false));
    }

    /// <summary>
    /// Uses the same aiming and flight as RotateAndActionBullet but a different pooled prefab, and
    /// it neither shows the stream nor touches its timer.
    /// </summary>
    public void RotateAndActionBulletWithoutStream(Vector3 target)
    {
        Vector3 start = new Vector3(transform.position.x, transform.position.y + 3);
        var icicle = PoolManager.GetObject("Sosulka_stream_image", start);
        pointer.transform.position = start;
        var destination = new Vector3(target.x, target.y, 0);
        pointer.transform.position = destination;
        var direction = start - pointer.transform.position;
        direction = new Vector3(-direction.x, -direction.y, 0);
        icicle.transform.right = direction;
        var distance = Vector3.Distance(icicle.transform.position, destination);
        var time = distance * bulletSpeed;

        icicle.transform.DOMove(destination, time).SetEase(Ease.Linear).OnComplete(() => icicle.SetActive(false));
    }


    /// <summary>
    /// Called by name through Invoke, one second after the latest stream shot.
    /// </summary>
    public void DelayDisableStream()
    {
        waterStream.SetActive(false);
    }

    public void IdleRandAnim()
    {
        // The integer overload excludes the maximum, so each branch is taken half the time.
        if (Random.Range(0, 2) == 0)
        {
            animator.state.SetAnimation(0, "idel2", true);
        }
        else
        {
            animator.state.SetAnimation(0, "talk", true);
        }
    }

    public void HitAnim()
    {
        animator.state.SetAnimation(0, "hit_back", false);
    }

    public void IdleAnim()
    {
        animator.state.SetAnimation(0, "idel3", true);
    }

    /// <summary>
    /// Assumes track 0 already holds an animation; skipping when walk is already playing keeps the
    /// loop from restarting on every call.
    /// </summary>
    public void RunAnim()
    {
        if (!animator.state.GetCurrent(0).Animation.Name.Equals("walk"))
            animator.state.SetAnimation(0, "walk", true);
    }


    public void StopFinal()
    {
        collider.enabled = false;
        // Only x is tweened, so the 2-second linear move goes faster the farther the boss is from
        // the target.
        var destination = GetScreen.right - 5;
        finish = true;
        RunAnim();
        transf.DOMoveX(destination, 2).SetEase(Ease.Linear).OnComplete(() =>
        {
            // A 180-degree turn about Y makes the boss face back the way it came.
            transf.rotation = Quaternion.Euler(0, 180, 0);
            IdleAnim();
        });
    }

    /// <summary>
    /// Performs the same turn and idle as the end of StopFinal's move.
    /// </summary>
    void TurnAndIdle()
    {
        transf.rotation = Quaternion.Euler(0, 180, 0);
        IdleAnim();
    }
}
