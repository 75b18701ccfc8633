/*
 * Sets animations for this ABossRoadController subclass: a looping walk on track 0, and an idle
 * loop that alternates the non-looping "idel" and "talk" clips.
 */
using UnityEngine;
using System.Collections;

public class WaterRoadController : ABossRoadController {

    //Анимация ходьбы
    public override void SetWalkAnim()
    {
        animator.state.SetAnimation(0, "walk", true);
    }

    // При стоянии осьминожка чередует 2 анимации
    public override IEnumerator RandIdleAnim()
    {
        while (true)
        {
            animator.state.SetAnimation(0, "idel", false);
            // The duration is read after SetAnimation, so each wait lasts exactly as long as the
            // clip just started.
            float duration = animator.state.GetCurrent(0).Animation.Duration;
            yield return new WaitForSeconds(duration);
            animator.state.SetAnimation(0, "talk", false);
            duration = animator.state.GetCurrent(0).Animation.Duration;
            yield return new WaitForSeconds(duration);
        }
    }
}
