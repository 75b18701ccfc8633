/*
 * Drives the fire boss's road animations. One method sets a looping walk; the other is an endless
 * coroutine that alternates the non-looping idel and talk clips, waiting each clip's own duration
 * before switching.
 */
#region

using System.Collections;
using UnityEngine;

#endregion

public class FireRoadController : ABossRoadController
{
    #region Public Fields

    #endregion

    #region Private Fields

    #endregion

    #region Public Methods
    public override void SetWalkAnim()
    {
        animator.state.SetAnimation(0,"walk",true);
    }
    
    public override IEnumerator RandIdleAnim()
    {
        while (true)
        {
            animator.state.SetAnimation(0,"idel",false);
            // GetCurrent(0) reads the clip that was just set, so the wait matches that clip's
            // length.
            float duration = animator.state.GetCurrent(0).Animation.Duration;
            yield return new WaitForSeconds(duration);
            animator.state.SetAnimation(0,"talk",false);
            duration = animator.state.GetCurrent(0).Animation.Duration;
            yield return new WaitForSeconds(duration);
        }
    }

    #endregion

    #region Private Methods

    #endregion

    #region Coroutines

    #endregion
}
