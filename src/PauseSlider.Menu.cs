using DG.Tweening;
using UnityEngine;

public partial class PauseSlider
{
    /// <summary>
    /// Slides the pause menu out to sliderOffset or back, fading the screen behind it, and
    /// reports the press through PauseButtonPressed. The slide runs on real time, as the pause
    /// stops the game's time; OnSlideEnd() ends it.
    /// </summary>
    public void ShowMenu()
    {
        if (seq != null && isMoving) seq.Kill();

        sliderShown = !sliderShown;
        isMoving = true;
        if (sliderShown) FadeColl.enabled = true;
        if (PauseButtonPressed != null) PauseButtonPressed();

        seq = DOTween.Sequence();
        if (Slider != null) seq.Join(Slider.DOLocalMove(sliderShown ? (Vector3)sliderOffset : Vector3.zero, sliderDeuration));
        if (Fade != null) seq.Join(Fade.DOFade(sliderShown ? 0.5f : 0, sliderDeuration));
        seq.AppendCallback(OnSlideEnd).SetUpdate(true);
    }
}
