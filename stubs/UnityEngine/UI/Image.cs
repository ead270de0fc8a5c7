// Stands in for Unity's UI: an image.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        [field: SerializeField] public Sprite sprite { get; set; }
    }
}
