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
    /// Loops forever alternating idle and idle_talk; only StopAllCoroutines or destruction ends it.
    /// </summary>
    public virtual IEnumerator RandIdleAnim()
    {
        while (true)
        {
            animator.state.SetAnimation(0, "idle", false);
            float t = animator.state.GetCurrent(0).Animation.Duration;
            // Waits for the plain idle clip only; the idle_talk set next is replaced at once when
            // the loop restarts.
            yield return new WaitForSeconds(t);
            animator.state.SetAnimation(0, "idle_talk", false);
        }
    }
}
