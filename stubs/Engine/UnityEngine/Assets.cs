// Stand-in for UnityEngine's Texture, Texture2D, Material, Shader and TextAsset: blank placeholders that keep their values.
namespace UnityEngine
{
    public class Texture : Object
    {
        internal int w, h;
        public virtual int width { get { return w; } }
        public virtual int height { get { return h; } }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { w = width; h = height; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader here, while Unity returns null when no shader has that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Color color = Color.white;

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            if (ReferenceEquals(source, null)) return;
            name = source.name;
            shader = source.shader;
            mainTexture = source.mainTexture;
            color = source.color;
        }
    }

    public class TextAsset : Object
    {
        internal string content = "";
        internal byte[] data = new byte[0];
        public string text { get { return content; } }
        public byte[] bytes { get { return data; } }
    }
}
