// Stand-in for UnityEngine.Material, Shader, Texture, Texture2D, RenderTexture, Sprite and Font (Unity engine):
// inert assets keeping the values set on them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        public Material() { }

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            renderQueue = source.renderQueue;
            name = source.name;
            m_Properties = new Dictionary<string, object>(source.m_Properties);
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public string[] shaderKeywords { get; set; } = new string[0];

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return Get("_MainTex_ST", Vector2.one); } set { m_Properties["_MainTex_ST"] = value; } }

        T Get<T>(string name, T fallback)
        {
            object value;
            return m_Properties.TryGetValue(name, out value) && value is T ? (T)value : fallback;
        }

        /// <summary>A placeholder material has the properties that were set on it.</summary>
        public bool HasProperty(string propertyName) { return m_Properties.ContainsKey(propertyName); }

        public void SetColor(string propertyName, Color color) { m_Properties[propertyName] = color; }
        public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
        public void SetFloat(string propertyName, float value) { m_Properties[propertyName] = value; }
        public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
        public void SetInt(string propertyName, int value) { m_Properties[propertyName] = (float)value; }
        public int GetInt(string propertyName) { return (int)Get(propertyName, 0f); }
        public void SetVector(string propertyName, Vector4 vector) { m_Properties[propertyName] = vector; }
        public Vector4 GetVector(string propertyName) { return Get(propertyName, Vector4.zero); }
        public void SetTexture(string propertyName, Texture texture) { m_Properties[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
        public void SetTextureOffset(string propertyName, Vector2 offset) { m_Properties[propertyName + "_Offset"] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "_Offset", Vector2.zero); }
        public void SetPass(int pass) { }
        public void EnableKeyword(string keyword) { }
        public void DisableKeyword(string keyword) { }
        public void CopyPropertiesFromMaterial(Material mat) { m_Properties = new Dictionary<string, object>(mat.m_Properties); }
    }

    public class Shader : Object
    {
        public bool isSupported { get { return true; } }
        public int maximumLOD { get; set; } = -1;

        /// <summary>A blank shader named after the name asked for.</summary>
        public static Shader Find(string name) { return new Shader { name = name }; }

        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2,
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        Default = 7,
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;

        public Texture2D() : this(0, 0) { }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            this.format = format;
            m_Pixels = new Color[width * height];
        }

        public TextureFormat format { get; private set; }

        public Color GetPixel(int x, int y) { return m_Pixels.Length == 0 ? Color.clear : m_Pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = color; }
        public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
        public void SetPixels(Color[] colors) { m_Pixels = (Color[])colors.Clone(); }
        public void Apply() { }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public byte[] EncodeToPNG() { return new byte[0]; }
        public bool LoadImage(byte[] data) { return false; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture() : this(256, 256, 0) { }

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public int antiAliasing { get; set; } = 1;
        public bool IsCreated() { return true; }
        public bool Create() { return true; }
        public void Release() { }

        public static RenderTexture active { get; set; }
        public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height, 0); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }
    }

    public class Font : Object
    {
        public Material material { get; set; }
    }
}
