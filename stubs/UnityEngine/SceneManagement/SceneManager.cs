// Stands in for Unity's engine: scene loads, which take effect at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestLoad(Engine.SceneIndex(sceneName)); }
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex); }
        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.sceneIndex }; }
    }
}
