/*
 * When the renderer leaves view while the object is active, calls Destroy on the AObsticle found
 * on it or a parent.
 */
using UnityEngine;
using OBTAVEL;
using DG.Tweening;

public class WhileBecameVisible : MonoBehaviour  {

    void OnBecameInvisible()
    {
        if (gameObject.activeInHierarchy)
        {
            if (transform.GetComponentInParent<AObsticle>())
                transform.GetComponentInParent<AObsticle>().Destroy();

            else if (transform.GetComponent<AObsticle>())
                transform.GetComponent<AObsticle>().Destroy();
        }
    }
}
