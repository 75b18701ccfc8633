/*
 * Obstacle that slides left at 5 units per second each frame and destroys itself once more than 2
 * units past the left screen edge.
 */
using UnityEngine;

public class PlaneController : AObsticle {
	private Transform transf;

	private float speed = 5f;

	public override void Start () {
		transf = this.gameObject.GetComponent<Transform> ();
		base.Start ();
	}

	// Update is called once per frame
	public void Update () {
		Move ();
		if(transf.position.x < OBTAVEL.GetScreen.left-2f)
		{
			Destroy ();
		}
	}

	public override void Move()
	{
		transf.Translate(Vector2.left * speed * Time.deltaTime);
	}
}
