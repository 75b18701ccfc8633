using UnityEngine;

/// <summary>
/// What CameraAspectBehaviour changes on this object on a 4:3 screen: offsets added to its local
/// position, and its local scale on each axis (0 keeps it).
/// </summary>
public class Resize : MonoBehaviour
{
    public float xOffset;
    public float yOffset;
    public float scaleX;
    public float scaleY;
}
