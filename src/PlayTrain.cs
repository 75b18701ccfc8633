/*
 * Runs a list of functions in order as a coroutine, waiting after each one for the number of
 * seconds it returns.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayTrain : MonoBehaviour
{
	/// <summary>
	/// Filled in Start before the coroutine begins.
	/// </summary>
	protected List<Func<float>> _chainOfFuncts = new List<Func<float>>();

	void Start()
	{
		AddFunctionsToChainFirst();

		StartCoroutine(StartLevelActions());
	}

	private float AAA()
	{
        return 0f;
	}

	private float BBB()
	{
        return 0f;
	}

	private void AddFunctionsToChainFirst()
	{
		this._chainOfFuncts.Add(AAA);
		this._chainOfFuncts.Add(BBB);
    }

	protected IEnumerator StartLevelActions()
	{
		int countActions = 0;
		float delay = 0f;
		// The count is read again on each pass, so functions added while the chain runs are also
		// executed.
		while(countActions != this._chainOfFuncts.Count)
		{
			delay = this._chainOfFuncts[countActions].Invoke();
			countActions++;
			yield return new WaitForSeconds(delay);
		}
	}
}
