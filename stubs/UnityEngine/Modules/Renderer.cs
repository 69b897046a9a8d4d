// Stand-in for Unity's UnityEngine.Renderer: enabled flag, sorting and materials (material hands out an instance, as Unity does).
namespace UnityEngine
{
    public class Renderer : Component
    {
        static Material defaultMaterial;
        Material m_SharedMaterial = defaultMaterial ?? (defaultMaterial = new Material());
        bool m_Instanced;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        public Material sharedMaterial
        {
            get { return m_SharedMaterial; }
            set { m_SharedMaterial = value; m_Instanced = false; }
        }

        public Material material
        {
            get
            {
                if (!m_Instanced)
                {
                    string baseName = m_SharedMaterial != null ? m_SharedMaterial.name : "Default-Material";
                    m_SharedMaterial = m_SharedMaterial != null ? new Material(m_SharedMaterial) : new Material();
                    m_SharedMaterial.name = baseName + " (Instance)";
                    m_Instanced = true;
                }
                return m_SharedMaterial;
            }
            set { m_SharedMaterial = value; m_Instanced = true; }
        }

        /// <summary>
        /// This stub gives a zero-size box at the transform's position, whereas Unity gives the
        /// world-space box around what the renderer draws.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal override Component CloneComponent()
        {
            var copy = (Renderer)base.CloneComponent();
            if (m_Instanced && m_SharedMaterial != null) copy.m_SharedMaterial = new Material(m_SharedMaterial);
            return copy;
        }
    }
}
