// Stand-in for Unity's Mesh: the vertices, triangles and texture coordinates set on it are kept;
// nothing is drawn.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; }

        public int[] triangles { get; set; }

        public Vector2[] uv { get; set; }

        public Vector2[] uv2 { get; set; }
    }
}
