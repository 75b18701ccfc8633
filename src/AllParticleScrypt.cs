/*
 * Damages bosses hit by this object's particles. On each particle collision with an object that
 * carries an AAllFightBossController, it lowers that boss's health and plays a splash at the
 * boss's own transform.
 */
using UnityEngine;

public class AllParticleScrypt : MonoBehaviour 
{

    Transform splashPos;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnParticleCollision(GameObject other)
    {
        if (other != null)
        {
            splashPos = other.gameObject.GetComponent<Transform>();
            if (other.gameObject.GetComponent<AAllFightBossController>())
            {
                other.gameObject.GetComponent<AAllFightBossController>().MinusHealth();
                other.gameObject.GetComponent<AAllFightBossController>().Splash(splashPos);
            }
        }
    }
}
