/*
 * Base behaviour for a hero running on the road. It turns collisions with tagged obstacles and
 * pickups into static speed events, then schedules a timed SpeadNormalized that restores the
 * normal pace. Every instance raises the same static events, so listeners hear each hero without
 * knowing which one fired. The collision handlers and movement hooks are virtual, and the movement
 * hooks are empty in this class. While enabled, it listens for time and fuel running out on the
 * road and sky controllers, and it can announce the start of a swipe after a delay.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;
using OBTAVEL;

public abstract class AHeroRoadController : MonoBehaviour 
{
    /// <summary>
    /// Shared signature for every event below: it takes no arguments, so listeners learn only that
    /// the event happened.
    /// </summary>
    public delegate void CallBack();

    /// <summary>
    /// Static events belong to the class, not to a hero, so a listener subscribes once and is
    /// called by whichever instance raises the event. Each raise checks for null because an event
    /// with no subscribers is null.
    /// </summary>
    public static event CallBack SpeadFaster;
    public static event CallBack SpeadNormalized;
    public static event CallBack SpeadSlowly;
    public static event CallBack SpeadStop;
    public static event CallBack SpeadWerySlow;
    public static event CallBack StopSpeedBack;

    public static event CallBack EatBattary;
    public static event CallBack GotInObsticle;
    public static event CallBack GotInHole;
    public static event CallBack GotInBalloon;
    public static event CallBack GotInPlane;
    public static event CallBack StartSwipe;

    public SkeletonAnimation skeletonAnimator;
    public GameObject shadow;

    /// <summary>
    /// This class only clears this flag, in StopMoveOnRoad, and never sets it back.
    /// </summary>
    protected bool canMove = true;
    protected bool swiped;

    private int road = 1;

    private GameObject waterSplash;
    private GameObject explosion;

    private PolygonCollider2D coll;
    /// <summary>
    /// Holds the hero's own Transform, fetched in Awake, and not a stored position.
    /// StopMoveVertical kills the tweens that target it.
    /// </summary>
    protected Transform startLocalPosition;

    private float maxLocalPosY = 3.81f;
    private float minLocalPosY = -4.36f;


    /// <summary>
    /// Unity runs Awake before OnEnable, so these fields are set before any subscribed handler can
    /// run.
    /// </summary>
    void Awake()
    {
        coll = gameObject.GetComponent<PolygonCollider2D>();
        startLocalPosition = GetComponent<Transform>();
    }

    /// <summary>
    /// Handlers are attached only while the hero is enabled, and OnDisable removes the same four,
    /// so re-enabling never adds a handler twice. Road time and road fuel both lead to the
    /// slow-down path, and sky time and sky fuel both lead to the energy-end path.
    /// </summary>
    protected virtual void OnEnable()
    {
        RoadController.TimeEnd += StopMoveWhenFuelEnd;
        RoadController.FuelEnd += StopMoveWhenFuelEnd;
        SkyController.TimeEnd += StopMoveWhenEnergyEnd;
        SkyController.FuelEnd += StopMoveWhenEnergyEnd;        
    }

    protected virtual void OnDisable()
    {
        RoadController.TimeEnd -= StopMoveWhenFuelEnd;
        RoadController.FuelEnd -= StopMoveWhenFuelEnd;
        SkyController.TimeEnd -= StopMoveWhenEnergyEnd;
        SkyController.FuelEnd -= StopMoveWhenEnergyEnd;        
    }

    /// <summary>
    /// Raises StartSwipe three seconds after the call. The delayed call has no id, so
    /// DOTween.Kill(0) in OnArrow does not cancel it, and calling this again queues a second raise.
    /// </summary>
    protected void PostEventSwipe()
    {
        DOVirtual.DelayedCall(3, () =>
        {
            if (AHeroRoadController.StartSwipe != null)
                AHeroRoadController.StartSwipe();
        });
    }

    /// <summary>
    /// Looks only at physics layer 17 (mask 1 &lt;&lt; 17). It returns the object of the first
    /// collider in the result array, or null when nothing is under the point.
    /// </summary>
    protected GameObject CheckPoint(Vector3 vect)
    {
        Collider2D[] cols = Physics2D.OverlapPointAll(vect, 1 << 17);
        GameObject underPoint = null;
        if (cols.Length > 0)
            underPoint = cols[0].gameObject;
        return underPoint;
    }

    /// <summary>
    /// Kills every tween whose target is this hero's Transform, which stops any tweened move
    /// partway.
    /// </summary>
    void StopMoveVertical()
    {
        startLocalPosition.DOKill();
    }

    public virtual void MoveOnFinishPos()
    {

    }

    public virtual void Jump(Transform parrentForPlane)
    {

    }

    public virtual void Atack()
    {

    }
    public virtual void RunDubler(Transform parrentForPlane)
    {

    }

    public virtual void AtackDubler()
    {

    }

    public virtual void GoDown()
    {

    }

    public virtual void StopMoveAnim()
    {

    }

    /// <summary>
    /// When road time or fuel runs out, this raises SpeadWerySlow instead of stopping the hero
    /// outright.
    /// </summary>
    void StopMoveWhenFuelEnd()
    {
        if (AHeroRoadController.SpeadWerySlow != null)
            AHeroRoadController.SpeadWerySlow();

    }

    /// <summary>
    /// When sky time or fuel runs out, this plays a sound and calls GoDown, which does nothing in
    /// this class.
    /// </summary>
    void StopMoveWhenEnergyEnd()
    {
        AudioController.PlaySound("yletel", StreamGroup.FX);
        GoDown();
    }

    public void StopMoveOnRoad()
    {
        canMove = false;
    }

    /// <summary>
    /// Restores normal speed at once. OnCollisionExit2D relies on this when the obstacle's collider
    /// is still live.
    /// </summary>
    public virtual void GoMove()
    {
        if (AHeroRoadController.SpeadNormalized != null)
            AHeroRoadController.SpeadNormalized();
    }

    //----------------------------------------------------
    //----------------------------------------------------
    #region Get Prefab
    public virtual void OnCollisionEnter2D(Collision2D collision)
    {
        // Dispatches on the other object's tag with a case-sensitive comparison. A tag can equal
        // at most one of these strings, so at most one handler runs, and any other tag does
        // nothing.
        if (collision.gameObject.tag.Equals("Arrow"))
            OnArrow(collision);
        if (collision.gameObject.tag.Equals("Battary"))
            OnBattary(collision);
        if (collision.gameObject.tag.Equals("Hole"))
            OnHole(collision);
        if (collision.gameObject.tag.Equals("Buckler"))
            OnBuckler(collision);
        if (collision.gameObject.tag.Equals("Wheel"))
            OnWheel(collision);
        if (collision.gameObject.tag.Equals("Water"))
            OnWater(collision);
        if (collision.gameObject.tag.Equals("Balloon"))
            OnBallon(collision);
        if (collision.gameObject.tag.Equals("Plane"))
            OnPlane(collision);
        if (collision.gameObject.tag.Equals("Crow"))
            OnCrow(collision);
    }
    //----------------------------------------------------
    #region Increase Speed
    public virtual void OnArrow(Collision2D collision)
    {
        // Kills every tween with id 0, which includes the pending restore from an earlier arrow,
        // then queues a new restore with the same id. Chained arrows therefore keep the faster
        // speed: with arrows at 0 s and 0.6 s, normal speed returns at 1.6 s rather than at 1 s.
        DOTween.Kill(0);
        DOVirtual.DelayedCall(1f, () =>
        {
            if (AHeroRoadController.SpeadNormalized != null)
                AHeroRoadController.SpeadNormalized();

        }).SetId(0);
        // Turning off the arrow's collider keeps it from triggering again while the hero still
        // overlaps it.
        collision.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
        if (AHeroRoadController.SpeadFaster != null)
            AHeroRoadController.SpeadFaster();
        AudioController.PlaySound("Strelka", StreamGroup.FX);

    }

    public virtual void OnBattary(Collision2D collision)
    {
        // The pickup must carry a BattaryController. Unlike the arrow, no speed-up event fires
        // here, only EatBattary and then SpeadNormalized 0.8 s later.
        collision.gameObject.GetComponent<BattaryController>().Destroy();
        if (AHeroRoadController.EatBattary != null)
            AHeroRoadController.EatBattary();
        AudioController.PlaySound("Batareiki", StreamGroup.FX, 0.3f);
        DOVirtual.DelayedCall(0.8f, () =>
        {
            if (AHeroRoadController.SpeadNormalized != null)
                AHeroRoadController.SpeadNormalized();
        });

    }
    #endregion

    //----------------------------------------------------
    #region Decrease Speed
    public virtual void OnHole(Collision2D collision)
    {
        // Raises the general obstacle event first and then the hole-specific one.
        if (AHeroRoadController.GotInObsticle != null)
            AHeroRoadController.GotInObsticle();
        if (AHeroRoadController.GotInHole != null)
            AHeroRoadController.GotInHole();
        // Restores speed after 3 s. These delayed calls carry no id, so overlapping hits each
        // restore speed on their own schedule.
        DOVirtual.DelayedCall(3f, () =>
        {
            if (AHeroRoadController.SpeadNormalized != null)
                AHeroRoadController.SpeadNormalized();
        });
        collision.gameObject.GetComponent<PolygonCollider2D>().enabled = false;

    }

    public virtual void OnBuckler(Collision2D collision)
    {
        // StopSpeedBack fires before the shield is destroyed and before the obstacle event. The
        // explosion spawns at the shield's local position, and speed returns after 1 s.
        if (AHeroRoadController.StopSpeedBack != null)
            AHeroRoadController.StopSpeedBack();
        collision.gameObject.GetComponent<BucklerController>().Destroy();

        if (AHeroRoadController.GotInObsticle != null)
            AHeroRoadController.GotInObsticle();
        explosion = PoolManager.GetObject("ComicExplosion",
                collision.gameObject.transform.localPosition);
        DOVirtual.DelayedCall(1f, () =>
        {
            if (AHeroRoadController.SpeadNormalized != null)
                AHeroRoadController.SpeadNormalized();
        });
    }

    public virtual void OnWheel(Collision2D collision)
    {
        if (AHeroRoadController.StopSpeedBack != null)
            AHeroRoadController.StopSpeedBack();
        // The wheel object must also carry a BucklerController. Otherwise GetComponent returns
        // null, the Destroy call throws, and the rest of the handler is skipped.
        collision.gameObject.GetComponent<BucklerController>().Destroy();
        if (AHeroRoadController.GotInObsticle != null)
            AHeroRoadController.GotInObsticle();
        explosion = PoolManager.GetObject("ExplosionText",
                                 collision.gameObject.transform.localPosition);


        DOVirtual.DelayedCall(1f, () =>
        {
            if (AHeroRoadController.SpeadNormalized != null)
                AHeroRoadController.SpeadNormalized();
        });
    }

    public virtual void OnWater(Collision2D collision)
    {
        AudioController.PlaySound("Puddle", StreamGroup.FX);
        // Queuing the restore before SpeadSlowly is raised below is harmless, because the restore
        // runs 2 s later. The splash spawns at the puddle's world position.
        DOVirtual.DelayedCall(2f, () =>
        {
            if (AHeroRoadController.SpeadNormalized != null)
                AHeroRoadController.SpeadNormalized();
        });
        collision.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
        if (AHeroRoadController.SpeadSlowly != null)
            AHeroRoadController.SpeadSlowly();
        if (AHeroRoadController.GotInObsticle != null)
            AHeroRoadController.GotInObsticle();
        waterSplash = PoolManager.GetObject("WaterSplash",
                                collision.gameObject.transform.position);
    }

    public virtual void OnBallon(Collision2D collision)
    {
        AudioController.PlaySound("vzriv", StreamGroup.FX);
        // Balloon and plane hits follow the same steps, each with its own controller's Destroy and
        // its own specific event, and both restore speed after 1 s.
        collision.gameObject.GetComponent<FluffyController>().Destroy();
        if (AHeroRoadController.GotInObsticle != null)
            AHeroRoadController.GotInObsticle();
        if (AHeroRoadController.GotInBalloon != null)
            AHeroRoadController.GotInBalloon();
        explosion = PoolManager.GetObject("ComicExplosion",
                                    collision.gameObject.transform.localPosition);
        DOVirtual.DelayedCall(1f, () =>
        {
            if (AHeroRoadController.SpeadNormalized != null)
                AHeroRoadController.SpeadNormalized();
        });
    }

    public virtual void OnPlane(Collision2D collision)
    {
        AudioController.PlaySound("vzriv", StreamGroup.FX);
        collision.gameObject.GetComponent<PlaneController>().Destroy();
        if (AHeroRoadController.GotInObsticle != null)
            AHeroRoadController.GotInObsticle();
        if (AHeroRoadController.GotInPlane != null)
            AHeroRoadController.GotInPlane();
        explosion = PoolManager.GetObject("ComicExplosion",
                                    collision.gameObject.transform.localPosition);
        DOVirtual.DelayedCall(1f, () =>
        {
            if (AHeroRoadController.SpeadNormalized != null)
                AHeroRoadController.SpeadNormalized();
        });
    }

    public virtual void OnCrow(Collision2D collision)
    {
        // A crow is bumped rather than destroyed, so its collider is turned off at the end to stop
        // repeat hits. Like a hole, it raises GotInHole, and it waits the longest, 4 s, before
        // SpeadNormalized.
        AudioController.PlaySound("VoronaCollision", StreamGroup.FX);
        collision.gameObject.GetComponent<CrowController>().Bump();
        if (AHeroRoadController.GotInObsticle != null)
            AHeroRoadController.GotInObsticle();
        if (AHeroRoadController.GotInHole != null)
            AHeroRoadController.GotInHole();
        DOVirtual.DelayedCall(4f, () =>
        {
            if (AHeroRoadController.SpeadNormalized != null)
                AHeroRoadController.SpeadNormalized();
        });
        collision.gameObject.GetComponent<PolygonCollider2D>().enabled = false;

    }
    #endregion
    #endregion
    //----------------------------------------------------
    //----------------------------------------------------
    public virtual void OnCollisionExit2D(Collision2D collision)
    {
        // Leaving a collision raises SpeadNormalized right away, unless the handler took the
        // obstacle out (its collider off, or its object back in the pool); then the handler's
        // timed call restores the speed.
        if (collision.collider.isActiveAndEnabled)
            GoMove();

    }
}
