/*
 * Remembers the last player to touch an object and, on Report, charges that player the point worth
 * through the assistant manager; ID 0 means nobody.
 */
using UnityEngine;

public class BreakableController : MonoBehaviour
{
    public AH_AssistantManager _assistantController;

    public int _LastPlayerTouch;

    public float _pointWorth = 10f;

    public void LastTouch(int playerID)
    {
        if (playerID == 0)
        {
            return;
        }
        _LastPlayerTouch = playerID;
    }

    public virtual void Report()
    {
        if (_LastPlayerTouch != 0)
        {
            _assistantController.Report(_LastPlayerTouch, _pointWorth);
        }
    }
}
