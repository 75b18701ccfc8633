/*
 * Arrow obstacle that returns itself to the pool once it is 4 units past the screen's left edge.
 */
using UnityEngine;

public class ArrowController : AObsticle {

	Transform transf;

	public override void Start () {
		// Caches the transform before base.Start attaches the visibility helper.
		transf = this.gameObject.GetComponent<Transform> ();
		base.Start();
	}

	public void Update () {
		if (transf.position.x < OBTAVEL.GetScreen.left - 4f) {
			Destroy ();
		}
	}
}
