// Stands in for Unity's UI: a text label.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        [field: SerializeField] public string text { get; set; } = "";
    }
}
