/*
 * Boss-road variant that loops the "walk" animation and, for idling, alternates "idel3" and "talk"
 * once each, endlessly.
 */
using System.Collections;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;

public class IceRoadController : ABossRoadController
{
    public override void SetWalkAnim()
    {
        animator.state.SetAnimation(0, "walk", true);
    }

    public override IEnumerator RandIdleAnim()
    {
        while (true)
        {
            animator.state.SetAnimation(0, "idel3", false);
            // Each wait lasts as long as the animation just set, so the next one starts as it
            // ends; the loop runs until the coroutine is stopped.
            float duration = animator.state.GetCurrent(0).Animation.Duration;
            yield return new WaitForSeconds(duration);
            animator.state.SetAnimation(0, "talk", false);
            duration = animator.state.GetCurrent(0).Animation.Duration;
            yield return new WaitForSeconds(duration);
        }
    }
}
