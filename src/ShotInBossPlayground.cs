/*
 * Shows the fire object, tweens it toward the world point under the mouse for the given duration,
 * then hides it and restores its starting local position.
 */
using UnityEngine;
using Solrevan;
using OBTAVEL;
using DG.Tweening;

public class ShotInBossPlayground : MonoBehaviour 
{
	public GameObject fire;

	private Vector3 startFirePosition;

	void Start () 
	{
		startFirePosition = fire.transform.localPosition;
	}

	public void Hit(float duration)
	{
		fire.SetActive(true);
		Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		fire.transform.DOMove(target, duration);
		Invoke("LateDisabledFire", duration);
	}

	void LateDisabledFire()
	{
		fire.transform.localPosition = startFirePosition;
		fire.SetActive(false);
	}

}
