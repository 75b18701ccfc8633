/*
 * Ice boss on the playground. It takes a hit when a hero projectile with one of five tags enters
 * its trigger, but only while the pointer is over it. It fires Sosulka_stream icicles at a target
 * together with a brief water stream effect, and sets idle, hit and walk animations on its Spine
 * tracks.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;

public class IceBoss : ABossPlayground
{
	public void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag.Equals("Mouses") || coll.gameObject.tag.Equals("Scream") || coll.gameObject.tag.Equals("Fire") || coll.gameObject.tag.Equals("Web") || coll.gameObject.tag.Equals("Liser"))
		{
			GameObject underPointer = CheckPoint();
			// Compares this object with the first layer-18 collider under the pointer by name, so
			// another object with the same name also passes.
			if (underPointer != null && underPointer.name.Equals(gameObject.name))
			{
				// The shot sound starts only when it is not already playing, so rapid hits do not
				// stack it.
				if (!AudioControllerBase.IsSoundPlaying("shot"))
				{
					AudioController.Play("shot").SetGroup(StreamGroup.FX).SetVolume(0.2f)
						.Start();
				}
				this.Hit();
				Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				this.splashHit = PoolManager.GetObject("SparksExplosionBigger", mousePosition);
				this.splashHit = null;
			}
		}
	}

	private GameObject CheckPoint()
	{
		Vector3 mousePoint = Input.mousePosition;
		Vector2 mousePosition = Camera.main.ScreenToWorldPoint(mousePoint);
		// Takes the first collider on layer 18 under the pointer; with overlapping colliders the
		// pick follows the returned order.
		Collider2D[] targets = Physics2D.OverlapPointAll(mousePosition, 1 << 18);
		GameObject underPointer = null;
		if (targets.Length > 0)
		{
			underPointer = targets[0].gameObject;
		}
		return underPointer;
	}

	public override void RotateAndActionBullet(Vector3 target)
	{
		AudioController.Play("FireShoot-remade").SetGroup(StreamGroup.FX).Loop(true)
			.Start();
		Vector3 muzzlePos = new Vector3(gameObject.transform.position.x + 4f, gameObject.transform.position.y + 3f);
		GameObject bullet = PoolManager.GetObject("Sosulka_stream", muzzlePos);
		pointer.transform.position = muzzlePos;
		Vector3 aimPos = new Vector3(target.x, target.y + 2f, 0f);
		pointer.transform.position = aimPos;
		// Negating muzzle minus aim gives the direction from the muzzle toward the point 2 units
		// above the target; the icicle and the stream both face that way.
		Vector3 direction = muzzlePos - pointer.transform.position;
		direction = new Vector3(-direction.x, -direction.y, 0f);
		bullet.transform.right = direction;
		this.waterStream.SetActive(true);
		this.waterStream.transform.right = direction;
		Invoke("DelayDisableStream", 0.5f);
		float distance = Vector3.Distance(bullet.transform.position, aimPos);
		// bulletSpeed works as seconds per unit: a distance of 10 with bulletSpeed 0.1 gives a 1 s
		// linear flight.
		float time = distance * bulletSpeed;
		bullet.transform.DOMove(aimPos, time).SetEase(Ease.Linear);
	}

	public override void IdleRandAnim()
	{
		animator.state.ClearTrack(1);
		// Integer Random.Range excludes 2, so each idle is chosen half the time; clearing track 1
		// first stops the walk legs.
		if (Random.Range(0, 2) == 0)
		{
			animator.state.SetAnimation(0, "idel2", true);
		}
		else
		{
			animator.state.SetAnimation(0, "talk", true);
		}
	}

	public override void HitAnim()
	{
		animator.state.SetAnimation(0, "hit_back_top", false);
	}

	public override void IdleAnim()
	{
		animator.state.ClearTrack(1);
		animator.state.SetAnimation(0, "idel3", true);
	}

	public override void RunAnim()
	{
		// Animations are set only when not already playing, so calling RunAnim every frame does
		// not restart the walk loop; track 1 carries the lower body.
		if (!animator.state.GetCurrent(0).Animation.Name.Equals("walk - Walk_top"))
		{
			animator.state.SetAnimation(0, "walk - Walk_top", true);
		}
		if (animator.state.GetCurrent(1) != null)
		{
			if (!animator.state.GetCurrent(1).Animation.Name.Equals("walk - walk_bottom"))
			{
				animator.state.SetAnimation(1, "walk - walk_bottom", true);
			}
		}
		else
		{
			animator.state.SetAnimation(1, "walk - walk_bottom", true);
		}
	}
}
