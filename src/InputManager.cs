/*
 * Keeps one input device per player slot in a static array shared across scenes, and answers key
 * queries for one player or for any player.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public static IInputDevice[] inputs = new IInputDevice[4];

    public void SetUpInputControl(int playerID, int inputDeviceID)
    {
        // Device ids 0 to 3 pick a keyboard layout and higher ids a gamepad; each call adds a new
        // component to this GameObject.
        if(inputDeviceID < 4)
        {
            inputs[playerID] = this.transform.gameObject.AddComponent<InputByKeyboard>();
            inputs[playerID].SetUp(inputDeviceID);
        }
        else
        {
            inputs[playerID] = this.transform.gameObject.AddComponent<InputByXbox>();
            inputs[playerID].SetUp(inputDeviceID);
        }
    }

    /// <summary>
    /// True when any joined player's device reports the key; empty or left slots are skipped.
    /// </summary>
    public static bool GetKeyDown(InputType type)
    {
        foreach (IInputDevice input in inputs)
        {
            if (input != null && input.GetKeyDown(type))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Throws when the slot has no device, unlike the any-player query.
    /// </summary>
    public static bool GetKeyDown(InputType type, int playerID) { return inputs[playerID].GetKeyDown(type); }
    public static bool GetKey(InputType type, int playerID) { return inputs[playerID].GetKey(type); }
    
}
