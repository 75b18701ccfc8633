/*
 * Passes particle hits on a Player-tagged object to its HouseController_Meteor, when it has one,
 * through CheckParticleCollision.
 */
using UnityEngine;

public class ParticleLavaCollision : MonoBehaviour
{
	private void OnParticleCollision(GameObject other)
    {
        if (other.tag.Equals("Player") && other.GetComponent<HouseController_Meteor>())
            other.GetComponent<HouseController_Meteor>().CheckParticleCollision();
    }
}
