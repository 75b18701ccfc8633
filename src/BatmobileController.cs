/*
 * Steers a road vehicle. While canMove is set and the mouse button is held, its velocity pulls it
 * vertically toward the pointer, its sorting order follows its height, and the first press posts a
 * swipe event. Hole, wheel and buckler collisions play a sound and a brief animation, then return
 * to idle. Jump, Atack and their Dubler variants stop the road through PlaygroundController, chain
 * plane animations with DOTween delays, and detach the plane to a given parent while the hero
 * runs.
 */
using DG.Tweening;
using OBTAVEL;
using Spine.Unity;
using UnityEngine;

public class BatmobileController : AHeroRoadController
{
	private void Start()
	{
		this.rb = gameObject.GetComponent<Rigidbody2D>();
	}

	private void Update()
	{
		if (this.canMove)
		{
			if (Input.GetMouseButton(0))
			{
				// The swiped flag limits PostEventSwipe to the first held frame while it stays
				// set.
				if (!this.swiped)
				{
					this.swiped = true;
					this.PostEventSwipe();
				}
				this.CheckLayer();
				this.CheckTapMovement(Vector3.zero);
			}
			if (Input.GetMouseButtonUp(0))
			{
				// Releasing the button zeroes velocity so the vehicle does not keep drifting.
				this.rb.velocity = Vector2.zero;
			}
		}
		if (!this.canMove)
		{
			this.rb.velocity = Vector2.zero;
		}
	}

	public override void OnCollisionEnter2D(Collision2D collision)
	{
		base.OnCollisionEnter2D(collision);
	}

	private void CheckTapMovement(Vector3 zero)
	{
		Vector2 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// x is kept, so only y follows the pointer. Velocity is the offset times 5: a pointer 2
		// units above gives 10 units/s upward, slowing as the gap closes.
		Vector2 target = new Vector2(transform.position.x, worldPoint.y);
		this.rb.velocity = new Vector2((target - (Vector2)transform.position).x, (target - (Vector2)transform.position).y) * 5f;
	}

	private void CheckLayer()
	{
		// Thresholds are checked from lowest upward, and lower positions draw in front: y -3 gives
		// -5, y -1 gives -15, y 2 gives -25, and at 5 or above the order is left unchanged.
		if (transform.position.y < -2.3f)
		{
			this.plane.sortingOrder = -5;
			this.hero.sortingOrder = -5;
			return;
		}
		if (transform.position.y < -0.12f)
		{
			this.plane.sortingOrder = -15;
			this.hero.sortingOrder = -15;
			return;
		}
		if (transform.position.y < 5f)
		{
			this.plane.sortingOrder = -25;
			this.hero.sortingOrder = -25;
		}
	}

	public override void GoMove()
	{
		base.GoMove();
		this.skeletonAnimator.state.SetAnimation(0, "batmobile_idle", true);
	}

	public override void GoDown()
	{
	}

	public override void StopMoveAnim()
	{
		this.skeletonAnimator.state.SetAnimation(0, "batmobile_stop", true);
	}

	public override void MoveOnFinishPos()
	{
		// Moves to the start point's x at y 0.1 over 1 s.
		gameObject.transform.DOMove(new Vector3(this.startLocalPosition.position.x, 0.1f, 0f), 1f);
	}

	public override void OnHole(Collision2D collision)
	{
		base.OnHole(collision);
		AudioController.PlaySound("car-hole", StreamGroup.FX);
		this.skeletonAnimator.state.SetAnimation(0, "batmobile_in_hole", true);
		// The hole animation switches back to idle after 0.5 s; wheel and buckler hits switch back
		// after 0.1 s.
		DOVirtual.DelayedCall(0.5f, delegate()
		{
			this.skeletonAnimator.state.SetAnimation(0, "batmobile_idle", true);
		}, false);
	}

