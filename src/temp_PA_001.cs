/*
 * Reloads the currently loaded level whenever R is pressed down.
 */
using UnityEngine;

public class temp_PA_001 : MonoBehaviour 
{

	void Update () 
	{
		if( Input.GetKeyDown(KeyCode.R) ) Application.LoadLevel(Application.loadedLevel);
	}
}
