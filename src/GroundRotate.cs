using UnityEngine;

public class GroundRotate : MonoBehaviour 
{
	private Transform localTransform;

	// Use this for initialization
	void Start () 
	{
		localTransform = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Spins 5 degrees per second around the world up axis, independent of frame rate.
		localTransform.Rotate(5 * Vector3.up * Time.deltaTime);
	}
}
