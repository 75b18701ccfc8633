/*
 * After a one-second delay, scales to 1 over 0.5 s while moving to Tr's position with OutQuad
 * easing.
 */
using DG.Tweening;
using UnityEngine;

public class WebScr : MonoBehaviour {

    public Transform Tr;

	void Start () {
		DOVirtual.DelayedCall(1f, delegate()
		{
			Activate();
		});
	}

    public void Activate()
    {
        var duration = 0.5f;
        transform.DOScale(1, duration).OnStart(() => transform.DOMove(Tr.position, duration).SetEase(Ease.OutQuad));
    }
}
