using UnityEngine;

public class LookAtCameraBehaviour : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update() 
	{
		if (Camera.current == null) return;
		// Using its own Y turns the object only about the vertical axis, so it stays upright.
		transform.LookAt(new Vector3(Camera.current.transform.position.x, transform.position.y, Camera.current.transform.position.z));
	}
}
