/*
 * Moves a flying hero up and down toward the pointer using its rigidbody, and plays its road
 * animations. In scenes other than RoadMylt, holding the button sets a velocity toward the
 * pointer's height. Releasing the button, or losing canMove, sets the velocity to zero.
 */
using DG.Tweening;
using OBTAVEL;
using UnityEngine;
using Spine.Unity;

public class SuperManPlaneController : AHeroRoadController
{
    public SkeletonAnimation skeletonAnimatorHero;

    private Rigidbody2D rb;
    private bool inFinger;

    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (canMove && SceneLoader.GetTargetScene() != Scenes.RoadMylt)
        {
            if (Input.GetMouseButton(0))
            {
                if (!swiped)
                {
                    swiped = true;
                    // The swipe event is posted once, on the first press, because swiped stays
                    // true.
                    PostEventSwipe();
                }
                CheckTapMovement(Vector3.zero);
            }
            if (Input.GetMouseButtonUp(0))
            {
                rb.velocity = Vector2.zero;
            }
        }
        if (!canMove)
        {
            // Runs every frame while movement is off, so physics cannot drift the hero.
            rb.velocity = Vector2.zero;
        }
    }


    public override void OnCollisionEnter2D(Collision2D collision)
    {
        base.OnCollisionEnter2D(collision);
    }

    void CheckTapMovement(Vector3 zero)
    {
        Vector2 fingerPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 target = new Vector2(transform.position.x, fingerPos.y);
        // The target shares the hero's x, so only vertical speed is set: 5 times the gap. A
        // pointer 2 units above gives 10 units/s upward, slowing as the gap closes.
        rb.velocity = new Vector2((target - (Vector2)transform.position).x, (target - (Vector2)transform.position).y) * 5;
    }


    public override void GoMove()
    {
        base.GoMove();
        skeletonAnimator.state.SetAnimation(0, "fly", true);
    }

    public override void GoDown()
    {
        skeletonAnimator.state.SetAnimation(0, "fly_down", false);
    }

    public override void Jump(Transform parrentForPlane)
    {
        shadow.SetActive(false);
        skeletonAnimatorHero.state.SetAnimation(0, "run", true);
        PlaygroundController.Instance.SpeadSlowForRoadMylt();
    }

    public override void Atack()
    {
        PlaygroundController.Instance.StopForRoadMylt();
        // The 2 s move to 6 units from the left screen edge matches the 2 s delay, so the attack
        // loop starts once the hero arrives.
        transform.DOMoveX(GetScreen.left + 6, 2.0f);
        DOVirtual.DelayedCall(2f, () =>
        {
            shadow.SetActive(false);
            skeletonAnimatorHero.state.SetAnimation(0, "attack_all", true);
        });


    }

    /// <summary>
    /// Repeats the body of the delayed call in Atack.
    /// </summary>
    void PlayAttack()
    {
        shadow.SetActive(false);
        skeletonAnimatorHero.state.SetAnimation(0, "attack_all", true);
    }
}
