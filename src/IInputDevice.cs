/*
 * Abstract per-player input source that InputManager stores and queries by InputType.
 */
using UnityEngine;

public abstract class IInputDevice : MonoBehaviour
{
    public abstract void SetUp(int playerID);
    public abstract bool GetKeyDown(InputType type);
    public abstract bool GetKey(InputType type);


}
