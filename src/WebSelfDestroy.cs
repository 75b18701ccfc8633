/*
 * Destroys the object once it drifts 3 units past GetScreen.left.
 */
using UnityEngine;
using OBTAVEL;

public class WebSelfDestroy : MonoBehaviour {
    void FixedUpdate()
    {
        if (transform.position.x < GetScreen.left - 3)
            Destroy(gameObject);
    }
}
