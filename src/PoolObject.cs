/*
 * Deactivates its GameObject, which makes it free again for pools that look for inactive objects.
 */
using UnityEngine;

public class PoolObject : MonoBehaviour
{
	void Awake()
	{

	}

	public void ReturnToPool ()
	{
		gameObject.SetActive(false);
	}
}
