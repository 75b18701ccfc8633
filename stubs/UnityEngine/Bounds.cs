// Stand-in for Unity's Bounds: an axis-aligned box by its centre and its half-size (extents).
namespace UnityEngine
{
    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        public Vector3 center { get; set; }
        public Vector3 extents { get; set; }

        /// <summary>
        /// The whole width, height and depth: twice the extents.
        /// </summary>
        public Vector3 size
        {
            get { return extents * 2; }
            set { extents = value * 0.5f; }
        }
    }
}
