// Stands in for Unity's engine: the Transform of a UI object.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = value; } }
    }
}
