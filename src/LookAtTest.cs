using UnityEngine;

public class LookAtTest : MonoBehaviour {
	public Transform target;

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The target must be assigned, because there is no null check here.
		transform.LookAt (target);
	}
}
