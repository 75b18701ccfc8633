/*
 * An obstacle that caches its Transform before the base Start runs, then calls its Destroy method
 * once it passes 4 units left of the screen's left edge.
 */
using OBTAVEL.Extensions;
using UnityEngine;

public class BucklerController : AObsticle
{
    private Transform transf;

    public override void Start()
    {
        transf = gameObject.GetComponent<Transform>();
        base.Start();
    }

    public void Update()
    {
        // The check runs every frame and has no guard, so Destroy is called on each frame the
        // position stays past the edge.
        if (transf.position.x < OBTAVEL.GetScreen.left - 4)
            Destroy();
    } 
}
