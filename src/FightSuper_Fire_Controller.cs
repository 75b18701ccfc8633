/*
 * Runs the fire boss level. It counts burning objects from house alarms and extinguished windows,
 * keeps a looping fire sound in step with that count, and plays a monster roar on a timer. When
 * the boss timer ends, it turns the count into a final score. Handlers subscribe in OnEnable and
 * unsubscribe in OnDisable, so events reach this object only while it is enabled.
 * countFiredObjects is the shared state: each alarm adds 3, each extinguished window removes 1,
 * and OnTimeFinished reads it once at the end.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using OBTAVEL.Audio;
using OBTAVEL;

public class FightSuper_Fire_Controller : MonoBehaviour 
{
	#region Singleton

		private static FightSuper_Fire_Controller instance;
		public static FightSuper_Fire_Controller Instance { get { return instance; } }

	#endregion Singleton


	#region Fields

		public UIController UIManager;
		public HouseController_Fire[] housesControllers;

		private GameObject massovkaObj;

		[HideInInspector]
		public int countFiredObjects;

		[HideInInspector]
		public GameObject notFieryHouse;
		[HideInInspector]
		public bool allPersGoAway;

	#endregion Fields



	#region MonoBehaviour methods

		private void Awake ()
		{
			// The first instance wins; a later duplicate destroys only this component and leaves
			// its GameObject in place.
			if (instance == null) instance = this;
			else DestroyImmediate(this);
		}
		
		private void Start ()
		{
			C_Game_Controller.Instance.isFightLevel = true;

			// The roar coroutine is started by name so that StopCoroutine("MonsterScream") in
			// OnTimeFinished can stop it; false makes the 2-second delay follow the time scale.
			DOVirtual.DelayedCall(2f, delegate 
			{
				StartCoroutine("MonsterScream");
			}, false);
		}


		IEnumerator MonsterScream()
		{
			// Integer Random.Range excludes the max, so the first wait is 2 or 3 seconds; after
			// that the roar repeats three times per level length, e.g. a timeforlevel of 60 gives
			// 20 seconds.
			yield return new WaitForSeconds(Random.Range(2, 4));

			float repeatRate = (float)SuperFightController.Instance.timeforlevel / 3;

			while(true)
			{
				AudioControllerBase.Play("big monster3").SetVolume(1f).SetGroup(StreamGroup.FX).Start();
				yield return new WaitForSeconds(repeatRate);
			}
		}

		private void OnEnable ()
		{
			SuperFightController.BossTime += OnTimeFinished;

			HouseController_Fire.AllarmHouseFiery += TryToFindNotFieryHouse;
			Window_fire_fight_controller.Extinguished += OnExtinguishedWindow;
		}

		private void OnDisable ()
		{
			SuperFightController.BossTime -= OnTimeFinished;

			HouseController_Fire.AllarmHouseFiery -= TryToFindNotFieryHouse;
			Window_fire_fight_controller.Extinguished -= OnExtinguishedWindow;
		}

		private void TryToFindNotFieryHouse ()
		{
			OnFieryHouse();

			// Picks the first house in array order that is not burning, or null once every house
			// burns.
			foreach(var house in housesControllers)
			{
				if(!house.houseFiery)
				{
					notFieryHouse = house.gameObject;
					return;
				}
			}

			notFieryHouse = null;
		}

		private void OnFieryHouse ()
		{
			countFiredObjects += 3;
			CheckFireSound();
		}

		private void CheckFireSound ()
		{   
			if(countFiredObjects > 0)
			{
				// Checked first so repeated alarms don't stack copies of the looping fire sound.
				if(!AudioControllerBase.IsSoundPlaying("ogon"))
					AudioControllerBase.Play("ogon").SetGroup(StreamGroup.FX).SetLoop(true).Start();
			}
			else AudioControllerBase.StopSound("ogon");
		}

		private void OnExtinguishedWindow (int index)
		{
			countFiredObjects--;
			if(countFiredObjects < 0) countFiredObjects = 0;
			CheckFireSound();
		}

		private void OnTimeFinished ()
		{
			StopCoroutine("MonsterScream");
			CancelInvoke();

			int totalCount = 0;
			// Example: 4 house alarms (12) with no window put out gives 1; the same with 7 windows
			// put out (5 left) gives 3. The count is clamped at zero, so the last branch covers
			// every remaining case.
			if(countFiredObjects >= 12)
			{
				totalCount = 1;
			}
			else if(countFiredObjects >= 6)
			{
				totalCount = 2;
			}
			else if(countFiredObjects >= 0)
			{
				totalCount = 3;
			}
			UIManager.ShowFinalScore(totalCount);
		}

	#endregion MonoBehaviour methods
}
