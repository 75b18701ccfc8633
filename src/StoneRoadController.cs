/*
 * Stone boss animations for the road phase: a looping walk and an endless idle cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using OBTAVEL;
using DG.Tweening;

public class StoneRoadController : ABossRoadController
{

    public override void SetWalkAnim()
    {
        animator.state.SetAnimation(0, "poxodka", true);
    }

    public override IEnumerator RandIdleAnim()
    {
        // Alternates idle and idle_talk, waiting for each clip's Spine duration before switching.
        // It only ends when the coroutine is stopped.
        while (true)
        {
            animator.state.SetAnimation(0, "idle", false);
            float duration = animator.state.GetCurrent(0).Animation.Duration;
            yield return new WaitForSeconds(duration);
            animator.state.SetAnimation(0, "idle_talk", false); 
            duration = animator.state.GetCurrent(0).Animation.Duration;
            yield return new WaitForSeconds(duration);
        }
    } 
}
