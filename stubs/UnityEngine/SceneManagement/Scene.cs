// Stands in for Unity's engine: a loaded scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get { return Engine.SceneName(buildIndex); } }
    }
}
