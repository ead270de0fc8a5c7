/*
 * Keeps a static reference to the most recently awakened ArcadeManager, reachable through init.
 */
using UnityEngine;

public class ArcadeManager : MonoBehaviour
{
    public static ArcadeManager init;

    private void Awake()
    {
        init = this;
    }
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
