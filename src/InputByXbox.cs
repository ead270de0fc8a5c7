/*
 * Gamepad input device read through Unity's Input axes and joystick buttons. Buttons are polled
 * directly. Stick directions get press-once behaviour from Update: a direction fires for one frame
 * when the stick leaves its centre. It cannot fire again on that axis until the stick returns to
 * exactly 0.
 */
using UnityEngine;

/*
 Possible controller axis:
 Left Analog Horizontal = L_XAxis_P # (x-axis)
 Left Analog Vertical = L_YAxis_P # (y-axis)
 Right Analog Horizontal = R_XAxis_P # (x-axis)
 Right Analog Verticle = R_YAxis_P # (y-axis)
 5th and 6th Axis (Triggers) = 5th and 6th axis
(Unity cannot distiguish between the 5th and 6th axis)
 DPad Horizontal = 7th axis (x-axis)
 DPad Verticle = 8th axis (y-axis) 
 */


public class InputByXbox : IInputDevice
{
    public int inputDeviceID, xboxID;
    public KeyCode A;
    public bool wasXBack, wasYBack;
    public bool isRightPressed, isLeftPressed, isUpPressed, isDownPressed;
    public override void SetUp(int inputDeviceID)
    {
        this.inputDeviceID = inputDeviceID;
        // Gamepad numbering starts after the keyboard ids: InputManager sends ids 4 and up here,
        // so device 4 becomes xboxID 1 and reads axes with suffix 1, such as L_XAxis_1, which must
        // exist in the project's input settings.
        this.xboxID = inputDeviceID - 3;
        this.A = KeyCode.JoystickButton0 + inputDeviceID * 20;
    }

    public override string ToString()
    {
        return "inputDeviceID:" + inputDeviceID + " xboxID:" + xboxID;
    }

    public override bool GetKey(InputType type)
    {
        switch (type)
        {
            case InputType.Left:
                return Input.GetAxisRaw("L_XAxis_" + xboxID) < 0;
            case InputType.Right:
                return Input.GetAxisRaw("L_XAxis_" + xboxID) > 0;
            case InputType.Up:
                    // A negative Y value counts as Up.
                    return Input.GetAxisRaw("L_YAxis_" + xboxID) < 0;
            case InputType.Down:
                    return Input.GetAxisRaw("L_YAxis_" + xboxID) > 0;
            case InputType.A:
                // KeyCode lists JoystickButton0 to 19 followed by 20-key blocks per joystick, so
                // adding xboxID * 20 selects that joystick's button, e.g. xboxID 1 gives
                // Joystick1Button0.
                return Input.GetKey(KeyCode.JoystickButton0 + xboxID * 20);
            case InputType.B:
                return Input.GetKey(KeyCode.JoystickButton1 + xboxID * 20);
            case InputType.C:
                return Input.GetKey(KeyCode.JoystickButton2 + xboxID * 20);
            default:
                return false;
        }
    }

    public override bool GetKeyDown(InputType type)
    {
        // Direction flags come from the last Update, so their value depends on whether this
        // component's Update has already run this frame.
        switch (type)
        {
            case InputType.Left:
                  return isLeftPressed;
            case InputType.Right:
                return isRightPressed;
            case InputType.Up:
                return isUpPressed;
            case InputType.Down:
                return isDownPressed;
            case InputType.A:
                return Input.GetKeyDown(KeyCode.JoystickButton0 + xboxID * 20);
            case InputType.B:
                return Input.GetKeyDown(KeyCode.JoystickButton1 + xboxID * 20);
            case InputType.C:
                return Input.GetKeyDown(KeyCode.JoystickButton2 + xboxID * 20);
            default:
                return false;
        }
    }

    public void Update()
    {
        // The raw value is compared to exactly 0, so any nonzero reading leaves the axis unarmed.
        if (Input.GetAxisRaw("L_XAxis_" + xboxID) == 0)
            wasXBack = true;
        if (Input.GetAxisRaw("L_YAxis_" + xboxID) == 0)
            wasYBack = true;

        if (GetKey(InputType.Left) && wasXBack)
        {
            isLeftPressed = true;
            wasXBack = false;
        }
        else
            isLeftPressed = false;

        if (GetKey(InputType.Right) && wasXBack)
        {
            isRightPressed = true;
            wasXBack = false;
        }
        else
            isRightPressed = false;

        if (GetKey(InputType.Up) && wasYBack)
        {
            isUpPressed = true;
            wasYBack = false;
        }
        else
            isUpPressed = false;

        if (GetKey(InputType.Down) && wasYBack)
        {
            isDownPressed = true;
            wasYBack = false;
        }
        else
            isDownPressed = false;
    }
}
