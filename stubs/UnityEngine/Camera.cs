// Stands in for Unity's engine: a camera's viewport; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [field: SerializeField] public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main { get { return Object.FindObjectsOfType<Camera>().LastOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
    }
}
