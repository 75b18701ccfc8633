/*
 * Toggles a settings menu by tweening a rotator and a slider in parallel with DOTween. Shown means
 * 180° and local y 0; hidden means 0° and y equal to the slider's height. OnEsc closes an open
 * menu and reports whether it did.
 */
using UnityEngine;
using DG.Tweening;

public class SettingsSlider : MonoBehaviour {

	bool sliderShown = false;
	bool isMoving = false;
	public Vector2 sliderOffset = new Vector2(-8.5f,0);
	public float sliderDeuration = 0.5f;
	public RectTransform Slider;
	public RectTransform Rotator;
	private Sequence seq;

	// Use this for initialization
	void Start ()
	{
		isMoving = sliderShown = false;
		if (Rotator != null) {
			Rotator.localRotation = Quaternion.identity;
		}
		if (Slider != null) {
			Slider.localPosition = Vector3.zero;
		}
	}

	public void ShowMenu()
	{
		// A running sequence is killed first, so a quick second tap reverses from wherever the
		// tween stopped.
		if (seq != null && isMoving)
		{
			seq.Kill();
		}

		sliderShown = !sliderShown;
		isMoving = true;

		seq = DOTween.Sequence();
		if (Rotator != null)
		{
			seq.Join(Rotator.DOLocalRotate(sliderShown?new Vector3(0,0,180f):Vector3.zero, sliderDeuration));
		}
		if (Slider != null)
		{
            seq.Join(Slider.DOLocalMoveY(sliderShown ? 0 : Slider.rect.height, sliderDeuration).SetEase(Ease.OutSine));
		}
		seq.AppendCallback(() => {
			isMoving = false;
		});
	}
	

	public bool OnEsc()
	{
		if (sliderShown)
		{
			ShowMenu();
			return true;
		}else
		{
			return false;
		}
	}
}
