/*
 * Drops naught and cross pieces. While randSpawnsOn is set, a timer picks a spawn point other than
 * the last one, triggers the matching pourer's Pour animation, waits in real time, and then
 * instantiates a piece there. Spawn is also called directly by NC_PullChain and NC_SpawnObj. Every
 * live piece is tracked in _placeables, and each one calls ReportHealth when it dies, freeing room
 * under _maxPlaceables.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NC_Spawner : MonoBehaviour
{
    [SerializeField]
    List<Vector3> _spawnPoints;
    [SerializeField]
    int _maxPlaceables;
    int _lastSpawned = 0;
    [SerializeField]
    List<GameObject> spawnObjects = new List<GameObject>();
    [SerializeField]
    bool randSpawnsOn = true;

    GameObject _naught;
    GameObject _cross;

    List<GameObject> _placeables = new List<GameObject>();
    float _targetTime;
    public float _spawnInbetweenTime;
    bool _lastCross = false;
    float animWaitTime = 3.3f;

    public bool canSpawn
    {
        get
        {
            return _placeables.Count < _maxPlaceables;
        }
    }

    void Start()
    {
        _naught = Resources.Load("GameMode/NaughtCross/Naught") as GameObject;
        _cross = Resources.Load("GameMode/NaughtCross/Cross") as GameObject;
        // Zero means no limit.
        if (_maxPlaceables == 0)
            _maxPlaceables = int.MaxValue;
    }

    void Update()
    {
        if (!randSpawnsOn)
            return;
        if (Time.time >= _targetTime)
        {
            TimerTick();

        }
    }

    void TimerTick()
    {
        // The pour wait is added so that ticks do not overlap a pour; with _spawnInbetweenTime 2,
        // ticks come every 5.3 seconds.
        _targetTime = Time.time + _spawnInbetweenTime + animWaitTime;
        if (_maxPlaceables > _placeables.Count && randSpawnsOn)
        {
            DecideSpawnPoint();
        }
    }

    void DecideSpawnPoint()
    {
        // Integer Random.Range excludes the max, so this gives 0 to Count-1.
        int rand = Mathf.RoundToInt(Random.Range(0, _spawnPoints.Count));
        int rerolls = 0;
        // Rerolls at most Count times to avoid repeating the last point, so with a single point it
        // gives up and reuses it.
        while (rand == _lastSpawned)
        {
            rand = Mathf.RoundToInt(Random.Range(0, _spawnPoints.Count));
            rerolls++;
            if (rerolls > _spawnPoints.Count - 1)
                break;
        }
        _lastSpawned = rand;

        StartCoroutine("AnimateAndWait");
        
    }

    IEnumerator AnimateAndWait()
    {
        spawnObjects[_lastSpawned].GetComponent<Animator>().SetTrigger("Pour");
        yield return new WaitForSecondsRealtime(animWaitTime);
        Spawn(_spawnPoints[_lastSpawned]);
    }

    public void Spawn(Vector3 spawnPos)
    {
        // Checked again here because the cap can fill during a caller's wait.
        if (_maxPlaceables > _placeables.Count)
        {

            // Integer roll 0 to 4. A 4, one time in five, picks the piece opposite to the usual
            // alternation; otherwise pieces alternate naught, cross, naught from the start. Both
            // branches flip _lastCross.
            float rand = Random.Range(0, 5);
            GameObject ItemToSpawn;
            if (rand > 3)
            {
                ItemToSpawn = _lastCross ? _naught : _cross;
                _lastCross = !_lastCross;
            }
            else
            {
                ItemToSpawn = _lastCross ? _cross : _naught;
                _lastCross = !_lastCross;
            }


            _placeables.Add(Instantiate(ItemToSpawn, spawnPos, Quaternion.identity));
            // The piece needs its spawner so it can report its death and free a slot.
            _placeables[_placeables.Count - 1].GetComponent<PlaceableObj>().AssignSpawner(this);
        }
    }

    public void ReportHealth(GameObject employee)
    {
        _placeables.Remove(employee);
    }

    
}
