/*
 * Obstacle that slides left at 3 units per second each frame and calls Destroy once its x passes
 * two units left of GetScreen.left.
 */
using UnityEngine;

using OBTAVEL;


public class BallonController : AObsticle
{
    Transform transf;
    float speed = 3f;

    public override void Start()
    {        
        transf = gameObject.GetComponent<Transform>();
        base.Start();
    }

    // Update is called once per frame
    public void Update()
    {
        Move();

        if (transf.position.x < GetScreen.left - 2)
            Destroy();
    }


    public override void Move()
    {
        transf.Translate(Vector2.left * speed * Time.deltaTime);
    }
}
