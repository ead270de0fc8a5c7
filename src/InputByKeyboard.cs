/*
 * Keyboard input device: SetUp picks a key layout from Settings by index, and both queries look up
 * the type's KeyCode in that layout.
 */
using UnityEngine;

public class InputByKeyboard : IInputDevice
{
    public KeyBoardInput keyBoardInput;

    public override void SetUp(int playerID)
    {
        keyBoardInput = Data.settings.keyBoardInputs[playerID];
    }

    public override bool GetKey(InputType type)
    {
        return Input.GetKey(keyBoardInput.getKeyCode(type));
    }

    public override bool GetKeyDown(InputType type)
    {
        return Input.GetKeyDown(keyBoardInput.getKeyCode(type));
    }
    
}
