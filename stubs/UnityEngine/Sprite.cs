// Stands in for Unity's engine: an image asset; art is a blank placeholder.
namespace UnityEngine
{
    public sealed class Sprite : Object { }
}
