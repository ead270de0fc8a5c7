// Stands in for Unity's engine: a joint that holds its body at its offset from the connected body.
namespace UnityEngine
{
    public class FixedJoint : Joint { }
}
