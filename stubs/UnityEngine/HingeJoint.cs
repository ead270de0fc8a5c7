// Stands in for Unity's engine: a hinge, held here like a fixed joint at its offset from the connected body.
namespace UnityEngine
{
    public class HingeJoint : Joint
    {
        [field: SerializeField] public bool useLimits { get; set; }
    }
}
