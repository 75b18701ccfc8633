/*
 * Toggles a panel in and out of view: each call flips the shown state and tweens the panel by its
 * own size in slide_direction while a rotator turns 180 degrees. On opening, it scrolls the
 * language list so the current language's toggle is in view.
 */
using DG.Tweening;
using OBTAVEL.Localization;
using UnityEngine;
using UnityEngine.UI;

public class SlidingPannel : MonoBehaviour
{
    public delegate void callback();

    public float sliderDeuration = 0.5f;
    protected bool sliderShown = false;
    protected bool isMoving = false;
    protected RectTransform Slider;
    public RectTransform Rotator;
    public ScrollRect scroller;
    public LangToggle[] children;

    /// <summary>
    /// The target offset is the panel's width and height times this vector; closing always returns
    /// to the origin.
    /// </summary>
    [Tooltip("Set y = 1 to slide up or y = -1 to slide down")]
    public Vector2 slide_direction; // 1 - up     -1 - down

    private void Awake()
    {
        Slider = GetComponent<RectTransform>();
        // Only active toggles are collected, and only once, in Awake.
        children = scroller.content.GetComponentsInChildren<LangToggle>(false);
    }

    public virtual void Init()
    {
        isMoving = sliderShown = false;
        if (Rotator != null)
            Rotator.localRotation = Quaternion.identity;
        if (Slider != null)
            Slider.localPosition = Vector3.zero;
    }


    private void Start()
    {
        Init();
    }
    
    Sequence seq = null;

    public void ShowMenu()
    {
        // A running sequence is killed without completing, so the new tween starts from the
        // current pose.
        if (null != seq && isMoving)
            seq.Kill(false);

        sliderShown = !sliderShown;
        if (sliderShown && scroller && children.Length > 0)
        {
            var lang = Languages.GetLanguage();
            int index = -1;
            for (int i = 0; i < children.Length; i++)
            {
                if (children[i].lang == lang)
                {
                    index = i;
                    break;
                }
            }

            if (index >= 0)
            {
                // Scrolls so the match is visible; with 4 toggles, index 1 gives 1 - 2/4 = 0.5,
                // and the last index gives 0, the bottom.
                scroller.verticalNormalizedPosition = 1 - (index + 1) / (float) children.Length;
            }
        }

        isMoving = true;
        seq = DOTween.Sequence();
        if (Rotator != null)
        {
            seq.Join(Rotator.DOLocalRotate(!sliderShown ? Vector3.zero : new Vector3(0, 0, 180), sliderDeuration,
                RotateMode.Fast));
        }

        if (Slider != null)
        {
            seq.Join(Slider.DOLocalMove(
                    new Vector2(!sliderShown ? 0 : Slider.rect.width * slide_direction.x, !sliderShown ? 0 : Slider.rect.height* slide_direction.y),
                    sliderDeuration, true)
                .SetEase(Ease.Linear));
        }

        // isMoving is cleared only after both joined tweens finish.
        seq.AppendCallback(() => { isMoving = false; });
    }
}
