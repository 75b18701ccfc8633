/*
 * Runs the volcano boss level. A coroutine keeps the volcano erupting in 18-second cycles, burning
 * houses are counted, and each extinguished volcano piece weakens the lava particles until 15
 * pieces freeze the volcano. The level ends either when the boss timer fires, via OnTimeFinished,
 * or when the volcano freezes, via OnVolcanoFrozen, which also raises AllExtinguished. Both turn
 * countFiredObjects into a score, and the freeze path allows more burnt houses for the same score.
 */
using ValnoVik;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FightSuper_Meteor_Controller : MonoBehaviour 
{
	#region Singleton

		private static FightSuper_Meteor_Controller instance;
		public static FightSuper_Meteor_Controller Instance { get { return instance; } }

	#endregion Singleton


	#region Events

		public delegate void CallBack ();
		public static event CallBack AllExtinguished;

	#endregion Events


	#region Fields

		public UIController UIManager;

		[SerializeField]
		private GameObject vulcano;
		[SerializeField]
		private ParticleSystem[] lavas;
		[SerializeField]
		private ParticleSystem mainLlava;
		[SerializeField]
		private ParticleSystem sparks;

		[HideInInspector]
		public int countFiredObjects = 0;

		/// <summary>
		/// Cached waits are reused on every cycle of PlayVulcano instead of allocating new ones.
		/// </summary>
		private WaitForSeconds waiter = new WaitForSeconds(15f);
		private WaitForSeconds waiter2 = new WaitForSeconds(3f);

		private int extinguishedCount = 0;
		private int extinguishedNeed = 15;
		private int rateEmission = 80;
	#endregion Fields


	#region MonoBehaviour methods

		private void Awake ()
		{
			if (instance == null) instance = this;
			else DestroyImmediate(this);
		}

		private void Start ()
		{
			C_Game_Controller.Instance.isFightLevel = true;
			StartCoroutine("PlayVulcano");
		}

		private void OnEnable ()
		{
			HouseController_Meteor.Fiery += OnFieryHouse;
			ValnoVik.ExtinguishableVolcano.Extinguished += DiscreaseVolcanoItems;
			SuperFightController.BossTime += OnTimeFinished;
		}

		private void OnDisable ()
		{
			HouseController_Meteor.Fiery -= OnFieryHouse;
			ValnoVik.ExtinguishableVolcano.Extinguished -= DiscreaseVolcanoItems;
			SuperFightController.BossTime -= OnTimeFinished;
		}

		IEnumerator PlayVulcano ()
		{
			while(true)
			{
				mainLlava.Play();
				// One randomly chosen side lava joins the main stream each cycle: 15 s of lava,
				// then sparks and a punch of the volcano scale, then 3 s more before the next
				// cycle.
				int indexLava = Random.Range(0, lavas.Length);
				lavas[indexLava].Play();
				yield return waiter;
				sparks.Play();
				vulcano.transform.DOPunchScale(new Vector3(0.1f, 0.05f, 0), 1f, 9).SetEase(Ease.OutSine);
				yield return waiter2;
			}
		}

		private void OnFieryHouse ()
		{
			countFiredObjects++;
		}

		private void DiscreaseVolcanoItems ()
		{
			extinguishedCount ++;

			// Emission falls by 5 per piece from 80; after 14 pieces it is 10, and the 15th piece
			// freezes the volcano instead.
			if(rateEmission > 0) rateEmission -= 5;

			if(extinguishedCount >= extinguishedNeed)
			{
				StopCoroutine("PlayVulcano");
				OnVolcanoFrozen();
			}
			else
			{
				float timeStart;
				Color tempColor;

				for(int i = 0; i < lavas.Length ; i++)
				{
					timeStart = lavas[i].startLifetime;
					tempColor = lavas[i].startColor;
					// Each piece darkens the red channel by 0.03 and shortens the lifetime by 0.3
					// s; the main lava ends up with the color of the last lava in the loop.
					tempColor.r -= 0.03f;
					mainLlava.startColor = tempColor;
					if(timeStart > 0) lavas[i].startLifetime = timeStart - 0.3f;
					lavas[i].emissionRate = rateEmission;
					lavas[i].startColor = tempColor;
					
				}
			}
		}

		private void ActivateVulcano (int indexLava)
		{
			vulcano.transform.DOPunchScale(new Vector3(0.1f, 0.05f, 0), 1f, 9).SetEase(Ease.OutSine).OnComplete(delegate
			{
				lavas[indexLava].Play();
			});
		}

		private void OnTimeFinished ()
		{
			StopAllCoroutines();
			CancelInvoke();

			int totalCount = 0;
			// On time-out, 4 or more burning houses gives 1, 2 or 3 gives 2, and fewer gives 3.
			if(countFiredObjects >= 4)
			{
				totalCount = 1;
			}
			else if(countFiredObjects >= 2)
			{
				totalCount = 2;
			}
			else if(countFiredObjects >= 0)
			{
				totalCount = 3;
			}
			UIManager.ShowFinalScore(totalCount);
		}

		private void OnVolcanoFrozen ()
		{
			// Listeners are notified before coroutines and invokes stop.
			if(AllExtinguished != null) AllExtinguished();
			StopAllCoroutines();
			CancelInvoke();

			int totalCount = 0;
			// Freezing is more lenient: 6 or more gives 1, and 4 or 5 gives 2. For example, 4
			// burnt houses scores 2 here but 1 on time-out.
			if(countFiredObjects >= 6)
			{
				totalCount = 1;
			}
			else if(countFiredObjects >= 4)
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
