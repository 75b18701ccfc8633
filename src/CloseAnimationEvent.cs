using UnityEngine;

public class CloseAnimationEvent : MonoBehaviour
{	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Empty handlers kept so animation events calling SetIdleState or SetMoovingState find a
	/// receiver.
	/// </summary>
	public void SetIdleState()
	{
	}
		
	public void SetMoovingState()
	{
	}
}
