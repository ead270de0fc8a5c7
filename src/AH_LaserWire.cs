/*
 * Casts a ray along a laser each frame and draws the beam with a LineRenderer, cutting it short at
 * whatever blocks it. When the nearest blocker carries one of the configured tags, the laser
 * trips: that player's ID is recorded on the supervisor, the break is reported for scoring, and
 * the laser turns off and stops animating for good. An optional child Animator moves the rig, and
 * moving lasers rebuild the ray from the emitter every frame.
 */
using UnityEngine;

public class AH_LaserWire : MonoBehaviour
{
    public enum LaserAnimation { Vert, Side1, Idle };

    [SerializeField] private Transform _emitter;
    [SerializeField] private Transform _reciever;
    [SerializeField] private LineRenderer _laserRender;

    [SerializeField] private string[] _tagsToCheck;

    [SerializeField] private bool _moving = false;

    [SerializeField] private LayerMask _detectableMask;

    private bool _laserHit;
    private bool _laserBlocked;
    private bool laserTrpped = false;

    [SerializeField] private LaserAnimation myAnimType = LaserAnimation.Idle;

    [SerializeField] private BreakableController _supervisor;

    private Ray _laserRay;
    private float distance;

    void Start ()
    {
        // Runs from receiver toward emitter; a moving laser replaces it with an
        // emitter-to-receiver ray in Update.
        _laserRay = new Ray(_reciever.position, (_emitter.position) - (_reciever.position));
        if(myAnimType == LaserAnimation.Idle)
        {
            // With Idle, a laser marked _moving rebuilds its ray only in the first Update and then
            // stops.
            rebuildRayOnce = true;
        }
        // Computed once, so the cast length stays right for a moving laser only while emitter and
        // receiver keep the same spacing.
        distance = Vector3.Distance(_reciever.position, _emitter.position);

        // OnLaserHitPlayer disables this Animator, so one must exist in the children even for Idle
        // lasers.
        myAnim = GetComponentInChildren<Animator>();
        if (myAnimType != LaserAnimation.Idle)
        {
            switch (myAnimType)
            {
                case LaserAnimation.Vert:
                    myAnim.SetBool("UpDown", true);
                    break;
                case LaserAnimation.Side1:
                    myAnim.SetBool("Side1", true);
                    break;
                default:
                    break;
            }
            myAnim.SetFloat("Offset", animationOffSet);
        }
        // Draws the full beam to the receiver before any raycast.
        LaserChange(_laserOn, _reciever.position);
    }

    private RaycastHit _hit;
    [SerializeField] private float animationOffSet;

    private Animator myAnim;

    private bool _laserOn = true;
    private bool rebuildRayOnce = false;
    /// <summary>
    /// This overload also moves the beam's end, drawing from the emitter to laserEnd; the
    /// one-argument overload only toggles visibility.
    /// </summary>
    public void LaserChange(bool value, Vector3 laserEnd)
    {
        _laserOn = value;
        if (_laserOn == true)
        {
            _laserRender.enabled = true;
            _laserRender.SetPosition(0, _emitter.position);
            _laserRender.SetPosition(1, laserEnd);
            _laserRender.startWidth = 0.1f;
        }
        else
        {
            _laserRender.enabled = false;
        }
    }

    public void LaserChange(bool value)
    {
        _laserOn = value;
        if (_laserOn == true)
        {
            _laserRender.enabled = true;
        }
        else
        {
            _laserRender.enabled = false;
        }
    }

    public void Trip()
    {
        // Update returns early from then on, leaving the beam as it is.
        laserTrpped = true;
    }

    // Update is called once per frame
    void Update ()
    {
        if(laserTrpped == true)
        {
            return;
        }
        if (_moving)
        {
            _laserRay = new Ray(_emitter.position, (_reciever.position) - (_emitter.position));
            if(rebuildRayOnce == true)
            {
                _moving = false;
            }
        }

        // Reset each frame so only this frame's raycast decides the outcome.
        _laserHit = false;
        _laserBlocked = false;

        // Only colliders on _detectableMask within distance count, and only the nearest hit is
        // examined, so a player behind another blocker goes unseen.
        if (_laserOn == true && Physics.Raycast(_laserRay, out _hit, distance, _detectableMask))
        {
            _laserBlocked = true;
            foreach (string tag in _tagsToCheck)
            {
                // Tags are compared on the hit collider's own object, not its parents.
                if (_hit.collider.CompareTag(tag))
                {
                    _laserHit = true;
                }
            }
        }
        if (_laserHit)
        {
            OnLaserHitPlayer(GetPlayerNumber(_hit.collider.gameObject));
        }
        else if (_laserBlocked)
        {
            OnLaserHitBlocker(_hit.point);
        }
        else if(_laserHit == false && _laserRender.GetPosition(1) != _reciever.position)
        {
            LaserChange(_laserOn, _reciever.position);
        }
	}

    private void OnLaserHitBlocker(Vector3 point)
    {
        LaserChange(true, point);
    }

    private void OnLaserHitPlayer(int slinkyHit)
    {
        LaserChange(_laserOn, _hit.point);
        // Recording the touch before Report makes the supervisor charge this player; LastTouch
        // ignores ID 0 and keeps the previous toucher.
        _supervisor.LastTouch(slinkyHit);
        _supervisor.Report();
        // Permanent: Update returns early from the next frame on and the beam stays hidden.
        laserTrpped = true;
        _laserOn = false;
        LaserChange(_laserOn);
        myAnim.enabled = false;
    }

    private int GetPlayerNumber(GameObject playerPart)
    {
        // The tagged collider must sit under an object with a SlinkyInputter, or
        // GetComponentInParent returns null and this throws.
        return playerPart.GetComponentInParent<SlinkyInputter>().Master.Data.SlinkyDataSet.PlayerID;
    }
}
