// Stands in for Unity's engine: key codes with Unity's numbers (joystick N button M is 350 + 20 x (N - 1) + M).
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2,
        Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2,
        Joystick2Button0 = 370, Joystick2Button1, Joystick2Button2,
        Joystick3Button0 = 390, Joystick3Button1, Joystick3Button2,
        Joystick4Button0 = 410, Joystick4Button1, Joystick4Button2,
        Joystick8Button9 = 499,
    }
}
