/*
 * Serializable key layout for one keyboard player, mapping each InputType to the KeyCode set in
 * the inspector and used by InputByKeyboard's queries.
 */
using UnityEngine;

[System.Serializable]
public struct KeyBoardInput
{
    public KeyCode up;
    public KeyCode down;
    public KeyCode left;
    public KeyCode right;
    public KeyCode a;
    public KeyCode b;
    public KeyCode c;

    public KeyCode getKeyCode(InputType type)
    {
        switch (type)
        {
            case InputType.Left:
                return left;
            case InputType.Right:
                return right;
            case InputType.Up:
                return up;
            case InputType.Down:
                return down;
            case InputType.A:
                return a;
            case InputType.B:
                return b;
            case InputType.C:
                return c;
           // Any InputType without its own case falls back to the a key.
           default:
                return a;
        }
    }
}
