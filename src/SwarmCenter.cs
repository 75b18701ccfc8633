/*
 * Spins its object about its local y axis at speed degrees per second, starting from a random
 * angle.
 */
using UnityEngine;

public class SwarmCenter : MonoBehaviour
{
	public float speed;

	void Start()
	{

		transform.Rotate(new Vector3(0.0f, Random.Range(0f, 360f), 0.0f));

	}


	void Update()
	{
		transform.Rotate(new Vector3(0.0f, speed * Time.deltaTime, 0.0f));
		
	}


}
