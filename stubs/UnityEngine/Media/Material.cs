// Stand-in for UnityEngine.Material: a shader with property values and keywords, held as state.
// A new material has the Standard shader's _Color (white) and _MainTex (none).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
        private readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
        private readonly HashSet<string> m_Keywords = new HashSet<string>();
        private int m_RenderQueue = -1;
        internal Renderer m_Owner; // the renderer this material is the own copy of, if any

        public Material() : this(Shader.Find("Standard")) { }

        /// <summary>
        /// Every shader gets _Color and _MainTex here, unlike Unity, where a material's properties
        /// come from its shader.
        /// </summary>
        public Material(Shader shader)
        {
            this.shader = shader;
            m_Colors["_Color"] = Color.white;
            m_Textures["_MainTex"] = null;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Vectors = new Dictionary<string, Vector4>(source.m_Vectors);
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
            m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
            m_Keywords = new HashSet<string>(source.m_Keywords);
            m_RenderQueue = source.m_RenderQueue;
        }

        public Shader shader { get; set; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        // -1 means the shader's own queue, which is 2000 (geometry) for the stand-in's shaders.
        public int renderQueue
        {
            get { return m_RenderQueue < 0 ? 2000 : m_RenderQueue; }
            set { m_RenderQueue = value; }
        }

        /// <summary>
        /// Unity answers from the shader's declared properties, but here the shader is not
        /// consulted: any name held in the float, color, vector or texture tables counts, so
        /// SetFloat on any name makes it true.
        /// </summary>
        public bool HasProperty(string name)
        {
            return m_Floats.ContainsKey(name) || m_Colors.ContainsKey(name) || m_Vectors.ContainsKey(name)
                || m_Textures.ContainsKey(name);
        }
        public void SetFloat(string name, float value) { m_Floats[name] = value; }
        public void SetInt(string name, int value) { SetFloat(name, value); }

        public Color GetColor(string name) { Color v; return m_Colors.TryGetValue(name, out v) ? v : Color.clear; }
        public void SetColor(string name, Color value) { m_Colors[name] = value; }
        public void SetTextureOffset(string name, Vector2 value) { m_Offsets[name] = value; }

        public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
    }
}
