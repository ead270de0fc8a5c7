// Stands in for Unity's engine: a renderer's materials; nothing is drawn. Each renderer makes its own
// copies of its shared materials the first time material or materials is read.
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] Material[] m_Materials = new Material[0];
        [SerializeField] bool m_Enabled = true;
        bool m_Instanced;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public Material sharedMaterial { get { return m_Materials.FirstOrDefault(); } set { m_Materials = new[] { value }; m_Instanced = false; } }

        public Material material
        {
            get { return materials.FirstOrDefault(); }
            set { m_Materials = new[] { value }; m_Instanced = true; }
        }
        public Material[] materials
        {
            get
            {
                if (!m_Instanced) m_Materials = m_Materials.Select(m => m ? new Material(m) : m).ToArray();
                m_Instanced = true;
                return (Material[])m_Materials.Clone();
            }
            set { m_Materials = value; m_Instanced = true; }
        }
    }
}
