/*
 * Steers the hero's plane vertically toward the held pointer and scripts road scenes through Spine
 * clips and DOTween delayed calls. Jump and RunDubler detach the empty plane into a given parent
 * and show the hero running. Atack and AtackDubler first slide the plane toward the left screen
 * edge, then start attack clips. Velocity is zeroed when the pointer is released or movement is
 * disabled.
 */
using UnityEngine;
using DG.Tweening;

public class IronPlaneController : AHeroRoadController
{
    public Spine.Unity.SkeletonAnimation skeletonAnimatorPlane;
    public Spine.Unity.SkeletonAnimation skeletonAnimatorHero;
    private Rigidbody2D rb;
    private AnimatorClipInfo[] clInf;
    private AnimationClip clip;
    private float deltaPosition;

    // Use this for initialization
    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {

        // Steering is skipped in the RoadMylt scene, where the scripted methods below take over.
        if (canMove && OBTAVEL.SceneLoader.GetTargetScene() != OBTAVEL.Scenes.RoadMylt)
        {
            if (Input.GetMouseButton(0))
            {
                if (!swiped)
                {
                    // The swipe event is posted only on the first held frame while swiped is
                    // false.
                    swiped = true;
                    PostEventSwipe();
                }
                CheckTapMovement(Vector3.zero);
            }

            if (Input.GetMouseButtonUp(0))
            {
                rb.velocity = Vector2.zero;
            }
        }
        // Checked after input, so disabling movement stops the plane even mid-drag.
        if (!canMove)
            rb.velocity = Vector2.zero;
    }

    private void CheckTapMovement(Vector3 zero)
    {
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 target = new Vector2(transform.position.x, mousePos.y);
        // Target x equals the plane's own x, so only vertical speed results; example: plane at y
        // 1, pointer at y 3 gives velocity (0, 10), which shrinks as the gap closes.
        rb.velocity = new Vector2((target - (Vector2)transform.position).x, (target - (Vector2)transform.position).y) * 5;
    }

    public override void OnCollisionEnter2D(Collision2D collision)
    {
        base.OnCollisionEnter2D(collision);
    }

    public override void GoMove()
    {
        base.GoMove();
        skeletonAnimator.state.SetAnimation(0, "iron_plane_idle", true);
    }

    public override void GoDown()
    {
        skeletonAnimator.state.SetAnimation(0, "iron_plane_fly_down", false);
    }

    public override void StopMoveAnim()
    {
        skeletonAnimator.state.SetAnimation(0, "iron_stop", true);
    }

    public override void Jump(Transform parrentForPlane)
    {
        shadow.SetActive(false);
        PlaygroundController.Instance.StopForRoadMylt();
        skeletonAnimatorPlane.state.SetAnimation(0, "iron_1", false);
        // Read right after SetAnimation, so the delayed call fires when iron_1 ends.
        float time2Anim = skeletonAnimatorPlane.state.GetCurrent(0).Animation.Duration;
        DG.Tweening.DOVirtual.DelayedCall(time2Anim, () =>
        {
            shadow.SetActive(false);
            skeletonAnimatorHero.gameObject.SetActive(true);
            // The hero is placed at a fixed local offset; RunDubler uses a slightly different one.
            skeletonAnimatorHero.gameObject.transform.localPosition = new Vector2(0.78f, -2.24f);
            skeletonAnimatorPlane.state.SetAnimation(0, "iron_stop_emty", true);
            // worldPositionStays keeps the plane where it is on screen while it leaves this
            // object.
            skeletonAnimatorPlane.gameObject.transform.SetParent(parrentForPlane, true);
            skeletonAnimatorHero.state.SetAnimation(0, "run", true);
            PlaygroundController.Instance.SpeadSlowForRoadMylt();
        });
    }

    public override void Atack()
    {
        PlaygroundController.Instance.StopForRoadMylt();
        // The slide takes 2 s, and the delayed call uses the same 2 s, so the clips start when the
        // plane arrives 5 units right of the left edge.
        transform.DOMoveX(OBTAVEL.GetScreen.left + 5, 2);
        DG.Tweening.DOVirtual.DelayedCall(2, () =>
        {
            shadow.SetActive(false);
            skeletonAnimatorPlane.state.SetAnimation(0, "iron_1", false);
            float time2Anim = skeletonAnimatorPlane.state.GetCurrent(0).Animation.Duration;
            // Nested delay: the looping iron_at starts only after iron_1 finishes.
            DG.Tweening.DOVirtual.DelayedCall(time2Anim, () =>
            {
                shadow.SetActive(false);
                skeletonAnimatorPlane.state.SetAnimation(0, "iron_at", true);
            });
        });
    }

    public override void RunDubler(Transform parrentForPlane)
    {
        shadow.SetActive(false);
        skeletonAnimatorPlane.state.SetAnimation(0, "iron_stop_emty", true);
        skeletonAnimatorPlane.gameObject.transform.SetParent(parrentForPlane, true);
        skeletonAnimatorHero.gameObject.transform.localPosition = new Vector2(1.02f, -2.19f);
        skeletonAnimatorHero.state.SetAnimation(0, "run", true);
        PlaygroundController.Instance.SpeadSlowForRoadMylt();
    }

    public override void AtackDubler()
    {
        PlaygroundController.Instance.StopForRoadMylt();
        transform.DOMoveX(OBTAVEL.GetScreen.left + 5, 2);

        DG.Tweening.DOVirtual.DelayedCall(2, () =>
        {
            shadow.SetActive(false);
            skeletonAnimatorPlane.state.SetAnimation(0, "iron_stop_emty", true);
            skeletonAnimatorHero.state.SetAnimation(0, "attack_all", true);
        });

    }
}
