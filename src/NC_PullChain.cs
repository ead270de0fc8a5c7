/*
 * Acts as a chain handle: on every frame it is held more than _activationLength above its starting
 * height, it asks the spawner to drop a piece at _mySpawnPos, and only the spawner's cap limits
 * this.
 */
using UnityEngine;

public class NC_PullChain : Base_GrabTrigger
{
    [SerializeField]
    NC_Spawner _mySupervisor;
    [SerializeField]
    float _activationLength;
    [SerializeField]
    Transform _mySpawnPos;

    Transform _myTransform;
    Vector3 _myStartPos;

    void Start()
    {
        _myTransform = this.transform;
        _myStartPos = _myTransform.position;
    }

    public override void OnGrab()
    {
        if(_myTransform.position.y > _myStartPos.y + _activationLength)
            _mySupervisor.Spawn(_mySpawnPos.position);
    }
}
