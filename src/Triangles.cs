/*
 * Builds and caches static meshes of separate triangles, one for each cell of a width × height
 * grid, split into chunks. All three vertices of a triangle share the cell's position in -1..1
 * space. uv gives each corner, and uv2 carries the cell's grid coordinate, leaving it to the
 * shader to spread the corners apart. The cache is reused while the triangle count stays the same,
 * and Cleanup destroys the meshes.
 */
using UnityEngine;

[System.Serializable]
public class Triangles : MonoBehaviour
{
    
    [System.NonSerialized]
    public static Mesh[] meshes;

    [System.NonSerialized]
    public static int currentTris;


    /// <summary>
    /// Returns false when the array is missing or any slot is null; Unity's == also treats
    /// destroyed meshes as null.
    /// </summary>
    public static bool HasMeshes()
    {
        if (meshes == null) return false;

        for (int i = 0, l = meshes.Length; i < l; ++i)
        {
            if (null == meshes[i])
            {
                return false;
            }
        }

        return true;
    }

    public static void Cleanup()
    {
        if (null != meshes)
        {
            for (int i = 0, l = meshes.Length; i < l; ++i)
            {
                if (null != meshes[i])
                {
                    MonoBehaviour.DestroyImmediate(meshes[i]);
                    meshes[i] = null;
                }
            }

            meshes = null;
        }
    }

    public static Mesh[] GetMeshes(int totalWidth, int totalHeight)
    {
        // The cache check compares only the product width × height, not each dimension.
        if (HasMeshes() && currentTris == totalWidth * totalHeight)
            return meshes;

        // maximum vertex count is 65000, but using max vertex count produces drawcall glitch since
        // draw call is consisted of unchangeable triangle size

        int chunkSize = 21666;
        // 21666 triangles × 3 vertices = 64998 vertices per mesh, just under the 65000 limit.
        int totalTriangleCount = totalWidth * totalHeight;
        currentTris = totalTriangleCount;

        // Example: 200 × 150 = 30000 triangles gives ceil(30000 / 21666) = 2 meshes.
        int meshCount = Mathf.CeilToInt((1.0f * totalTriangleCount) / (1.0f * chunkSize));
        meshes = new Mesh[meshCount];

        int meshIndex = 0;
        for (int i = 0; i < totalTriangleCount; i += chunkSize)
        {
            // Every chunk is full except the last, which takes the remainder; in the example above
            // that is 30000 − 21666 = 8334.
            int size = Mathf.FloorToInt(Mathf.Clamp(totalTriangleCount - i, 0, chunkSize));
            meshes[meshIndex] = GetMesh(size, i, totalWidth, totalHeight);
            meshIndex++;
        }

        return meshes;
    }

    public static Mesh GetMesh(int triCount, int triOffset, int totalWidth, int totalHeight)
    {
        var mesh = new Mesh();
        // DontSave keeps these generated meshes out of saved scenes and out of automatic
        // unloading, so Cleanup is how they get destroyed.
        mesh.hideFlags = HideFlags.DontSave;
        // No vertex is shared, so each triangle needs three entries in every array.
        var vertices = new Vector3[triCount * 3];
        var uvs = new Vector2[triCount * 3];
        var uv2s = new Vector2[triCount * 3];
        var triangles = new int[triCount * 3];

        for (int i = 0; i < triCount; i++)
        {
            int i3 = i * 3;
            int triIndex = triOffset + i;

            // These are the UV coordinates of our triangle center
            float u = (Mathf.Floor(triIndex % totalWidth)) / (totalWidth);
            // Integer division and modulo give the column and row. For example, width 4, height 2
            // and triIndex 6 give column 2 and row 1, so u = 0.5 and v = 0.5.
            float v = (Mathf.Floor(triIndex / totalWidth)) / (totalHeight);

            // Maps u and v from 0..1 to -1..1, with z fixed at 1.
            var position = new Vector3((u * 2 - 1), (v * 2 - 1), 1.0f);


            vertices[i3 + 0] = position;
            vertices[i3 + 1] = position;
            vertices[i3 + 2] = position;

            uvs[i3 + 0] = new Vector2(0.0f, 0.0f);
            uvs[i3 + 1] = new Vector2(1.0f, 0.0f);
            uvs[i3 + 2] = new Vector2(0.0f, 1.0f);

            // Here we store the triangle "center" in the UV2 channel.
            uv2s[i3 + 0] = new Vector2(u, v);
            uv2s[i3 + 1] = new Vector2(u, v);
            uv2s[i3 + 2] = new Vector2(u, v);

            // Indices run in order because each triangle owns its three vertices.
            triangles[i3 + 0] = i3 + 0;
            triangles[i3 + 1] = i3 + 1;
            triangles[i3 + 2] = i3 + 2;


        }

        mesh.vertices = vertices;
        mesh.triangles = triangles;
        mesh.uv = uvs;
        mesh.uv2 = uv2s;

        return mesh;
    }
}
