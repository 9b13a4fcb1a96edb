// Stand-in for UnityEngine.Material, Shader, Texture and RenderTexture (Unity engine): inert assets keeping the
// values set on them.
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
            name = source.name;
            m_Properties = new Dictionary<string, object>(source.m_Properties);
        }

        public Shader shader { get; set; }

        public Color color
        {
            get
            {
                object value;
                return m_Properties.TryGetValue("_Color", out value) ? (Color)value : Color.white;
            }
            set { SetColor("_Color", value); }
        }

        public Vector2 mainTextureOffset { get; set; }

        /// <summary>A placeholder material has the properties that were set on it.</summary>
        public bool HasProperty(string propertyName) { return m_Properties.ContainsKey(propertyName); }

        public void SetColor(string propertyName, Color color) { m_Properties[propertyName] = color; }
        public void SetFloat(string propertyName, float value) { m_Properties[propertyName] = value; }

        public float GetFloat(string propertyName)
        {
            object value;
            return m_Properties.TryGetValue(propertyName, out value) ? (float)value : 0f;
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always true here. In Unity it reports whether the shader can run on the current graphics
        /// hardware.
        /// </summary>
        public bool isSupported { get { return true; } }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        public int depth { get; set; }
        public int antiAliasing { get; set; } = 1;
        /// <summary>
        /// Does nothing here. In Unity it frees the texture's memory on the graphics device.
        /// </summary>
        public void Release() { }
    }
}
