/*
 * Turns the object each frame toward the main camera around the vertical axis only.
 */
using UnityEngine;

public class LookAtCameraBehaviour : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update() 
	{
		if (Camera.main == null) return;
		transform.LookAt(new Vector3(Camera.main.transform.position.x, transform.position.y, Camera.main.transform.position.z));
	}
}
