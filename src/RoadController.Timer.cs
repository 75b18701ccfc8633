using DG.Tweening;

public partial class RoadController
{
    /// <summary>
    /// Seconds from the start of the journey to the destination.
    /// </summary>
    const float journey_time = 30f;

    /// <summary>
    /// The journey timer: its picture empties over the journey's time, and the arrival ends the
    /// trip; pausing, resuming and killing the Timer's tweens stop it.
    /// </summary>
    private void PlayMinusTime()
    {
        Timer.fillAmount = 1;
        Timer.DOFillAmount(0, journey_time).SetEase(Ease.Linear).OnComplete(TimeFinished);
    }
}
