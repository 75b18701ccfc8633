/*
 * Controls the Hulk vehicle on the road level. While canMove is set, holding the mouse button
 * steers it vertically toward the pointer through Rigidbody2D velocity; releasing the button or
 * losing canMove stops it. Collision overrides play a hit animation and sound, then return to the
 * idle loop after a short DOTween delay. Jump and Atack stop the road and play the plane's clip,
 * then switch to the hero running or to the attack loop; the Dubler variants reach the same end
 * states without the lead-in.
 */
using DG.Tweening;
using OBTAVEL;
using Spine.Unity;
using UnityEngine;

public class HulkMobileController : AHeroRoadController
{
	public SkeletonAnimation skeletonAnimatorPlane;

	public SkeletonAnimation skeletonAnimatorHero;

	private Animator animator;

	private Rigidbody2D rb;

	private bool inFinger;

	private void Start()
	{
		rb = gameObject.GetComponent<Rigidbody2D>();
	}

	private void Update()
	{
		if (canMove)
		{
			if (Input.GetMouseButton(0))
			{
				// PostEventSwipe fires on the first held frame while swiped is false; later frames
				// skip it.
				if (!swiped)
				{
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
		if (!canMove)
		{
			rb.velocity = Vector2.zero;
		}
	}

	public override void OnCollisionEnter2D(Collision2D collision)
	{
		base.OnCollisionEnter2D(collision);
	}

	private void CheckTapMovement(Vector3 zero)
	{
		Vector2 fingerPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Vector2 target = new Vector2(transform.position.x, fingerPos.y);
		// The target keeps the current x, so only vertical motion results. Speed is five times the
		// remaining gap: a pointer 2 units above gives 10 units/s upward, slowing as the gap
		// closes.
		rb.velocity = new Vector2((target - (Vector2)transform.position).x, (target - (Vector2)transform.position).y) * 5f;
	}

	public override void GoMove()
	{
		base.GoMove();
		skeletonAnimator.state.SetAnimation(0, "hulk_mobile_idle", true);
	}

	/// <summary>
	/// Empty override, so the base GoDown does not run for this vehicle.
	/// </summary>
	public override void GoDown()
	{
	}

	public override void StopMoveAnim()
	{
		skeletonAnimator.state.SetAnimation(0, "hulk_mobile_stop", true);
	}

	public override void MoveOnFinishPos()
	{
		gameObject.transform.DOMove(new Vector3(startLocalPosition.position.x, 0.6f, 0f), 1f);
	}

	public override void OnHole(Collision2D collision)
	{
		base.OnHole(collision);
		AudioController.PlaySound("car-hole", StreamGroup.FX);
		skeletonAnimator.state.SetAnimation(0, "hulk_mobile_in_hole", true);
		// The false argument keeps the delay on scaled time, so setting timeScale to zero also
		// holds back the return to idle.
		DOVirtual.DelayedCall(0.5f, delegate
		{
			skeletonAnimator.state.SetAnimation(0, "hulk_mobile_idle", true);
		}, false);
	}

	public override void OnWheel(Collision2D collision)
	{
		base.OnWheel(collision);
		skeletonAnimator.state.SetAnimation(0, "hulk_mobile_stop", true);
		AudioController.PlaySound("vzriv", StreamGroup.FX);
		DOVirtual.DelayedCall(0.1f, delegate
		{
			skeletonAnimator.state.SetAnimation(0, "hulk_mobile_idle", true);
		}, false);
	}

	public override void OnBuckler(Collision2D collision)
	{
		base.OnBuckler(collision);
		skeletonAnimator.state.SetAnimation(0, "hulk_mobile_stop", true);
		AudioController.PlaySound("vzriv", StreamGroup.FX);
		DOVirtual.DelayedCall(0.1f, delegate
		{
			skeletonAnimator.state.SetAnimation(0, "hulk_mobile_idle", true);
		}, false);
	}

	public override void Jump(Transform parrentForPlane)
	{
		PlaygroundController.Instance.StopForRoadMylt();
		skeletonAnimatorPlane.state.SetAnimation(0, "hulk_mobile_3", false);
		// The delay equals the plane clip's length, so the hero appears just as the jump clip
		// ends.
		float jumpAnimTime = skeletonAnimatorPlane.state.GetCurrent(0).Animation.Duration;
		DOVirtual.DelayedCall(jumpAnimTime, delegate
		{
			skeletonAnimatorHero.gameObject.SetActive(true);
			skeletonAnimatorPlane.state.SetAnimation(0, "hulk_mobile_stop_empty", true);
			// Reparents the plane while keeping its world position, then places the hero at local
			// (2, -3), sets it running and lets the road resume slowly.
			skeletonAnimatorPlane.gameObject.transform.SetParent(parrentForPlane, true);
			skeletonAnimatorHero.gameObject.transform.localPosition = new Vector2(2f, -3f);
			skeletonAnimatorHero.state.SetAnimation(0, "run", true);
			PlaygroundController.Instance.SpeadSlowForRoadMylt();
		}, false);
	}

	public override void Atack()
	{
		PlaygroundController.Instance.StopForRoadMylt();
		// Slides to 5 units right of the screen's left edge over 2 s; the 2 s delayed call fires
		// as that move ends.
		transform.DOMoveX(GetScreen.left + 5f, 2f);
		DOVirtual.DelayedCall(2f, delegate
		{
			skeletonAnimatorPlane.state.SetAnimation(0, "hulk_mobile_3", false);
			float jumpAnimTime = skeletonAnimatorPlane.state.GetCurrent(0).Animation.Duration;
			DOVirtual.DelayedCall(jumpAnimTime, delegate
			{
				skeletonAnimatorPlane.state.SetAnimation(0, "hulk_mobile_at(1)", true);
			}, false);
		}, false);
	}

	/// <summary>
	/// Applies the same end state as Jump's delayed step, immediately.
	/// </summary>
	public override void RunDubler(Transform parrentForPlane)
	{
		skeletonAnimatorPlane.state.SetAnimation(0, "hulk_mobile_stop_empty", true);
		skeletonAnimatorPlane.gameObject.transform.SetParent(parrentForPlane, true);
		skeletonAnimatorHero.gameObject.transform.localPosition = new Vector2(2f, -3f);
		skeletonAnimatorHero.state.SetAnimation(0, "run", true);
		PlaygroundController.Instance.SpeadSlowForRoadMylt();
	}

	public override void AtackDubler()
	{
		PlaygroundController.Instance.StopForRoadMylt();
		transform.DOMoveX(GetScreen.left + 5f, 2f);
		DOVirtual.DelayedCall(2f, delegate
		{
			skeletonAnimatorPlane.state.SetAnimation(0, "hulk_mobile_stop_empty", true);
			skeletonAnimatorHero.state.SetAnimation(0, "attack_all", true);
		}, false);
	}
}
