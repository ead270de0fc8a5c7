// Stands in for Unity's engine: a line's points and width; nothing is drawn.
namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] m_Positions = new Vector3[2];

        [field: SerializeField] public float startWidth { get; set; } = 1;

        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_Positions[index]; }
    }
}
