// Stand-in for Unity's art assets: blank placeholders (nothing is drawn or played) that keep the
// state the game sets on them.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 100f, 100f);
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / 100f, rect.height / 100f, 0f));
    }

    public partial class Texture : Object
    {
        public virtual int width { get; set; } = 1;
        public virtual int height { get; set; } = 1;
    }

    public partial class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public partial class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public partial class Mesh : Object
    {
        public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
    }

    public partial class Font : Object { }

    public partial class Shader : Object
    {
        /// <summary>
        /// Always a new shader with the given name, unlike Unity, which returns null when no shader
        /// has that name.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    /// <summary>Keeps its colours and floats by property name.</summary>
    public partial class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
        }

        public Shader shader { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetColor(string property, Color value) => colors[property] = value;
        public Color GetColor(string property) => colors.TryGetValue(property, out Color c) ? c : Color.white;
        public void SetFloat(string property, float value) => floats[property] = value;
        public float GetFloat(string property) => floats.TryGetValue(property, out float f) ? f : 0f;
        /// <summary>
        /// Always true here; Unity returns false for properties the material's shader lacks.
        /// </summary>
        public bool HasProperty(string property) => true;
    }
}
