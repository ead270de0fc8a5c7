/*
 * Handles joining in the lobby. Each frame, the first new A press from any device claims the
 * lowest free player slot. That device is recorded, the slot's panel and input control are set up,
 * and the slot becomes Active. Panels report changes back through OnPlayerChangeState. Once no
 * slot is Active and at least one is Ready, the ModeSelection scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;

public class LobbyManager : MonoBehaviour
{
    public static LobbyManager inst;

    public PlayerState[] playerStates;
    public enum PlayerState { NotPlaying = 0, Active = 1, Ready = 2 }

    public PlayerPanel[] playerPanels;

    public KeyCode[] unpressedAkeys;
	public static KeyCode[] A_KEYS;

	void Awake() {
        inst = this;

		// Device index 0–3 is a keyboard layout from settings and 4–7 is joystick 1–4. This index
		// is what gets stored as the player's device ID.
		A_KEYS = new KeyCode[]{ 
			Data.settings.keyBoardInputs[0].a, 
			Data.settings.keyBoardInputs[1].a, 
			Data.settings.keyBoardInputs[2].a, 
			Data.settings.keyBoardInputs[3].a,
			KeyCode.Joystick1Button0,
			KeyCode.Joystick2Button0,
			KeyCode.Joystick3Button0,
			KeyCode.Joystick4Button0
		};

        unpressedAkeys = new KeyCode[A_KEYS.Length];
		// A_KEYS stays unchanged so that PlayerPanel can restore entries in unpressedAkeys when a
		// player leaves.
		A_KEYS.CopyTo(unpressedAkeys, 0);
    }

    void Start () {
		// Every state starts at NotPlaying, the default value of 0.
		playerStates = new PlayerState[4];

		for (int i = 0; i < playerPanels.Length; i++)
        {
            playerPanels[i].gameObject.SetActive(false);
        }

		Data.inst.isTesting = false;
		// Back from a game, the lobby starts empty, as a MainMenu start does.
		Data.inst.playerInputDeviceIDs = new int[] { -1, -1, -1, -1 };
		Data.inst.scores = new int[4];
		InputManager.inputs = new IInputDevice[4];
	}

    void Update () {

		if (tryFindUnusedPlayerID(out int unusedPlayerID) && GetAKeyDown(out int id))
		{
			Data.inst.playerInputDeviceIDs[unusedPlayerID] = id;

            playerPanels[unusedPlayerID].Setup(unusedPlayerID);
			Data.inst.inputManager.SetUpInputControl(unusedPlayerID, id);

			OnPlayerChangeState(unusedPlayerID, PlayerState.Active);
		}
    }

    public bool tryFindUnusedPlayerID(out int playerID)
    {
        for (int i = 0; i < playerStates.Length; i++)
        {
            if (playerStates[i] == PlayerState.NotPlaying)
            {
                playerID = i;
                return true;
            }
        }

        playerID = -1;
        return false;
    }

    public bool GetAKeyDown(out int id)
    {
        for (int i = 0; i < unpressedAkeys.Length; i++)
        {
            if (Input.GetKeyDown(unpressedAkeys[i]))
            {
                // The entry's key is swapped out, so the same device cannot join a second slot
                // until PlayerPanel restores it.
                unpressedAkeys[i] = KeyCode.Joystick8Button9;
                id = i;

				Debug.Log("GetAKeyDown" + id);

				return true;
            }
        }

        // id is 0 on failure, so callers must check the return value.
        id = 0;
        return false;
    }

    public void OnPlayerChangeState(int playerID, PlayerState newState)
    {
        // Any Active slot stops the check. For example, [Ready, NotPlaying, Ready, NotPlaying]
        // loads the scene, [Ready, Active, NotPlaying, NotPlaying] waits, and all NotPlaying
        // waits.
        playerStates[playerID] = newState;

        bool anyReady = false;
        foreach (var item in playerStates)
        {
			if (item == PlayerState.Active) return;
            if (item == PlayerState.Ready) anyReady = true;
        }

        if (anyReady)
        {
            SceneManager.LoadScene("ModeSelection");
        }

    }
}
