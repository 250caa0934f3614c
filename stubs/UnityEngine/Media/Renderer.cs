// Stand-in for UnityEngine.Renderer: whether an object is drawn and with which materials; draws nothing.
// As in Unity, reading material/materials gives this renderer its own copies of the shared ones
// (a clone of the object makes its own copies again).
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] m_Materials = new Material[0];

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0)
                    m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        public Material material
        {
            get
            {
                // A renderer without materials draws with the default one.
                if (m_Materials.Length == 0)
                    sharedMaterials = new[] { new Material { name = "Default-Material" } };
                return Instance(0);
            }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++)
                    Instance(i);
                return (Material[])m_Materials.Clone();
            }
            set { sharedMaterials = value; }
        }

        // This renderer's own copy of a material slot, made on first use.
        private Material Instance(int index)
        {
            Material shared = m_Materials[index];
            if (shared != null && !ReferenceEquals(shared.m_Owner, this))
            {
                Material copy = new Material(shared);
                copy.name = shared.name + " (Instance)";
                copy.m_Owner = this;
                m_Materials[index] = copy;
            }
            return m_Materials[index];
        }
    }
}
