/*
 * Each frame, copies the stored projection matrix, sways two off-diagonal terms with sine waves,
 * and assigns it to the camera.
 */
using UnityEngine;


public class ExampleClass : MonoBehaviour
{
    public Matrix4x4 originalProjection;
    public Camera camera;

    void Start()
    {
    }

    void Update()
    {
        var m = originalProjection;
        m.m01 += Mathf.Sin(Time.time * 1.2f) * 0.1f;
        m.m10 += Mathf.Sin(Time.time * 1.5f) * 0.1f;
        camera.projectionMatrix = m;
    }
}
