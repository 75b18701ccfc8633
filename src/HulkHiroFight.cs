/*
 * Drives the Hulk hero in fights. A tap hit sends a scream object flying to the tap point. In
 * all-fight mode a raycast each physics step looks for targets ahead. Outside destroy-all mode, a
 * Slime-tagged hit triggers HitAllFight at most once per timeInterval, and any other collider
 * starts a frame counter that lets the hero return to position after 70 frames. Destroy-all mode,
 * entered by SetDestroyAll and left by StandUpAndGoFight, instead destroys any of five tagged
 * targets in the ray.
 */
using System.Collections;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using Spine.Unity;
using UnityEngine;

public class HulkHiroFight : AHeroFight
{
	public GameObject scream;

	private Vector3 startScreamPosition;

	private GameObject bullet;

	private bool destroyAll;

	private bool startHit;

	/// <summary>
	/// Minimum gap in seconds between HitAllFight calls from FixedUpdate, measured against
	/// Time.fixedTime.
	/// </summary>
	private float timeInterval = 0.2f;

	private float lastTime;

	/// <summary>
	/// Counts Update frames, not seconds, while startTimer is set; reaching 70 arms canReturn.
	/// </summary>
	private int timer;

	private bool startTimer;

	private bool canReturn;

	private DragablePersAllFight drag;

	private GameObject hitdestination;

	private GameObject particle;

	/// <summary>
	/// Super attack: waits until 0.05 s before the superhuck_Halk clip ends, then spawns AuraHit2 5
	/// units right of and 0.7 below the hero with a boom. After 0.3 s more it stands back and
	/// reports the attack finished. The particle is kept so TearOffHuk can hide it.
	/// </summary>
	private IEnumerator Huk2Play()
	{
		animatorSkeleton.state.SetAnimation(0, "superhuck_Halk", false);
		float huk2anim = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
		yield return new WaitForSeconds(huk2anim - 0.05f);
		particle = PoolManager.GetObject("AuraHit2", new Vector3(gameObject.transform.position.x + 5f, gameObject.transform.position.y - 0.7f));
		AudioController.PlaySound("mt_boom_big", StreamGroup.FX, 1f, false);
		yield return new WaitForSeconds(0.3f);
		StandBack(false);
		Attack2Finished();
		yield break;
	}

	private void Start()
	{
		drag = gameObject.GetComponent<DragablePersAllFight>();
		lastTime = Time.fixedTime;
		startScreamPosition = scream.transform.position;
	}

	private void Update()
	{
		if (startTimer)
		{
			timer++;
		}
		// The count is per rendered frame, so the 70-frame delay lasts longer in seconds at low
		// frame rates.
		if (timer >= 70)
		{
			StopTimer();
			canReturn = true;
		}
	}

