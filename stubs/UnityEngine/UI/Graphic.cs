// Stands in for Unity's UI: a graphic with a colour; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        [field: SerializeField] public Color color { get; set; } = Color.white;
    }
}
