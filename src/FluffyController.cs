/*
 * An obstacle cloud that moves left at 4 units/s each frame and destroys itself once it is 2 units
 * past the screen's left edge. Its audio source plays on enable unless the FX group is muted, and
 * stops on destroy. Bump triggers the child animator.
 */
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;

public class FluffyController : AObsticle {
	private Animator animCloud;
	private Transform transf;
    private float speed = 4;

    public AudioSource mainSource;

    public override void Start () { 
    animCloud = gameObject.GetComponentInChildren<Animator>();
	transf = gameObject.GetComponent<Transform>();
	// Clears any rotation the object carries in, such as one set by the pool.
	transf.rotation = Quaternion.identity;
  }

  public override void OnEnable() {

    base.OnEnable();

    if (!AudioController.GetGroup(StreamGroup.FX).IsMuted())
      mainSource.Play();

  }

  // Update is called once per frame
  public void Update () {
      Move();
      if (transf.position.x < GetScreen.left - 2)
      {
          Destroy();
      }
  }
	
  public override void Move()
  {
      transf.Translate((Vector2.left * speed) * Time.deltaTime);
  }
	
  public override void Destroy()
  {
      base.Destroy();
      mainSource.Stop();
  }

	public void Bump()
	{
		animCloud.SetTrigger("Bump");
	}
}
