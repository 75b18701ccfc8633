/*
 * Runs the boat boss level. It starts a looping wave sound, initialises the clouds and advances
 * them every frame, and enables the boat animators one by one. FinalCheck, called from outside,
 * counts lifted boats; the fourth call ends the level and raises BoatFinished, otherwise the boss
 * timer ends it. isFinal makes sure only the first of these endings shows the score, which is 4
 * minus the lifted boats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using OBTAVEL;
using OBTAVEL.Audio;

public class FightSuper_Stone_Controller : MonoBehaviour 
{
	#region Singleton

		private static FightSuper_Stone_Controller instance;
		public static FightSuper_Stone_Controller Instance { get { return instance; } }

	#endregion Singleton


	#region Events

		public delegate void Callback ();
		public static event Callback BoatFinished;

	#endregion


	#region Fields

		[SerializeField]
		private UIController UIManager;
		[SerializeField]
		private CloudsControler cloudsController;

		[SerializeField]
		private Animator[] boats;

		[HideInInspector]
		public bool isFinal = false;
		[HideInInspector]
		public int countLiffedBoats = 0;

		private bool canMoove = true;
		private WaitForSeconds waiter = new WaitForSeconds(0.5f);

	#endregion Fields


	#region MonoBehaviour methods

		private void Awake ()
		{
			if (instance == null) instance = this;
			else DestroyImmediate(this);
		}

		private void Start ()
		{
			AudioControllerBase.Play("waves").SetGroup(StreamGroup.FX).SetLoop(true).Start();
			cloudsController.Init();
			StartCoroutine(StartBoats());
		}

		private void Update ()
		{
			// canMoove is cleared on time-out, which freezes the clouds.
			if(canMoove && cloudsController != null) cloudsController.Process();
		}

		private void OnEnable ()
		{
			SuperFightController.BossTime += OnTimeFinished;
		}

		private void OnDisable ()
		{
			SuperFightController.BossTime -= OnTimeFinished;
		}

		IEnumerator StartBoats ()
		{
			// Boats start half a second apart, in array order.
			foreach(var boat in boats)
			{
				boat.enabled = true;
				yield return waiter;
			}
		}
		
		public void FinalCheck ()
		{
			countLiffedBoats++;
			if(countLiffedBoats >= 4)
			{
				OnHousesFinished();
			}
		}

		private void OnTimeFinished ()
		{
			if(!isFinal)
			{
				canMoove = false;
				isFinal = true;

				CancelInvoke();
				StopAllCoroutines();

				// e.g. 1 lifted boat at time-out gives 3; all 4 lifted gives 0.
				UIManager.ShowFinalScore(4 - countLiffedBoats);
			}
		}

		private void OnHousesFinished ()
		{
			if(!isFinal)
			{
				isFinal = true;

				if(BoatFinished != null) BoatFinished();

				CancelInvoke();
				StopAllCoroutines();
				UIManager.ShowFinalScore(4 - countLiffedBoats);
			}
		}

	#endregion MonoBehaviour methods
}
