/*
 * Runs a boss that drifts left at one unit per second every frame. Touching the hero destroys it
 * and reports a boss win to the hero's AHeroFight component. Touching a box also destroys it.
 * While enabled, it also destroys itself whenever AllFightController raises DestroyAllBoss.
 */
using UnityEngine;
using Spine.Unity;
using OBTAVEL;
using OBTAVEL.Audio;
using DG.Tweening;

public class CloudController : AAllFightBossController {
	public delegate void Callback();
	public static event Callback ShotIn;
	public SkeletonAnimation anim; 
	Transform transf;
	GameObject splash;

	public void Start()
	{
		AudioControllerBase.Play(new string[]{
			"golos 2"
		}).Volume(2f).Start();
		transf = this.gameObject.GetComponent<Transform>();
	}

	void Update () {
		Move();
	}

	void OnEnable()
	{
		// Subscribes only while active and unsubscribes in OnDisable, so a pooled or disabled boss
		// is not destroyed again by a later DestroyAllBoss.
		AllFightController.DestroyAllBoss += DestroyHimself;
	}
	void OnDisable()
	{
		AllFightController.DestroyAllBoss -= DestroyHimself;
	}
	
	public override void Move()
	{
		transf.Translate(Vector2.left * 1f * Time.deltaTime);
	}

	public override void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.tag.Equals("Personage")) {
			DestroyHimself();
			// The boss is destroyed first, then the hero is told the boss won.
			collision.gameObject.GetComponent<AHeroFight>().OnBossWin();
		}
		if (collision.gameObject.tag.Equals("Box") && this.gameObject) {
			DestroyHimself();
		}
	}

	public override void DestroyHimself()
	{
		AudioController.PlaySound("electric-impulse-remade", OBTAVEL.StreamGroup.FX, 1, false);
		// Leaves a pooled electric hit effect at the boss's position before the base class removes
		// the boss.
		splash = PoolManager.GetObject("Hit_Electric", this.gameObject.transform.position);

		base.DestroyHimself();
	}

	public override void DestroyFromHero()
	{
		AudioController.PlaySound("electric-impulse-remade", StreamGroup.FX, 1, false);
		base.DestroyFromHero();
	}
}
