/*
 * Drives a flying hero's animations for a shuttle: one damage clip, an idle-hit loop while
 * shooting and a fly loop at rest. Both paths end in IdleAnim, which clears the in-process flags:
 * damage after its clip's duration, and shooting one second after the last shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SuperManShuttleController : ShuttleController
{
    private int timer;
    private int timeHit = 1;      

	private IEnumerator Timer()
	{
		while (timer != timeHit)
		{
			timer++;
			yield return new WaitForSeconds(1);
		}
		timer = 0;
		IdleAnim();
	}
    public override void DamageAnim()
	{
        if (!damageInProcess)
        {
            damageInProcess = true;
            // Cancels a pending IdleAnim so the earlier one cannot cut this damage clip short.
            CancelInvoke();
            animator.state.SetAnimation(0, "hit_asteroid_superhiro", false);
            delay = animator.state.GetCurrent(0).Animation.Duration;
            Invoke("IdleAnim", delay);
        }
    }

    public override void ShootAnim()
    {
        // Restarting the timer on each shot keeps the shoot loop running until one second passes
        // without a shot.
        StopCoroutine("Timer");
        timer = 0;
        if (!animator.state.GetCurrent(0).Animation.Name.Equals("hit_space_idel_superhiro"))
        {
            animator.state.SetAnimation(0, "hit_space_idel_superhiro", true);
        }
        StartCoroutine("Timer");
    }

    public override void IdleAnim()
    {
        shootInProcess = false;
        damageInProcess = false;
        animator.state.SetAnimation(0, "fly", true);
    }
}
