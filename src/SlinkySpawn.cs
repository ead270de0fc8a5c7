/*
 * Creates a slinky from the prefab for one player's data set and offsets it by that player's entry
 * in slinkyPos. It then wires the slinky's references and setup and attaches a randomly chosen
 * costume.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class SlinkySpawn : MonoBehaviour
{
    private MasterReferences _master;

    [Header("Objects")]
    public GameObject SlinkyPrefab;
    public List<GameObject> Costumes;

    [SerializeField] private Vector3[] slinkyPos = new Vector3[4];

    public MasterReferences Master
    {
        get { return _master; }
        set { _master = value; }
    }

    public void SetupMasterReference(MasterReferences master)
    {
        Master = master;
    }


    public void Spawn(Slinky.SlinkyDataSet slinkyDataSet)
    {
        GameObject slinky = Instantiate(SlinkyPrefab);

        // Translate moves relative to the prefab's placement; PlayerIDs outside 1 to 4 stay where
        // the prefab puts them.
        if(slinkyDataSet.PlayerID == 1)
            slinky.transform.Translate(slinkyPos[0]);
        if (slinkyDataSet.PlayerID == 2)
            slinky.transform.Translate(slinkyPos[1]);
        if (slinkyDataSet.PlayerID == 3)
            slinky.transform.Translate(slinkyPos[2]);
        if (slinkyDataSet.PlayerID == 4)
            slinky.transform.Translate(slinkyPos[3]);

        slinky.name += slinkyDataSet.PlayerID;

        slinky.GetComponent<SlinkyReferences>().SetupMasterReference(Master);
        slinky.GetComponent<SlinkyController>().Setup(slinkyDataSet);

        // Integer Range excludes the upper bound, so any index it returns is valid; an empty list
        // makes the indexing throw.
        GameObject costume = Instantiate(Costumes[Random.Range(0, Costumes.Count)]);
        costume.GetComponent<CostumeController>().Setup(slinky.GetComponent<SlinkyController>());
    }
}
