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

        public float startLifetime { get; set; } = 5f;

        public float emissionRate { get; set; } = 10f;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        public int sortingOrder { get; set; }

        public string sortingLayerName { get; set; } = "Default";

        /// <summary>
        /// In the main camera's view at the last frame.
        /// </summary>
        [System.NonSerialized] internal bool seen;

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

        public Material sharedMaterial { get; set; }

        /// <summary>
        /// The renderer's material; shared, not copied, on the stand-in.
        /// </summary>
        public Material material
        {
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get { return new[] { sharedMaterial }; }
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

        public void SetPositions(Vector3[] positions)
        {
            positions.CopyTo(this.positions, 0);
        }

        internal float start_width, end_width;

        public void SetWidth(float start, float end)
        {
            start_width = start;
            end_width = end;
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
