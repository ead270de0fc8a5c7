// Stands in for Unity's engine: a curve asset; the scripts only hold one.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve { }
}
