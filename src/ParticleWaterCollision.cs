/*
 * Receives particle collision callbacks without acting on them.
 */
using UnityEngine;

public class ParticleWaterCollision : MonoBehaviour
{

	private void OnParticleCollision(GameObject other)
    {
        
	}
}
