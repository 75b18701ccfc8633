using UnityEngine;

public class HandObsticleFire : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        // Past x = -30 the obstacle is off screen; resetting the counter allows another hint.
        if (transform.position.x < -30f)
        {

            C_Game_Controller.Instance.countHintHand = 0;
            Destroy(gameObject);
        }

    }
}
