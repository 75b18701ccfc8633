/*
 * Loads the target scene, named after the enum value, in the background while holding back its
 * activation until ActivateScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using OBTAVEL;

public class LoadOnActivation : MonoBehaviour {
	public Scenes target;
	
	private AsyncOperation async; // When assigned, load is in progress.
	public void StartLoading()
	{
		StartCoroutine("load");
	}

	IEnumerator load()
	{
		Debug.LogWarning ("ASYNC LOAD STARTED - DO NOT EXIT PLAY MODE UNTIL SCENE LOADS... UNITY WILL CRASH");
		async = SceneManager.LoadSceneAsync (target.ToString());
		async.allowSceneActivation = false;	
		 yield return async;
		yield break;
	}
	
	public void ActivateScene()
	{
		// async is null until the load coroutine runs, so StartLoading must come first.
		async.allowSceneActivation = true;	
	}

}