	public override void OnWheel(Collision2D collision)
	{
		base.OnWheel(collision);
		this.skeletonAnimator.state.SetAnimation(0, "batmobile_stop", true);
		AudioController.PlaySound("vzriv", StreamGroup.FX);
		DOVirtual.DelayedCall(0.1f, delegate()
		{
			this.skeletonAnimator.state.SetAnimation(0, "batmobile_idle", true);
		}, false);
	}

	public override void OnBuckler(Collision2D collision)
	{
		base.OnBuckler(collision);
		this.skeletonAnimator.state.SetAnimation(0, "batmobile_stop", true);
		AudioController.PlaySound("vzriv", StreamGroup.FX);
		DOVirtual.DelayedCall(0.1f, delegate()
		{
			this.skeletonAnimator.state.SetAnimation(0, "batmobile_idle", true);
		}, false);
	}

	public override void Jump(Transform parrentForPlane)
	{
		PlaygroundController.Instance.StopForRoadMylt();
		this.skeletonAnimatorPlane.state.SetAnimation(0, "batmobile_1(1)", false);
		// The delay is read right after the animation is set, so the callback runs as the plane
		// animation ends.
		DOVirtual.DelayedCall(this.skeletonAnimatorPlane.state.GetCurrent(0).Animation.Duration, delegate()
		{
			this.skeletonAnimatorHero.gameObject.SetActive(true);
			this.skeletonAnimatorPlane.state.SetAnimation(0, "batmobile_stop_empty", true);
			this.skeletonAnimatorPlane.gameObject.transform.SetParent(parrentForPlane, true);
			// The offset is local to the hero's parent, so it places the hero relative to the
			// vehicle.
			this.skeletonAnimatorHero.gameObject.transform.localPosition = new Vector2(1.02f, -2.19f);
			this.skeletonAnimatorHero.state.SetAnimation(0, "run", true);
			PlaygroundController.Instance.SpeadSlowForRoadMylt();
		}, false);
	}

	public override void Atack()
	{
		PlaygroundController.Instance.StopForRoadMylt();
		// Moves to 5 units right of the screen's left edge over 2 s; the 2 s delayed call starts
		// the animation on arrival.
		transform.DOMoveX(GetScreen.left + 5f, 2f);
		DOVirtual.DelayedCall(2f, delegate()
		{
			this.skeletonAnimatorPlane.state.SetAnimation(0, "batmobile_1(1)", false);
			DOVirtual.DelayedCall(this.skeletonAnimatorPlane.state.GetCurrent(0).Animation.Duration, delegate()
			{
				this.skeletonAnimatorPlane.state.SetAnimation(0, "batmobile_at(1)", true);
			}, false);
		}, false);
	}

	public override void RunDubler(Transform parrentForPlane)
	{
		// Same steps as the end of Jump, without the plane jump animation or activating the hero.
		this.skeletonAnimatorPlane.state.SetAnimation(0, "batmobile_stop_empty", true);
		this.skeletonAnimatorPlane.gameObject.transform.SetParent(parrentForPlane, true);
		this.skeletonAnimatorHero.gameObject.transform.localPosition = new Vector2(1.02f, -2.19f);
		this.skeletonAnimatorHero.state.SetAnimation(0, "run", true);
		PlaygroundController.Instance.SpeadSlowForRoadMylt();
	}

	public override void AtackDubler()
	{
		PlaygroundController.Instance.StopForRoadMylt();
		transform.DOMoveX(GetScreen.left + 5f, 2f);
		DOVirtual.DelayedCall(2f, delegate()
		{
			this.skeletonAnimatorPlane.state.SetAnimation(0, "batmobile_stop_empty", true);
			this.skeletonAnimatorHero.state.SetAnimation(0, "attack_all", true);
		}, false);
	}

	public SkeletonAnimation skeletonAnimatorPlane;

	public SkeletonAnimation skeletonAnimatorHero;

	/// <summary>
	/// Renderers whose sortingOrder CheckLayer sets from the vehicle's height.
	/// </summary>
	public MeshRenderer plane;

	public MeshRenderer hero;

	private Animator animator;

	private Rigidbody2D rb;

	private bool inFinger;
}
