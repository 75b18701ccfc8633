/*
 * Plays this object's Animator "Punch" trigger on the score-up or hero score-down events,
 * listening only while enabled.
 */
using UnityEngine;

public class ScoreEfect : MonoBehaviour
{
	void OnEnable ()
	{
		UIController.ScoreUP += JUMP;
		AllFightController.ScoreDownHero += JUMP;
	}
	
	void OnDisable ()
	{
		UIController.ScoreUP -= JUMP;
		AllFightController.ScoreDownHero -= JUMP;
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
