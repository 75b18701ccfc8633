/*
 * Plays this object's Animator "Punch" trigger on each boss score-down event; without an Animator
 * nothing happens.
 */
using UnityEngine;

public class ScoreEfectEX : MonoBehaviour
{
	void OnEnable ()
	{
		AllFightController.ScoreDownBoss += JUMP;
	}
	
	void OnDisable ()
	{
		AllFightController.ScoreDownBoss -= JUMP;
	}

	void JUMP ()
	{
		Animator Score = gameObject.GetComponent <Animator> ();
		if (Score != null) 
		{
			Score.SetTrigger ("Punch");
		}
	}
}
