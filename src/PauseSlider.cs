/*
 * Part of a pause-menu slider. It tracks whether the slider is shown or moving and exposes static
 * events for the pause button and for slide completion. While enabled, any key reported by
 * KeyListener saves player prefs and calls ShowMenu. OnEsc calls ShowMenu only when the slider is
 * shown and returns whether it did. OnSlideEnd clears isMoving, turns off the fade collider if the
 * slider ended hidden, and raises PauseSliderFinished.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public partial class PauseSlider : MonoBehaviour
{
    public Vector2 sliderOffset = new Vector2(-8.5f, 0f);
    public float sliderDeuration = 0.5f;

    bool sliderShown = false;
    bool isMoving = false;

    public Image Fade;
    public Collider FadeColl;
    public RectTransform Slider;

    Sequence seq;

    public delegate void CallBack();
    public static event CallBack PauseButtonPressed;
    public static event CallBack PauseSliderFinished;

    private void Start()
    {
        isMoving = sliderShown = false;
        if (Slider != null)
        {
            Slider.localPosition = Vector3.zero;
        }
    }

    protected virtual void OnEnable()
    {
        OBTAVEL.KeyListener.OnKeyPressed += EscPressed;
    }

    protected virtual void OnDisable()
    {
        OBTAVEL.KeyListener.OnKeyPressed -= EscPressed;
    }

    private void EscPressed(KeyCode k)
    {
        C_Game_Controller.Instance.SavePlayerPrefs();
        ShowMenu();
    }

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
        if (!sliderShown)
            FadeColl.enabled = false;
        // The null check skips raising the event when nothing has subscribed.
        if (PauseSliderFinished != null)
            PauseSliderFinished();
    }
}
