// Stands in for Unity's engine: assets that the host registered under a Resources path.
namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) { return Engine.resources.TryGetValue(path, out Object asset) ? asset : null; }
    }
}
