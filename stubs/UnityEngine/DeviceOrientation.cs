// Stand-in for Unity's DeviceOrientation: how the phone is held (Input.deviceOrientation).
namespace UnityEngine
{
    public enum DeviceOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
        FaceUp,
        FaceDown
    }
}
