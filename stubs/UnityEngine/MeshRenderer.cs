// Stands in for Unity's engine: the renderer of a mesh.
namespace UnityEngine
{
    public class MeshRenderer : Renderer { }
}
