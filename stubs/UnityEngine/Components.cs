// Stand-ins for Unity's built-in components that src uses. They keep the values set on them;
// nothing is drawn, animated, lit or simulated. An Animator is a switch that lets the host deliver
// its clip's events (StandIn.Host.SendAnimationEvent).
namespace UnityEngine
{
    public class Animator : Behaviour
    {
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A UI picture on a canvas; nothing is drawn.
    /// </summary>
    public class Image : Behaviour
    {
    }
}
