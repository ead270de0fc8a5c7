// Stands in for Unity's engine: a joint between its body and a connected body (or a world point).
namespace UnityEngine
{
    public class Joint : Component
    {
        [SerializeField] Rigidbody m_ConnectedBody;

        [field: SerializeField] public float breakForce { get; set; } = float.PositiveInfinity;
        [field: SerializeField] public bool enableCollision { get; set; }

        public Rigidbody connectedBody { get { return m_ConnectedBody; } set { m_ConnectedBody = value; m_Anchored = false; } }

        // Where the body is held, worked out at the first step after the joint is made or reconnected.
        internal bool m_Anchored;
        internal Vector3 m_Offset;
    }
}
