/*
 * Runs the water boss level. After spawning the selected hero, it schedules a large cloud every 15
 * seconds from second 10, small-cloud shots from the boss every half second, and a monster roar
 * every 15 seconds. Dam events switch three water particle levels on and off, and level 0 also
 * drives a looping water sound. countSmallClouds limits how many small clouds are alive: GoBullet
 * raises it and DescreaseSmallClouds lowers it. FinalCheck counts lifted houses; the third lifted
 * house or the boss timer ends the level once, guarded by isFinal, with a score of 3 minus lifted
 * houses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;
using OBTAVEL;

public class FightSuper_Water_Controller : MonoBehaviour 
{
	#region Singleton

		private static FightSuper_Water_Controller instance;
		public static FightSuper_Water_Controller Instance { get { return instance; } }

	#endregion Singleton


	#region Events

		public delegate void Callback ();
		public static event Callback CloudCountDescreased;

	#endregion Events


	#region Fields

		public UIController UIManager;
		public ParticleSystem waterParticleLevel0;
		public ParticleSystem waterParticleLevel1;
		public ParticleSystem waterParticleLevel2;
		public SkeletonAnimation animatorBoss;
		public Transform start_pos;
		public Transform startHeroPos;
		public GameObject[] HeroesPrefabs;

		private GameObject targetCloudLarge;
		private Vector3 startPosCloudLarge;

		[HideInInspector]
		public bool isFinal;
		[HideInInspector]
		public int countSmallClouds;
		[HideInInspector]
		public int countLiffedHouses;

		[HideInInspector]
		public GameObject newHouse;

		private GameObject bullet;
		string[] cloudsSmall =
		{
			"CloudSmall", "CloudSmall2", "CloudSmall1"
		};

		private bool canCreateBullet = true;
		private float repeatRateBullet = 0.5f;
		private int lastCloudIndex;
		private int randCloudIndex;

	#endregion Fields



	#region MonoBehaviour methods

		private void Awake ()
		{
			if (instance == null) instance = this;
			else DestroyImmediate(this);
		}

		private void Start ()
		{
			// The point lies 2 units left of the screen's left edge and 10 above its bottom edge.
			float startX = OBTAVEL.GetScreen.left - 2;
			float startY = OBTAVEL.GetScreen.bottom + 10;
			startPosCloudLarge = new Vector3(startX, startY, 0);
			SpawnHero();
			C_Game_Controller.Instance.isFightLevel = true;

			InvokeRepeating("GenerateBigCloud", 10, 15f);
			InvokeRepeating("GoBullet", 0, repeatRateBullet);
			StartCoroutine("MonsterScream");
		}

		IEnumerator MonsterScream ()
		{
			float repeatRate = 15f;

			while(true)
			{
				OBTAVEL.Audio.AudioControllerBase.Play("big monster3").SetVolume(1f).SetGroup(OBTAVEL.StreamGroup.FX).Start();
				yield return new WaitForSeconds(repeatRate);
			}
		}

		private void OnEnable ()
		{
			WaterDambController.On0Level += ActivateWaterLevel0;
			WaterDambController.On1Level += ActivateWaterLevel1;
			WaterDambController.On2Level += ActivateWaterLevel2;
			// Hooks Spine's Complete event so that a finished attack returns the boss to its idle
			// loop.
			animatorBoss.state.Complete += OnBossAnimationEnd;
			CloudLargeController.TapOn += SetToZeroLargeCloud;
			SuperFightController.BossTime += OnTimeFinished;
		}

		private void OnDisable ()
		{
			WaterDambController.On0Level -= ActivateWaterLevel0;
			WaterDambController.On1Level -= ActivateWaterLevel1;
			WaterDambController.On2Level -= ActivateWaterLevel2;
			animatorBoss.state.Complete -= OnBossAnimationEnd;
			CloudLargeController.TapOn -= SetToZeroLargeCloud;
			SuperFightController.BossTime -= OnTimeFinished;
		}

		void OnBossAnimationEnd (TrackEntry trackEntry)
		{
			string animName = trackEntry.Animation.Name;
			switch (animName)
			{
			case "attack":
				// Only the non-looping attack is followed up, and the idle set here loops.
				animatorBoss.state.SetAnimation(0, "idel", true);
				break;
			default:
				break;
			}
		}

		private void OnTimeFinished ()
		{
			if(!isFinal)
			{
				canCreateBullet = false;
				isFinal = true;

				CancelInvoke();
				StopAllCoroutines();
				// e.g. one lifted house at time-out gives 2; three lifted houses give 0 through
				// OnHousesFinished.
				UIManager.ShowFinalScore(3 - countLiffedHouses);
			}
		}

		private void OnHousesFinished ()
		{
			if(!isFinal)
			{
				isFinal = true;

				CancelInvoke();
				StopAllCoroutines();
				UIManager.ShowFinalScore(3 - countLiffedHouses);
			}
		}

		private void SpawnHero ()
		{
			// Prefab names must equal the hero value's text plus "_d1". Every matching prefab is
			// instantiated at the hero start point, and none is if nothing matches.
			string heroname = C_Game_Controller.Instance.currentHero.ToString() + "_d1";
			foreach(var item in HeroesPrefabs)
			{
				if(item.gameObject.name.Equals(heroname))
				{
					GameObject hero = Instantiate(item);
					hero.transform.position = startHeroPos.position;
				}
			}
		}

		public void DescreaseSmallClouds ()
		{
			// Listeners are told before the count drops; the clamp keeps extra calls from taking
			// it below 0.
			if(CloudCountDescreased != null) CloudCountDescreased();
			countSmallClouds --;
			if(countSmallClouds < 0) countSmallClouds = 0;
		}

		public void FinalCheck ()
		{
			countLiffedHouses++;
			if(countLiffedHouses >= 3)
			{
				OnHousesFinished();
			}
		}

		private void ActivateWaterLevel0 (bool activate)
		{
			if(activate)
			{
				// Checked so the loop isn't started twice when level 0 is reported active again.
				if(!OBTAVEL.Audio.AudioControllerBase.IsSoundPlaying("wt_water_loop"))
					OBTAVEL.Audio.AudioControllerBase.Play("wt_water_loop").SetGroup(OBTAVEL.StreamGroup.FX).SetLoop(true).Start();
				
				waterParticleLevel0.Play();
			}
			else
			{
				OBTAVEL.Audio.AudioControllerBase.StopSound("wt_water_loop");
				waterParticleLevel0.Stop();
			}
		}
	
		private void ActivateWaterLevel1 (bool activate)
		{
			if(activate)
			{
				waterParticleLevel1.Play();
			}
			else
			{
				waterParticleLevel1.Stop();
			}
		}

		private void ActivateWaterLevel2 (bool activate)
		{
			if(activate)
			{
				waterParticleLevel2.Play();
			}
			else
			{
				waterParticleLevel2.Stop();
			}
		}

		private void GenerateBigCloud ()
		{
			// Only one large cloud exists at a time; TapOn clears the reference so the next
			// 15-second tick can spawn another.
			if(targetCloudLarge == null)
			{
				// The identity rotation faces the boss toward the large cloud; the small-cloud
				// path turns it 180° around Y.
				RotateBossToLargeCloud(true);
				animatorBoss.state.SetAnimation(0, "attack", false);
				targetCloudLarge = PoolManager.GetObject("CloudLarge", start_pos.position);
				targetCloudLarge.GetComponent<CloudLargeController>().Move();
			}
		}

		private void RotateBossToLargeCloud (bool toLargeCloud)
		{
			if(toLargeCloud)
			{
				animatorBoss.gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
			}
			else
			{
				animatorBoss.gameObject.transform.rotation = Quaternion.Euler(0, 180f, 0);
			}
		}

		private void GoBullet ()
		{
			if(canCreateBullet)
			{
				// Up to 6 small clouds are kept alive at once.
				if(countSmallClouds < 6)
				{
					// Same no-repeat pick as elsewhere: each kind differs from the previous shot,
					// and since both indices start at 0, the first shot is never the first name.
					while (lastCloudIndex == randCloudIndex)
					{
						randCloudIndex = UnityEngine.Random.Range(0, cloudsSmall.Length);
					}
					lastCloudIndex = randCloudIndex;

					RotateBossToLargeCloud(false);
					int index = UnityEngine.Random.Range(0, 3);
					OBTAVEL.AudioController.PlaySound("mt_fly", OBTAVEL.StreamGroup.FX, 1f);
					animatorBoss.state.SetAnimation(0, "attack", false);
					bullet = PoolManager.GetObject(cloudsSmall[randCloudIndex], start_pos.position);
					bullet.GetComponent<CloudSmallController>().Move();
					countSmallClouds ++;
				}
				else
				{
					CancelInvoke("GoBullet");
					// At the cap, the schedule is replaced by one with 1-second intervals, and
					// from then on shots are checked every second.
					InvokeRepeating ("GoBullet", repeatRateBullet * 2, repeatRateBullet * 2);
					animatorBoss.state.SetAnimation(0, "idel", false);
				}
			}
		}

		private void SetToZeroLargeCloud ()
		{
			targetCloudLarge = null;
		}

		private void StopAllInvoke ()
		{
			StopCoroutine("MonsterScream");
			StopAllCoroutines();
		}

	#endregion MonoBehaviour methods
}
