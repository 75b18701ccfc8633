/*
 * Plays the animated object's animation, then destroys this object two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class SOMobileFXFlyOutGUI : SOmobileFX_Abstract {
	public GameObject animatedObject;

	public void FlyOutEnded() {
		animatedObject.GetComponent<Animation>().Play();
		Destroy(gameObject, 2f);
	}
}
