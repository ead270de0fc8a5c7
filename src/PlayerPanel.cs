/*
 * Handles one joined player's lobby panel. Up and Down switch between two option rows: 0 for
 * colour, 1 for costume. Left and Right step through that row's list. A marks the player Ready. B
 * either cancels Ready or leaves the lobby, which frees the slot and the device's join key. Every
 * change is redrawn through Reflash and reported to LobbyManager.inst.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPanel : MonoBehaviour
{
    [SerializeField] int playerID;
    [SerializeField] Image[] optionPanels;
	[SerializeField] int[] selectedOptionID;
	[SerializeField] int CurrentOptionID;
	[SerializeField] Image palette;
	[SerializeField] Text costumesName;
	[SerializeField] Text readyText;

    public bool isReady = false;


    public void Setup(int playerID)
    {
        this.playerID = playerID;
        gameObject.SetActive(true);

        // Index 0 holds the colour choice and index 1 the costume choice. Both reset to 0 on every
        // Setup.
        selectedOptionID = new int[2];
        Reflash();
    }

    void Update()
    {
        // This is the length of the list that Left and Right cycle through for the current row.
        var itemLeng = 0;
		if (CurrentOptionID == 0)
		{
			itemLeng = Data.settings.slinkyColors.Length;
		}
		else
		{
			itemLeng = Data.settings.costumes.Length;
		}

		if (InputManager.GetKeyDown(InputType.Up, playerID))
		{
			// The count passed is 2 because there are exactly two option rows.
			CurrentOptionID = CommonList.Loop.Up(2, CurrentOptionID);
			Reflash();
		}
		else if (InputManager.GetKeyDown(InputType.Down, playerID))
		{
			CurrentOptionID = CommonList.Loop.Down(2, CurrentOptionID);
			Reflash();
		}
		else if (InputManager.GetKeyDown(InputType.Left, playerID))
		{
			selectedOptionID[CurrentOptionID] = CommonList.Loop.Up(itemLeng, selectedOptionID[CurrentOptionID]);
			Reflash();
		}
		else if (InputManager.GetKeyDown(InputType.Right, playerID))
		{
			selectedOptionID[CurrentOptionID] = CommonList.Loop.Down(itemLeng, selectedOptionID[CurrentOptionID]);
			Reflash();
		}

		if (InputManager.GetKeyDown(InputType.A, playerID))
		{
            Debug.Log("InputManager.GetKeyDown(InputType.A, playerID)");
			isReady = true;
			Reflash();

			// If every other slot is already Ready, this report makes LobbyManager load the next
			// scene at once.
			LobbyManager.inst.OnPlayerChangeState(playerID, LobbyManager.PlayerState.Ready);
		}

		if (InputManager.GetKeyDown(InputType.B, playerID))
		{
			if (isReady)
			{
				isReady = false;
				LobbyManager.inst.OnPlayerChangeState(playerID, LobbyManager.PlayerState.Active);
			}
			else
			{
				this.gameObject.SetActive(false);

				var id = Data.inst.playerInputDeviceIDs[playerID];
				// Restoring the original key lets this device join again.
				LobbyManager.inst.unpressedAkeys[id] = LobbyManager.A_KEYS[id];
				Data.inst.playerInputDeviceIDs[playerID] = -1;

				// Destroys this player's InputManager.inputs entry before the slot becomes
				// NotPlaying.
				Destroy(InputManager.inputs[playerID]);
				LobbyManager.inst.OnPlayerChangeState(playerID, LobbyManager.PlayerState.NotPlaying);
			}
            Reflash();
		}
    }

    void Reflash()
    {
        // Ready hides the option panels. When not Ready, they are all shown, and only the current
        // row's Image is enabled as the highlight.
        foreach (var item in optionPanels)
        {
            item.gameObject.SetActive(!isReady);
        }

		readyText.enabled = isReady;

		if (isReady)
        {
            
        }
        else
        {
			foreach (var item in optionPanels)
			{
				item.gameObject.SetActive(true);
			}

			foreach (var item in optionPanels)
			{
				item.enabled = false;
			}

			optionPanels[CurrentOptionID].enabled = true;
			// The preview comes from Data.settings, using the selected indices.
			palette.color = Data.settings.slinkyColors[selectedOptionID[0]];
			costumesName.text = Data.settings.costumes[selectedOptionID[1]].Name;
		}
    }
}
