using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;

public class IceBoss : ABossPlayground
{
	/// <summary>
	/// Damage counts only when the pointer is over this boss itself, not just when a weapon touches
	/// it.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag.Equals("Mouses") || coll.gameObject.tag.Equals("Scream") || coll.gameObject.tag.Equals("Fire") || coll.gameObject.tag.Equals("Web") || coll.gameObject.tag.Equals("Liser"))
		{
			GameObject fastCheck = CheckPoint();
			if (fastCheck != null && fastCheck.gameObject.name.Equals(base.gameObject.name))
			{
				if (!AudioControllerBase.IsSoundPlaying("shot"))
				{
					// Skips the shot sound while one plays, so rapid hits don't stack it.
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
		// Takes the first collider on a single fixed layer mask under the pointer; with
		// overlapping colliders the pick follows the returned order.
		Collider2D[] hit = Physics2D.OverlapPointAll(mousePosition, 262144);
		GameObject aimPoint = null;
		if (hit.Length > 0)
		{
			aimPoint = hit[0].gameObject;
		}
		return aimPoint;
	}

	public override void RotateAndActionBullet(Vector3 target)
	{
		AudioController.Play("FireShoot-remade").SetGroup(StreamGroup.FX).Loop(true)
			.Start();
		Vector3 endPos = new Vector3(base.gameObject.transform.position.x + 4f, base.gameObject.transform.position.y + 3f);
		GameObject bullet = PoolManager.GetObject("Sosulka_stream", endPos);
		base.pointer.transform.position = endPos;
		// Aims 2 units above the target; the direction is reversed so it points from the muzzle to
		// the target.
		Vector3 vector = new Vector3(target.x, target.y + 2f, 0f);
		base.pointer.transform.position = vector;
		Vector3 direction = endPos - base.pointer.transform.position;
		direction = new Vector3(0f - direction.x, 0f - direction.y, 0f);
		bullet.transform.right = direction;
		this.waterStream.SetActive(true);
		this.waterStream.transform.right = direction;
		base.Invoke("DelayDisableStream", 0.5f);
		float distance = Vector3.Distance(bullet.transform.position, vector);
		// bulletSpeed scales time per unit, so a larger value is slower: distance 5 at 0.2 takes 1
		// s.
		float time = distance * bulletSpeed;
		bullet.transform.DOMove(vector, time).SetEase(Ease.Linear);
	}

	public override void IdleRandAnim()
	{
		base.animator.state.ClearTrack(1);
		if (Random.Range(0, 2) == 0)
		{
			base.animator.state.SetAnimation(0, "idel2", true);
		}
		else
		{
			base.animator.state.SetAnimation(0, "talk", true);
		}
	}

	public override void HitAnim()
	{
		base.animator.state.SetAnimation(0, "hit_back_top", false);
	}

	public override void IdleAnim()
	{
		base.animator.state.ClearTrack(1);
		base.animator.state.SetAnimation(0, "idel3", true);
	}

	/// <summary>
	/// Restarts the top and bottom walk tracks only when they differ, so repeated calls don't reset
	/// the loop.
	/// </summary>
	public override void RunAnim()
	{
		if (!base.animator.state.GetCurrent(0).Animation.Name.Equals("walk - Walk_top"))
		{
			base.animator.state.SetAnimation(0, "walk - Walk_top", true);
		}
		if (base.animator.state.GetCurrent(1) != null)
		{
			if (!base.animator.state.GetCurrent(1).Animation.Name.Equals("walk - walk_bottom"))
			{
				base.animator.state.SetAnimation(1, "walk - walk_bottom", true);
			}
		}
		else
		{
			base.animator.state.SetAnimation(1, "walk - walk_bottom", true);
		}
	}
}
