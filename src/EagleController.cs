/*
 * Obstacle that calls the inherited Move each frame and calls Destroy once its x falls 2 units
 * left of the screen's left edge.
 */
using UnityEngine;

public class EagleController : AObsticle {
    private Transform transf;

	public override void Start () {
	    transf = gameObject.GetComponent<Transform>();
        base.Start();
    }
	
	// Update is called once per frame
	public void Update () {
	    Move();
	    if (transf.position.x < OBTAVEL.GetScreen.left - 2f)
	        Destroy();
    }
}
