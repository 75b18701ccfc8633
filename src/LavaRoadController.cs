/*
 * Lava-boss road controller: walk loops, and the idle coroutine alternates "idel2" and "talk"
 * without end, waiting out each clip's duration.
 */
using System.Collections;
using UnityEngine;

public class LavaRoadController : ABossRoadController
{    
    public override void SetWalkAnim()
    {
        animator.state.SetAnimation(0, "walk", true);
    }

    public override IEnumerator RandIdleAnim()
    {
        while (true)
        {
            animator.state.SetAnimation(0, "idel2", false);
            // The duration is read after SetAnimation, so it belongs to the clip just started.
            float animationTime = animator.state.GetCurrent(0).Animation.Duration;
            yield return new WaitForSeconds(animationTime);
            animator.state.SetAnimation(0, "talk", false);
            animationTime = animator.state.GetCurrent(0).Animation.Duration;
            yield return new WaitForSeconds(animationTime);
        }
    }
}
