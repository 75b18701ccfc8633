// Stand-ins for Unity's built-in components that src uses. They keep the values set on them;
// nothing is drawn, lit or simulated.
namespace UnityEngine
{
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
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }

    /// <summary>
    /// A picture; from Resources or a builder, a blank placeholder with a name.
    /// </summary>
    public class Sprite : Object
    {
    }
}
