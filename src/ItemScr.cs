/*
 * A tappable picture item. On each finger down it raycasts with the LeanTouch ray and raises
 * TappedObject with its Name, but only when this object's collider is hit first and it is not yet
 * the winner. ChangeTo fades out, swaps the sprite, resets position and scale, then fades in.
 * Winner lifts, spins and enlarges it.
 */
using UnityEngine;
using Lean;
using DG.Tweening;


public class ItemScr : MonoBehaviour
{
    public bool winner;
    /// <summary>
    /// -5 has every bit set except bit 2, so the raycast skips only Unity's Ignore Raycast layer.
    /// </summary>
    public LayerMask LayerMask = -5;
	public string Name = "777";
    public GameObject Finger;
    SpriteRenderer Rend;
    bool isFingerShown;

    Vector3 NewPos;
    public delegate void CallBack(string str,ItemScr Scr);
    public static event CallBack TappedObject;

    public delegate void CallBackWin ();
    public static event CallBackWin  FinishedAnimations;

    // Use this for initialization
    void Awake()
    {
        Rend = GetComponent<SpriteRenderer>();
    }

    public Transform GetTransform ()
    {
        return transform;
    }
    public void ChangeTo (Sprite Sp)
    {
		Rend.DOFade (0, 0.5f).OnComplete(() => 
		{
			// Name changes only after the 0.5 s fade-out, so earlier taps still report the old
			// name.
			Rend.sprite = Sp;
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one * 1.5f;
			Name = Sp.name;            
			Rend.DOFade (1, 0.5f);
		});
    }

	public void SetSprite (Sprite Sp)
	{
		Rend.sprite = Sp;
		Name = Sp.name;
	}

    protected virtual void OnEnable()
    {
        LeanTouch.OnFingerDown += OnFingerDown;
        
    }

    protected virtual void OnDisable()
    {
        LeanTouch.OnFingerDown -= OnFingerDown;
    }

    public void ShowFinger()
    {
        // The flag blocks showing the finger again until its 1.5 s display ends.
        if (!isFingerShown)
        {
            isFingerShown = true;
        Finger.SetActive(true);
            DOVirtual.DelayedCall(1.5f, () =>
            {
                Finger.SetActive(false);
                isFingerShown = false;
            });
        }
    }

	public void OnFingerDown (LeanFinger finger)
    {
    if (!winner) { 
        
		Ray ray = finger.GetRay();
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, LayerMask))
		{
			// Only the first collider along the ray counts, so an item covered by another collider
			// never reports.
			if (hit.collider.gameObject == this.gameObject)
			{
                    TappedObject.Invoke (Name, this);
			}
		}
        }
	}

    public void Winner (float time)
    {
        winner = true;
        time = 0.5f;
        // The item rises 2 units over 0.5 s while a full spin runs for the same time and the scale
        // bounces to 2 in 0.25 s.
        transform.DOLocalMoveY(transform.localPosition.y + 2, time).OnStart(() =>
        {
            transform.DORotate(Vector3.forward * 360, time, RotateMode.FastBeyond360);
            transform.DOScale(2, time * 0.5f).SetEase(Ease.OutBounce);
        });
    }
}
