// Stands in for Unity's engine: a mesh collider, taken as a unit box.
namespace UnityEngine
{
    public class MeshCollider : Collider
    {
        [field: SerializeField] public bool convex { get; set; }
    }
}
