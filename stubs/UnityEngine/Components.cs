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
        static ParticleSystem()
        {
            StandIn.Engine.Updated += StandIn.ParticleCollisions.Step;
        }

        public bool isPlaying { get; private set; }

        public float startSize { get; set; } = 1f;

        public Color startColor { get; set; } = Color.white;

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

        public int sortingOrder { get; set; }

        public string sortingLayerName { get; set; } = "Default";

        /// <summary>
        /// A blank picture is one unit square, scaled as its object is.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), 0));
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        internal readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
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
