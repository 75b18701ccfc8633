/*
 * Obstacle that caches its Transform and calls Destroy once it is more than 2 units past the
 * screen's left edge.
 */
using OBTAVEL;
using UnityEngine;

public class BattaryController : AObsticle
{
	public override void Start()
	{
		this.transf = gameObject.GetComponent<Transform>();
		base.Start();
	}

	public void Update()
	{
		if (this.transf.position.x < GetScreen.left - 2f)
		{
			this.Destroy();
		}
	}

	private Transform transf;
}
