/*
 * Resets the object's local rotation on Start, then turns it each frame by the given degrees per
 * second around X, Y and Z.
 */
using UnityEngine;

[System.Serializable]
public class ObjectSpin : MonoBehaviour{
    public float DegreesX;
    public float DegreesY;
    public float DegreesZ;

    public virtual void Start()
    {
        transform.localRotation = Quaternion.identity;
    }

    public virtual void Update()
    {
        transform.Rotate (DegreesX * Time.deltaTime, DegreesY * Time.deltaTime, DegreesZ * Time.deltaTime);
    }
}
