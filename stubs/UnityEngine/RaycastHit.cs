// Stands in for Unity's engine: what a raycast hit.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;

        public Transform transform { get { return collider ? collider.transform : null; } }
    }
}
