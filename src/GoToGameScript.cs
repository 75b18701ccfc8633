/*
 * Toggles a sliding panel with DOTween. Each ShowMenu call flips sliderShown, turns Rotator a full
 * turn or back to zero, and slides Slider's local x between 0 and its width. Start sets the state
 * that matches sliderShown = true: slider at its width, rotator at identity. isMoving is true from
 * a toggle until the sequence's end callback runs.
 */
using UnityEngine.UI;
using DG.Tweening;

using UnityEngine;

public class GoToGameScript : MonoBehaviour
{

    bool isMoving;
    public RectTransform Slider;
    public RectTransform Rotator;
    public Vector2 sliderOffset = new Vector2(-8.5f, 0);


    Sequence seq;

    bool sliderShown = true;

    public float sliderDeuration = 0.5f; // длительность анимации (сек.)

    // Use this for initialization
    void Start()
    {
        isMoving = false;
        sliderShown = true;
        if (Rotator != null)
        {

            Rotator.localRotation = Quaternion.identity;
        }
        if (Slider != null)
        {
            // This puts the slider where ShowMenu sends it when sliderShown becomes true.
            Slider.localPosition = Vector3.right * Slider.sizeDelta.x;

            
        }
    }

    public void ShowMenu()
    {
        if (seq != null)
        {
            if (isMoving)
            {
                // Kill(false) stops the sequence without completing it, so its OnSlideEnd never
                // runs and isMoving stays true until the new sequence ends.
                seq.Kill(false);
            }
        }




        sliderShown = !sliderShown;

        isMoving = true;
        seq = DOTween.Sequence();
        if (Rotator != null)
        {
            // FastBeyond360 makes the 0 to 360 degree tween a visible full spin rather than no
            // movement.
            seq.Join(Rotator.DOLocalRotate((sliderShown == false) ? Vector3.zero : new Vector3(0, 0, 360), sliderDeuration, RotateMode.FastBeyond360));

        }
        if (Slider != null)
        {

            Vector2 offset = (sliderShown == false) ? sliderOffset : Vector2.zero;
            // The third argument snaps the tweened x to whole numbers.
            Slider.DOLocalMoveX((sliderShown == false) ? 0 : Slider.rect.width, sliderDeuration, true).SetEase(Ease.OutSine);

        }
        // With no Rotator the sequence is empty, so this callback fires almost at once.
        seq.AppendCallback(OnSlideEnd);


    }



    /// <summary>
    /// Toggles only when sliderShown is true and returns whether it did.
    /// </summary>
    public bool OnEsc()
    {
        if (sliderShown)
        {
            ShowMenu();
            return true;
        }
        else
        {
            return false;
        }
    }

    void OnSlideEnd()
    {
        isMoving = false;
    }

}
