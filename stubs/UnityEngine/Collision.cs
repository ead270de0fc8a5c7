// Stands in for Unity's engine: what a collision message reports about the other object.
namespace UnityEngine
{
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }

        public GameObject gameObject { get { return collider.gameObject; } }
    }
}
