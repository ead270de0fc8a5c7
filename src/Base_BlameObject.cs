/*
 * Tracks blame on collisions: a player hit stamps that player's ID on the supervisor, a hit from
 * another breakable copies that object's last toucher, and every collision then goes to
 * BreakSignal, which subclasses override to decide whether to break.
 */
using UnityEngine;

public class Base_BlameObject : MonoBehaviour
{
    public BreakableController _supervisor;

    public virtual void BreakSignal(Collision collision)
    {
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Slinky"))
        {
            _supervisor.LastTouch(GetPlayerNumber(collision.gameObject));
        }
        else if (collision.gameObject.CompareTag("Breakable"))
        {
            // Blame spreads along chains, e.g. player 3 knocks vase A into vase B, so B also
            // records 3.
            _supervisor.LastTouch(collision.gameObject.GetComponent<Base_BlameObject>()._supervisor._LastPlayerTouch);
        }
        // Blame is recorded first so a break from this hit reports the right player.
        BreakSignal(collision);
    }

    private int GetPlayerNumber(GameObject playerPart)
    {
        return playerPart.GetComponentInParent<SlinkyInputter>().Master.Data.SlinkyDataSet.PlayerID;
    }
}
