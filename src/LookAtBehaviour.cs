/*
 * Turns to face Target every frame while it is set.
 */
using UnityEngine;

public class LookAtBehaviour : MonoBehaviour
{
	public Transform Target;

	private void Start()
	{
	}

	private void Update() 
	{
		if(Target != null)
		{
			transform.LookAt(Target);
		}
	}
}
