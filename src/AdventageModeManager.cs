/*
 * When player 0 presses B, this panel hides and ModeSelectManager's top panel shows.
 */
using UnityEngine;

public class AdventageModeManager : MonoBehaviour
{
	void Start() {
	}
	
	void Update() {
		if (InputManager.GetKeyDown(InputType.B, 0))
		{
            gameObject.SetActive(false);
            ModeSelectManager.inst.topPanel.SetActive(true);
		}
	}
}
