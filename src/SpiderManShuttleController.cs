/*
 * Spine animation states for this shuttle: damage and shoot each play a one-shot clip, cancel
 * pending invokes and schedule IdleAnim after the clip's duration, which clears both busy flags.
 */
using UnityEngine;

public class SpiderManShuttleController : ShuttleController
{
	public override void DamageAnim()
	{
		// Repeat damage calls are ignored until IdleAnim resets the flag.
		if(!damageInProcess){
			damageInProcess = true;
			CancelInvoke();
			animator.state.SetAnimation(0, "hit_asteroid_spider", false);
			delay = animator.state.GetCurrent(0).Animation.Duration;
			Invoke("IdleAnim", delay);
		}
	}

	public override void ShootAnim()
	{
		if(!shootInProcess){
			shootInProcess = true;
			CancelInvoke();
			animator.state.SetAnimation(0, "hit_space_spider", false);
			delay = animator.state.GetCurrent(0).Animation.Duration;
			Invoke("IdleAnim", delay);
		}
	}

	public override void IdleAnim()
	{
		shootInProcess = false;
		damageInProcess = false;
		animator.state.SetAnimation(0, "spider_hover_idle", true);
	}
}
