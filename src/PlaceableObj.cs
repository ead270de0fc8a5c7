/*
 * Represents a piece that expires unless a board zone claims it. After _myLifeTime it goes to
 * DeathsDoor and flashes; after 0.7 × _howLongIDieFor more it goes to Dying and flashes twice as
 * fast; after 0.5 × _howLongIDieFor more it dies. With the defaults that is 8 + 5.6 + 4 = 17.6
 * seconds. Being claimed sets Stable, which halts both the chain and the flashing. Death, from
 * that chain or from falling below _maxFall, tells the spawner and destroys the object.
 */
using UnityEngine;

public class PlaceableObj : MonoBehaviour
{
    private Transform _myTransform;
    private NC_PlacementZone _myLock;
    public float _maxFall = -20;
    [SerializeField]
    float _myLifeTime = 8f;
    [SerializeField]
    float _howLongIDieFor = 8f;
    [SerializeField]
    float _timeBetweenFlash = 0.2f;
    [SerializeField]
    float _flashLength = 10f;

    NC_Spawner mySpawner;
    public enum Condition { Fresh, DeathsDoor, Dying, Stable }
    public Condition _howIFeel;
    private float _nextFlash;
    private bool _flashOn = false;
    private MeshRenderer _myRend;
    private Color _baseCol;
    private Color _pulseCol;
    private Color _StableCol;
    // Start is called before the first frame update
    private void Awake()
    {
        _myTransform = GetComponent<Transform>();
        _myRend = GetComponentInChildren<MeshRenderer>();
    }
    void Start()
    {
        _baseCol = _myRend.material.color;
        // Color times a float scales every channel, alpha included, giving a darker pulse shade.
        _pulseCol = _baseCol * .6f;
        Invoke("DeathsDoorCheck", _myLifeTime);
    }

    // Update is called once per frame
    void Update()
    {
        if (_myTransform.position.y <= _maxFall)
        {
            OnDeath();
        }

        if (_howIFeel != Condition.Fresh && _howIFeel != Condition.Stable)
        {
            if (Time.time > _nextFlash)
            {
                _myRend.material.color = _flashOn ? _baseCol : _pulseCol;
                _flashOn = !_flashOn;
                // The toggle interval is _timeBetweenFlash in DeathsDoor and half that in Dying.
                _nextFlash = _howIFeel == Condition.DeathsDoor ? _timeBetweenFlash + Time.time : Time.time + _timeBetweenFlash/2;
            }
        }    
    }

    /// <summary>
    /// The first zone to ask wins; _myLock is never cleared in this class, so the piece stays bound
    /// to that zone.
    /// </summary>
    public bool GetMyLock(NC_PlacementZone newLock)
    {
        if (_myLock == null)
        {
            _myLock = newLock;
            GotOverIt();
            return true;
        }
        else
        {
            return false;
        }
    }

    public void AssignSpawner(NC_Spawner spawner)
    {
        mySpawner = spawner;
    }

    void DeathsDoorCheck()
    {
        // A pending Invoke still fires after the piece is claimed; this return ends the chain.
        if (_howIFeel == Condition.Stable)
        {
            return;
        }
        if (_howIFeel == Condition.Fresh)
        {
            _howIFeel = Condition.DeathsDoor;
            Invoke("DeathsDoorCheck", _howLongIDieFor * .7f);
        }
        else if (_howIFeel == Condition.DeathsDoor)
        {
            _howIFeel = Condition.Dying;
            Invoke("DeathsDoorCheck", _howLongIDieFor * .5f);
        }
        else
        {
            OnDeath();
        }

    }

    void GotOverIt()
    {
        _myRend.material.color = _baseCol;
        _howIFeel = Condition.Stable;
    }

    public void OnDeath()
    {
        // Needs mySpawner from AssignSpawner, which NC_Spawner.Spawn sets.
        mySpawner.ReportHealth(_myTransform.gameObject);
        Destroy(_myTransform.gameObject);
    }
}
