/*
 * Holds the state of one node. Initialise stores the node's ID, the slinky-wide data set and the
 * cached transform. ArcProgress holds the position in the walking arc, which SlinkyNodePhysics
 * advances while walking and resets to zero on idle or detach. isSetup turns true only after both
 * SetupMasterReference and Initialise have run.
 */
using UnityEngine;

public class SlinkyNodeData : MonoBehaviour
{
    // References
    SlinkyNodeReferences _master;

    // Checks
    bool _isReferenceSetup;
    bool _isInitialised;

    // Fields
    Slinky.SlinkyDataSet _slinkyDataSet;
    Transform _transform;
    int _nodeID;
    float _arcProgress;

    //Properties
    public SlinkyNodeReferences Master { get { return _master; } set { _master = value; } }
    public bool isSetup { get { return _isReferenceSetup && _isInitialised; } }

    public bool isReferenceSetup { set { _isReferenceSetup = value; } }
    public bool isInitialised { set { _isInitialised = value; } }

    public Slinky.SlinkyDataSet SlinkyDataSet { get { return _slinkyDataSet; } set { _slinkyDataSet = value; } }
	public int NodeID { get { return _nodeID; } set { _nodeID = value; } }
    public Transform Transform { get { return _transform; } set { _transform = value; } }
    public float ArcProgress { get { return _arcProgress; } set { _arcProgress = value; } }

    // Setup master & init reference
    public void SetupMasterReference (SlinkyNodeReferences master)
    {
        Master = master;
        isReferenceSetup = true;
    }

    public void Initialise (int slinkyNodeID, Slinky.SlinkyDataSet slinkyDataSet)
    {
        SlinkyDataSet = slinkyDataSet;
        NodeID = slinkyNodeID;
        Transform = transform;
        isInitialised = true;
    }
}
