/*
 * Ice monster in the fight scene. After Start it roars every 15 s and, unless the hero has already
 * won, calls GoBullet every 2 s. GoBullet rolls 0-99 to choose a water stream attack, a thrown
 * bullet or nothing, and canCreateBullet blocks new attacks while a stream runs. The stream sets
 * Fight_Controller.isStreamActive while it lasts. StopAllInvoke cancels a pending stream start,
 * ends any stream and stops the coroutines.
 */
using System.Collections;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;

public class IceMonster_fight_controller : ABossFight
{
	private GameObject water;

	private GameObject bullet;

	private ParticleSystem particle;

	public Transform startPosStream;

	public GameObject ParentStream;

	private Quaternion startRotat;

	private void Start()
	{
		AnalyticsManager.LogEvent("Fight_Ice", "Start");
		StartCoroutine("MonsterScream");
		if (!C_Game_Controller.Instance.hero_is_win)
		{
			InvokeRepeating("GoBullet", 1f, 2f);
		}
	}

	private IEnumerator GoStream()
	{
		if (canCreateBullet)
		{
			// The stream starts 1 s later inside a tween with id 1, which StopAllInvoke kills
			// through DOTween.Kill(1).
			DOVirtual.DelayedCall(1f, delegate
			{
				StopBackInIdle();
				animator.state.SetAnimation(0, "attack", true);
				AudioController.Play("FireShoot-remade").SetGroup(StreamGroup.FX).Loop(true)
					.Start();
				water = PoolManager.GetObject("WaterStream", startPosStream.position);
				startRotat = water.transform.localRotation;
				Fight_Controller.isStreamActive = true;
				PostEventStreamGo();
				// Blocks GoBullet until DelayedStopStream sets it back.
				canCreateBullet = false;
			}, false).id = 1;
			// Counted from the coroutine start, so the stream itself lasts about 5 s after the 1 s
			// delay.
			yield return new WaitForSeconds(6f);
			AudioControllerBase.StopSound("FireShoot-remade");
			DelayedStopStream();
		}
	}

	private IEnumerator MonsterScream()
	{
		float repeatRate = 15f;
		while (true)
		{
			AudioController.Play("big monster3").SetGroup(StreamGroup.FX)
				.SetVolume(1f)
				.Start();
			// Loops until stopped by name or by StopAllCoroutines in StopAllInvoke.
			yield return new WaitForSeconds(repeatRate);
		}
	}

	public override void HitSuperAnim()
	{
		animator.state.SetAnimation(0, "huk_superhit", false);
	}

	private void DelayedStopStream()
	{
		animator.state.SetAnimation(0, "idel2", true);
		AudioControllerBase.StopSound("FireShoot-remade");
		Fight_Controller.isStreamActive = false;
		PostEventStreamStop();
		GameObject poolParent = GameObject.FindGameObjectWithTag("MainPool");
		// water is set only once a stream has started, so this check covers StopAllInvoke being
		// called before any stream.
		if (water != null)
		{
			water.GetComponent<PoolObject>().ReturnToPool();
		}
		canCreateBullet = true;
	}

	public override void GoBullet()
	{
		if (canCreateBullet)
		{
			res = Random.Range(0, 100);
			int index = Random.Range(0, 3);
			// Two thresholds split the roll: with indexStream 20 and indexBullet 70, rolls 0-19
			// start a stream, 20-69 throw a bullet and 70-99 do nothing.
			if (res < indexStream)
			{
				if (gameObject.activeInHierarchy)
				{
					StartCoroutine(GoStream());
				}
			}
			else if (res < indexBullet)
			{
				AudioController.PlaySound("mt_fly", StreamGroup.FX, 1f, false);
				animator.state.SetAnimation(0, "reaction", false);
				float time = animator.state.GetCurrent(0).Animation.Duration;
				DOVirtual.DelayedCall(time, delegate
				{
					animator.state.SetAnimation(0, "idel", true);
				});
				int randomindexBullet = Random.Range(0, 2);
				if (randomindexBullet == 0)
				{
					bullet = PoolManager.GetObject(PrefabBulletName2.name, start_pos.position);
				}
				else if (randomindexBullet == 1)
				{
					bullet = PoolManager.GetObject(PrefabBulletName1.name, start_pos.position);
				}
				if (bullet.GetComponent<Rigidbody2D>() != null)
				{
					// index, drawn before the branch, picks one of three throws: a strong push
					// left, a weaker push left, or a higher arc angled slightly down and left.
					if (index == 0)
					{
						bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 200f);
						bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 900f);
					}
					if (index == 1)
					{
						bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 200f);
						bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 600f);
					}
					if (index == 2)
					{
						bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 300f);
						bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1f, -0.1f) * 400f);
					}
				}
			}
		}
	}

	public override void StopAllInvoke()
	{
		base.StopAllInvoke();
		StopCoroutine("MonsterScream");
		DOTween.Kill(1);
		// Ends any stream and re-enables canCreateBullet, even when no stream was running.
		DelayedStopStream();
		StopAllCoroutines();
	}

	public void FinishSceneWin()
	{
		AnalyticsManager.LogEvent("Fight_Ice", "Finish");
		Debug.Log("Event sended WINNER");
	}

	public void FinishSceneFail()
	{
		AnalyticsManager.LogEvent("Fight_Ice", "Finish: FAIL");
		Debug.Log("Event sended LOOSER");
	}
}
