/*
 * Vertical movement and Spine animation sequences for this road hero and its plane skeleton. While
 * canMove is set and the target scene isn't RoadMylt, holding the pointer steers the body toward
 * its height, and releasing stops it. Jump, Atack, RunDubler and AtackDubler stop the playground
 * and chain plane and hero animations with DOTween delayed calls timed to clip lengths.
 */
using DG.Tweening;
using OBTAVEL;
using UnityEngine;

public class SpiderPlaneController : AHeroRoadController
{
	public Spine.Unity.SkeletonAnimation skeletonAnimatorPlane;
	public Spine.Unity.SkeletonAnimation skeletonAnimatorHero;

	private Rigidbody2D rb;
	private bool inFinger = false;

	void Start()
	{
		rb = gameObject.GetComponent<Rigidbody2D>();
	}

	void Update()
	{
		if(canMove && OBTAVEL.SceneLoader.GetTargetScene() != OBTAVEL.Scenes.RoadMylt){
			if(Input.GetMouseButton(0))
			{
				// swiped is not cleared in this class, so here PostEventSwipe fires only on the
				// first press.
				if(!swiped){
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
		// Whenever canMove is false, the body is held still every frame, even during a press.
		if(!canMove){
			rb.velocity = Vector2.zero;
		}
	}

	private void CheckTapMovement(Vector3 zero)
	{
		Vector2 clickPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		// Keeps the current x so that only y changes. Velocity is five times the gap: a pointer 2
		// units above gives 10 units/s upward, slowing as the gap closes.
		Vector2 target = new Vector2(transform.position.x, clickPosition.y);
		rb.velocity = new Vector2((target - (Vector2)transform.position).x, (target  - (Vector2)transform.position).y) * 5f;
	}
		
	public override void OnCollisionEnter2D(Collision2D collision)
	{
		base.OnCollisionEnter2D(collision);
	}

	public override void GoMove()
	{
		base.GoMove();

		skeletonAnimator.state.SetAnimation(0, "spider_hover_idle", true);
	}

	public override void GoDown()
	{
		skeletonAnimator.state.SetAnimation(0, "spider_fly_down", false);
	}

	public override void StopMoveAnim()
	{
		skeletonAnimator.state.SetAnimation(0, "spider_stop", true);
	}

	public override void Jump(Transform parrentForPlane)
	{
		shadow.SetActive(false);
		PlaygroundController.Instance.StopForRoadMylt();
		// The plane clip plays once. After its duration the hero appears at a fixed offset and
		// runs, the plane loops its empty stop, and the playground slows.
		skeletonAnimatorPlane.state.SetAnimation(0, "spider_1(1)", false);
		float duration = skeletonAnimatorPlane.state.GetCurrent(0).Animation.Duration;
		DOVirtual.DelayedCall(duration, delegate
			{
				shadow.SetActive(false);
				skeletonAnimatorHero.gameObject.SetActive(true);
				skeletonAnimatorHero.gameObject.transform.localPosition = new Vector2(2.41f, -0.95f);
				skeletonAnimatorPlane.state.SetAnimation(0, "spider_stop_emty", true);
				// With worldPositionStays true, the plane keeps its place on screen when it is
				// reparented.
				skeletonAnimatorPlane.gameObject.transform.SetParent(parrentForPlane, true);
				skeletonAnimatorHero.state.SetAnimation(0, "run", true);
				PlaygroundController.Instance.SpeadSlowForRoadMylt();
			});
	}

	public override void Atack()
	{
		PlaygroundController.Instance.StopForRoadMylt();
		// Moves to GetScreen.left plus 5 over 2 s; the 2 s delayed call starts the plane clips
		// when that move ends.
		transform.DOMoveX(GetScreen.left + 5, 2f);
		DOVirtual.DelayedCall(2, delegate
		{
			shadow.SetActive(false);
			skeletonAnimatorPlane.state.SetAnimation(0, "spider_1(1)", false);
			float duration = skeletonAnimatorPlane.state.GetCurrent(0).Animation.Duration;
			DOVirtual.DelayedCall(duration, delegate
			{
				shadow.SetActive(false);
				skeletonAnimatorPlane.state.SetAnimation(0, "spider_At2(1)", true);
			});
		});
	}

	public override void RunDubler(Transform parrentForPlane)
	{
		shadow.SetActive(false);
		skeletonAnimatorPlane.state.SetAnimation(0, "spider_stop_emty", true);
		skeletonAnimatorPlane.gameObject.transform.SetParent(parrentForPlane, true);
		// Unlike Jump, this switches straight to running without playing a plane clip first.
		skeletonAnimatorHero.gameObject.transform.localPosition = new Vector2(1.02f, -2.19f);
		skeletonAnimatorHero.state.SetAnimation(0, "run", true);
		PlaygroundController.Instance.SpeadSlowForRoadMylt();
	}

	public override void AtackDubler()
	{
		PlaygroundController.Instance.StopForRoadMylt();
		// Same approach move as Atack, but afterwards the hero, not the plane, plays the looping
		// attack.
		transform.DOMoveX(GetScreen.left + 5, 2f);
		DOVirtual.DelayedCall(2, delegate
			{
				shadow.SetActive(false);
				skeletonAnimatorPlane.state.SetAnimation(0, "spider_stop_emty", true);
				skeletonAnimatorHero.state.SetAnimation(0, "attack_all", true);
			});
	}

	void PlayPlaneAttack()
	{
		// Matches the delayed part of Atack, without the approach move or the playground stop.
		shadow.SetActive(false);
		skeletonAnimatorPlane.state.SetAnimation(0, "spider_1(1)", false);
		float duration = skeletonAnimatorPlane.state.GetCurrent(0).Animation.Duration;
		DOVirtual.DelayedCall(duration, delegate
				{
					shadow.SetActive(false);
					skeletonAnimatorPlane.state.SetAnimation(0, "spider_At2(1)", true);
				});
	}

	void PlayDublerAttack()
	{
		// Matches the delayed part of AtackDubler.
		shadow.SetActive(false);
		skeletonAnimatorPlane.state.SetAnimation(0, "spider_stop_emty", true);
		skeletonAnimatorHero.state.SetAnimation(0, "attack_all", true);
	}
}
