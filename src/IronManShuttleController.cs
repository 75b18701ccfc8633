/*
 * Iron Man shuttle animations: damage and shoot each play their clip once, then IdleAnim runs
 * after the clip's length, clearing both flags and looping idle.
 */
using UnityEngine;

public class IronManShuttleController : ShuttleController
{
    public override void DamageAnim()
    {
        if (!damageInProcess)
        {
            damageInProcess = true;
            // Drops a pending IdleAnim from the other clip so the idle return follows this clip's
            // length.
            CancelInvoke();
            animator.state.SetAnimation(0, "hit_asteroid_iron", false);
            delay = animator.state.GetCurrent(0).Animation.Duration;
            Invoke(nameof(IdleAnim), delay);
        }
    }

    public override void ShootAnim()
    {
        if (!shootInProcess)
        {
            shootInProcess = true;
            CancelInvoke();
            animator.state.SetAnimation(0, "hit_space_iron", false);
            delay = animator.state.GetCurrent(0).Animation.Duration;
            Invoke(nameof(IdleAnim), delay);
        }
    }

    public override void IdleAnim()
    {
        shootInProcess = false;
        damageInProcess = false;
        animator.state.SetAnimation(0, "iron_plane_idle", true);
       
    }
}