	private void FixedUpdate()
	{
		if (C_Game_Controller.Instance.isAllFight)
		{
			if (gameObject.GetComponentInParent<ColourController>().isStandOnPos)
			{
				// Casts rightward from 3 units ahead of and 0.5 above the hero. When the ray hits
				// nothing, neither branch runs, so the return timer neither starts nor resets.
				RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x + 3f, transform.position.y + 0.5f), Vector2.right);
				if (hit.collider != null)
				{
					if (!destroyAll)
					{
						if (hit.collider.gameObject.tag.Equals("Slime"))
						{
							StopTimer();
							canReturn = false;
							gameObject.GetComponentInParent<ColourController>().startHit = true;
							hitdestination = hit.collider.gameObject;
							// With timeInterval 0.2, a slime in sight on every physics step still
							// yields only one HitAllFight per 0.2 s.
							if (Time.fixedTime - lastTime >= timeInterval)
							{
								HitAllFight();
								lastTime = Time.fixedTime;
							}
						}
						else
						{
							// The hero returns only after 70 frames without a slime ahead, and
							// only if the parent was marked as hitting; the mark is then cleared,
							// so the return happens once.
							StartTimer();
							if (canReturn && gameObject.GetComponentInParent<ColourController>().startHit)
							{
								gameObject.GetComponentInParent<ColourController>().startHit = false;
								ReturnParentInPosition();
							}
						}
					}
					if (!destroyAll)
					{
						return;
					}
					if (hit.collider.gameObject.tag.Equals("Flower") || hit.collider.gameObject.tag.Equals("Lava") || hit.collider.gameObject.tag.Equals("Slime") || hit.collider.gameObject.tag.Equals("Cloud") || hit.collider.gameObject.tag.Equals("Water"))
					{
						// The hit object must carry an AAllFightBossController, because the
						// GetComponent result is used directly.
						hit.collider.gameObject.GetComponent<AAllFightBossController>().DestroyHimself();
					}
				}
			}
		}
	}

	private void StopTimer()
	{
		timer = 0;
		startTimer = false;
	}

	private void StartTimer()
	{
		startTimer = true;
	}

	public override void SetDestroyAll()
	{
		destroyAll = true;
		// Registers this hero's IDpos as paused; StandUpAndGoFight removes it again.
		AllFightController.Instance.AddPossInPause(IDpos);
	}

	public override void Hit()
	{
		base.Hit();
		// StopHit runs first, so a scream still flying from an earlier tap is stopped and reset
		// before the new one.
		StopHit();
		if (!hitInProcess)
		{
			hitInProcess = true;
			animatorSkeleton.state.SetAnimation(0, "hit_hulk", false).TimeScale = 1.5f;
			// The clip plays at 1.5x speed, so its real length is the clip duration divided by
			// 1.5; a 0.9 s clip gives 0.6 s before ResetHitState.
			hitAnimDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration / 1.5f;
			ResetHitState(hitAnimDuration);
		}
		if (!AudioControllerBase.IsSoundPlaying("hk_2"))
		{
			AudioController.PlaySound("hk_2", StreamGroup.FX, 1f, false);
		}
		HeroParticleWeapons.Activate(Fight_Controller.tapPosition.transform, 0.4f, 2f);
		scream.gameObject.SetActive(true);
		// The scream tweens to the tap point over 1 s, and LateDisabledScream hides it when that
		// second is up.
		scream.gameObject.transform.DOMove(Fight_Controller.tapPosition.transform.position, 1f, false);
		Invoke("LateDisabledScream", 1f);
	}

	public override void StopHit()
	{
		HeroParticleWeapons.Deactivate();
		LateDisabledScream();
	}

	public override void HitAllFight()
	{
		base.HitAllFight();
		if (!AudioControllerBase.IsSoundPlaying("hk_2"))
		{
			AudioController.PlaySound("hk_2", StreamGroup.FX, 1f, false);
		}
		HeroParticleWeapons.Activate(hitdestination.transform, 0.5f, 0.7f);
		if (!hitInProcess)
		{
			hitInProcess = true;
			animatorSkeleton.state.SetAnimation(0, "hit_hulk", false).TimeScale = 1.5f;
			hitAnimDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration / 1.5f;
			ResetHitState(hitAnimDuration);
		}
	}

	public override void HitBulletAllFight()
	{
		// Uses base.Hit rather than base.HitAllFight, then spawns BulletHulk 0.3 right of and 1.4
		// above the hero.
		base.Hit();
		bullet = PoolManager.GetObject("BulletHulk", new Vector2(transform.position.x + 0.3f, transform.position.y + 1.4f));
	}

	public override void StandUpAndGoFight()
	{
		if (C_Game_Controller.Instance.isAllFight)
		{
			AllFightController.Instance.DeletePossInPause(IDpos);
			gameObject.GetComponentInParent<DragablePersAllFight>().candrug = true;
			destroyAll = false;
		}
	}

	public void WebOff()
	{
		WebOffMain();
	}

	private void LateDisabledScream()
	{
		// An earlier tap's flight and its pending hide end here, so they do not reach a new one.
		CancelInvoke("LateDisabledScream");
		scream.gameObject.transform.DOKill();
		// Parking the scream on the hero makes the next Hit tween start from the hero.
		scream.gameObject.transform.position = gameObject.transform.position;
		scream.gameObject.SetActive(false);
	}

	public override void Huk2()
	{
		base.Huk2();
		// Setting hukInProcess here keeps repeated calls from starting a second coroutine.
		if (!auraIsactive && !hukInProcess && !stripInHero && !webInHero && !Fight_Controller.isStreamActive)
		{
			hukInProcess = true;
			// Started by name so StopCoroutine("Huk2Play") in TearOffHuk and OnFinish can stop it
			// midway.
			StartCoroutine("Huk2Play");
		}
	}

	public override void TearOffHuk()
	{
		StopCoroutine("Huk2Play");
		if (particle != null)
		{
			particle.SetActive(false);
		}
		AudioControllerBase.StopSound("mt_boom_big");
		base.TearOffHuk();
	}

	public override void OnFinish()
	{
		StopCoroutine("Huk2Play");
		StopAllCoroutines();
		CancelInvoke();
		base.OnFinish();
	}
}
