// Stands in for Unity's engine: a line's points and width; nothing is drawn.
namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] m_Positions = new Vector3[2];

        [field: SerializeField] public float startWidth { get; set; } = 1;
        [field: SerializeField] public float endWidth { get; set; } = 1;
        public int positionCount { get { return m_Positions.Length; } set { System.Array.Resize(ref m_Positions, value); } }

        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_Positions[index]; }
    }
}
