/*
 * Moves this object back and forth along its local forward axis forever: each cycle waits,
 * translates for a fixed time, flips direction and restarts as a new coroutine.
 */
using System.Collections;
using UnityEngine;

public class MoveTargetDemo : MonoBehaviour
{
    private Transform xform;
    private bool moveForward = true;
    private float speed = 20.0f;
    private float duration = 0.6f;
    private float delay = 3.0f; 

    void Start()
    {
        xform = transform;
        StartCoroutine(MoveTarget());
    }

    private IEnumerator MoveTarget()
    {
        yield return new WaitForSeconds(delay);    
        float savedTime = Time.time;
        // At speed 20 for 0.6 seconds each leg covers about 12 units, so the object ends near its
        // start.
        while ((Time.time - savedTime) < duration)
        {
            if (moveForward)
            {
                xform.Translate(Vector3.forward * (Time.deltaTime * speed));
            }
            else
            {
                xform.Translate(Vector3.back * (Time.deltaTime * speed));
            }
            yield return null;
        }
        moveForward = !moveForward;    
        StartCoroutine(MoveTarget());
    }
}
