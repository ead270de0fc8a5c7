// Stands in for Unity's engine: a spring that pulls its bodies together past maxDistance and apart inside minDistance.
namespace UnityEngine
{
    public class SpringJoint : Joint
    {
        [field: SerializeField] public float spring { get; set; } = 10;
        [field: SerializeField] public float damper { get; set; } = 0.2f;
        [field: SerializeField] public float minDistance { get; set; }
        [field: SerializeField] public float maxDistance { get; set; }
    }
}
