// Stand-in for Unity's rendering objects: Texture, RenderTexture, Shader, Material, Graphics,
// SystemInfo and the HideFlags of such objects. Nothing is drawn: a material keeps the values set on it, and Graphics.Blit keeps in
// the destination what was drawn into it (the source and the material), so the host can show it.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags
    {
        None = 0,
        DontSave = 52,
        HideAndDontSave = 61,
    }

    public class Texture : Object
    {
    }

    /// <summary>
    /// A frame of the camera, or what an image effect drew.
    /// </summary>
    public class RenderTexture : Texture
    {
        public Texture source { get; internal set; }

        public Material material { get; internal set; }

        /// <summary>
        /// The materials it was drawn through, first to last.
        /// </summary>
        public override string ToString()
        {
            return (source is RenderTexture before && before.material != null ? before + " > " : "") + material;
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Every shader is supported on the stand-in.
        /// </summary>
        public bool isSupported
        {
            get { return true; }
        }

        /// <summary>
        /// A shader of that name, as the build would hold it.
        /// </summary>
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        internal readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        internal readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        internal readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Shader shader { get; set; }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public void SetTexture(string name, Texture value)
        {
            textures[name] = value;
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            offsets[name] = value;
        }

        public void SetVector(string name, Vector4 value)
        {
            vectors[name] = value;
        }

        /// <summary>
        /// The shader's name and the values set, as the host shows them.
        /// </summary>
        public override string ToString()
        {
            IEnumerable<string> values = floats.Select(f => f.Key + " " + f.Value.ToString("0.##", CultureInfo.InvariantCulture))
                .Concat(vectors.Select(v => v.Key + " " + v.Value))
                .Concat(textures.Select(t => t.Key + " " + (t.Value != null ? t.Value.name : "none")));
            string shown = string.Join(", ", values);
            return (shader != null ? shader.name : "no shader") + (shown.Length > 0 ? " (" + shown + ")" : "");
        }
    }

    public class Graphics
    {
        /// <summary>
        /// Draws the source into the destination through the material: the destination keeps both.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            dest.source = source;
            dest.material = mat;
        }
    }

    public class SystemInfo
    {
        public static bool supportsImageEffects
        {
            get { return true; }
        }
    }
}
