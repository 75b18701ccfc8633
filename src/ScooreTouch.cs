/*
 * On each Lean Touch finger-down, casts a ray from the finger and fires the Animator's "Touch"
 * trigger when the first hit is this object; ScoreAnimation fires "Activ".
 */
using UnityEngine;
using Lean;
using UnityEngine.EventSystems;

public class ScooreTouch : MonoBehaviour
{
	public Animator ScoreAnim;
	/// <summary>
	/// -5 has every bit set except bit 2, so that one layer is left out of the raycast.
	/// </summary>
	public LayerMask LayerMask = -5;
	
	protected virtual void OnEnable()
	{
		Lean.LeanTouch.OnFingerDown += OnFingerDown;
	}

	protected virtual void OnDisable()
	{
		Lean.LeanTouch.OnFingerDown -= OnFingerDown;
	}

	public void OnFingerDown(LeanFinger finger)
	{
		var ray = finger.GetRay(null);
		var hit = new RaycastHit();
	
		if (Physics.Raycast(ray, out hit, float.PositiveInfinity, LayerMask) && hit.collider.gameObject == this.gameObject)
		{
			ScoreAnim.SetTrigger ("Touch");
		}
	}
	
	public void ScoreAnimation()
	{
		ScoreAnim.SetTrigger ("Activ");
	}
}
