/*
 * Breaks an object into a pieces prefab when a collision is faster than a threshold, optionally
 * handing the last player who touched it on to the pieces, then reports the break to its
 * supervisor for scoring.
 */
using UnityEngine;

public class AH_Breakable : Base_BlameObject
{
    public GameObject _brokenPieces;

    public bool _playerBreakable = false;

    public float _breakTip = 2.5f;

    public bool _recordWhoBrokeMe = true;

    public override void BreakSignal(Collision collision)
    {
        // A player ("Slinky") hit breaks it only when _playerBreakable is set; any other object
        // breaks it on any hit faster than _breakTip.
        if (collision.relativeVelocity.magnitude > _breakTip)
        {
            if (collision.gameObject.CompareTag("Slinky") && _playerBreakable == true)
            {
                BreakObject();
            }
            else if (collision.gameObject.CompareTag("Slinky") == false)
            {
                BreakObject();
            }
        }
    }

    private void BreakObject()
    {
        GameObject newObject = Instantiate(_brokenPieces, transform.position, transform.rotation);
        if (_recordWhoBrokeMe == true && _supervisor != null)
        {
            // The pieces' own BreakableController then charges the same player if it reports
            // later.
            newObject.GetComponent<BreakableController>()._LastPlayerTouch = _supervisor._LastPlayerTouch;
        }
        Destroy(this.gameObject);
        if (_supervisor != null)
        {
            _supervisor.Report();
        }
    }
}
