// Stands in for Unity's engine: the running player.
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel { get { return Engine.sceneIndex; } }
        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
        public static void Quit() { Debug.Log("Application.Quit"); }
    }
}
