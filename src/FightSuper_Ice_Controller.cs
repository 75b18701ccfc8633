/*
 * Runs the ice boss level. While the background scrolls, three InvokeRepeating loops pull houses,
 * cars and background characters from the pool, and each ShotIn event counts one broken ice
 * obstacle. When the boss timer ends, OnTimeFinished stops the spawners, turns the broken-ice
 * count into a score for the UI and stops the background. isFinal makes that ending run only once.
 */
using System;
using UnityEngine;

public class FightSuper_Ice_Controller : MonoBehaviour 
{
	#region Singleton

		private static FightSuper_Ice_Controller instance;
		public static FightSuper_Ice_Controller Instance { get { return instance; } }

	#endregion Singleton


	#region Fields

		public UIController UIManager;
		public ParalaxBackground ParalaxBack;
		public Transform[] housePoses;
		public Transform[] carPoses;
		public Transform houseParent;
		public Transform carParent;

		public Transform massovkaObj_pos;
		private GameObject house;
		private GameObject car;
		private GameObject massovkaObj;

		public float DefaultSpeed = 4.5f;
        private int countBrokenIce;
        private int totalCount;
        private int lastPersIndex;
        private int randIndex;

		[HideInInspector]
		public bool isFinal;

		string[] massovka_prefs = 
		{
			"Pers1_d4", "Pers2_d4", "Pers3_d4", "Pers4_d4", "Pers5_d4", "Pers6_d2"
		};

		string[] car_prefs = 
		{
			"Car1_d1", "Car2_d1", "Car3_d1", "Car4", "Car5"
		};

        #endregion Fields

	#region MonoBehaviour methods

		private void Awake ()
		{
			if (instance == null) instance = this;
			else DestroyImmediate(this);
		}

		private void OnEnable ()
		{
			AObstacleControllerIce.ShotIn += OnIceBroken;
			SuperFightController.BossTime += OnTimeFinished;
		}

		private void OnDisable ()
		{
			AObstacleControllerIce.ShotIn -= OnIceBroken;
			SuperFightController.BossTime -= OnTimeFinished;
		}
        
        private void Start ()
		{
			ParalaxBack.Movespeed = DefaultSpeed;

			// All three spawners fire immediately, then every 10, 3 and 7 seconds; the
			// argument-free CancelInvoke at the end stops all of them.
			InvokeRepeating("GenerateHouse", 0f, 10f);
			InvokeRepeating("GenerateCar", 0f, 3f);
			InvokeRepeating("GenerateMassovkaObj", 0f, 7f);
		}

		private void GenerateHouse ()
		{
			house = PoolManager.GetObject("House", housePoses[UnityEngine.Random.Range(0, housePoses.Length)].position);
			house.transform.SetParent(houseParent);
		}

		private void GenerateCar ()
		{
			int index = UnityEngine.Random.Range(0, carPoses.Length);
			// Prefab and spawn point are chosen independently; the position is set again after the
			// object comes from the pool.
			car = PoolManager.GetObject(car_prefs[UnityEngine.Random.Range(0, car_prefs.Length)], carPoses[index].position);
			car.transform.position = carPoses[index].position;

			CarController_Ice cc = car.GetComponent<CarController_Ice>();
			// Only a car at the first spawn point is initialised with true; every other spawn
			// point gets false.
			if(index == 0) cc.Initialization(true);
			else cc.Initialization(false);
		}

		private void GenerateMassovkaObj ()
		{
			// Repeats until the pick differs from the last one, so the same character never
			// appears twice in a row. Both indices start at 0, so the first pick is never the
			// first name. At least two names are needed for the loop to exit.
			while (lastPersIndex == randIndex)
			{
				randIndex = UnityEngine.Random.Range(0, massovka_prefs.Length);
			}
			lastPersIndex = randIndex;

			massovkaObj = PoolManager.GetObject(massovka_prefs[randIndex], massovkaObj_pos.position);
			// true keeps the world position while reparenting; the next line sets it to the spawn
			// point anyway.
			massovkaObj.transform.SetParent(carParent.transform, true);
			massovkaObj.transform.position = massovkaObj_pos.position;
			massovkaObj.GetComponent<Pers_iceFightSuper_controller>().SetInBack();
		}

		private void CheckScore ()
		{
			// 0 to 5 broken gives 1, 6 to 10 gives 2, and anything more gives 3; e.g. 12 broken
			// gives 3.
			if(countBrokenIce <= 5)
			{
				totalCount = 1;
			}
			else if(countBrokenIce <= 10)
			{
				totalCount = 2;
			}
			else if(countBrokenIce <= 15)
			{
				totalCount = 3;
			}
			else
			{
				totalCount = 3;
			}
		}

		private void OnTimeFinished ()
		{
			if(!isFinal)
			{
				isFinal = true;

				CancelInvoke();
				StopAllCoroutines();
				CheckScore();
				UIManager.ShowFinalScore(totalCount);
				ParalaxBack.Stop();
			}
		}

		private void OnIceBroken ()
		{
			countBrokenIce ++;
		}

	#endregion MonoBehaviour methods
}
