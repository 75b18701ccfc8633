/*
 * Plays the idle loop of a Spine boss on the road, alternating the idle and idle_talk clips in a
 * coroutine.
 */
using Spine.Unity;
using System.Collections;
using UnityEngine;

public class ABossRoadController : MonoBehaviour
{
    public SkeletonAnimation animator;
    private void OnDestroy()
    {
        StopAllCoroutines();
    }
    public virtual void SetWalkAnim()
    {

    }
    public void SetIdleAnim()
    {
        StartCoroutine(nameof(RandIdleAnim));
    }
    /// <summary>
    /// Loops with no exit of its own; OnDestroy stops it with StopAllCoroutines.
    /// </summary>
    public virtual IEnumerator RandIdleAnim()
    {
        while (true)
        {
            animator.state.SetAnimation(0, "idle", false);
            float t = animator.state.GetCurrent(0).Animation.Duration;
            // Waits for each clip to end before the next one is set.
            yield return new WaitForSeconds(t);
            animator.state.SetAnimation(0, "idle_talk", false);
            t = animator.state.GetCurrent(0).Animation.Duration;
            yield return new WaitForSeconds(t);
        }
    }
}
