using DG.Tweening;

public partial class RoadController
{
    /// <summary>
    /// Seconds from the start of the journey to the destination.
    /// </summary>
    const float journey_time = 30f;

    /// <summary>
    /// The journey timer: over the journey's time its picture empties and the hero's picture
    /// travels to the boss's, and the arrival ends the trip. Pausing and resuming the tweens of
    /// the Timer and of the hero's picture stop and restart them; killing the Timer's stops it.
    /// </summary>
    private void PlayMinusTime()
    {
        Timer.fillAmount = 1;
        Timer.DOFillAmount(0, journey_time).SetEase(Ease.Linear).OnComplete(TimeFinished);
        HeroImage.transform.DOMoveX(BossImage.transform.position.x, journey_time).SetEase(Ease.Linear);
    }
}
