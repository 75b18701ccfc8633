// Stand-ins for Unity's legacy components: GUIText keeps its text and offset (nothing is drawn),
// TrailRenderer is a renderer that keeps nothing more, Animation has no clip to play (as a legacy
// Animation without its clip, Play answers false), TouchPhase names a finger's phase.
namespace UnityEngine
{
    public class GUIText : Behaviour
    {
        public string text { get; set; }

        public Vector2 pixelOffset { get; set; }
    }

    public class TrailRenderer : Renderer
    {
    }

    public class Animation : Behaviour
    {
        public bool Play()
        {
            return false;
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }
}
