/*
 * Loads the scene at build index 8 whenever GOTODEBUG is called.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class DebugScript : MonoBehaviour {

    public void GOTODEBUG()
    {
        SceneManager.LoadScene(8);
    }
}
