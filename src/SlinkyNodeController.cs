/*
 * Per-node entry point. Setup links the sibling components through SlinkyNodeReferences,
 * initialises data, physics and sensor, then tints the node by player. After that it forwards
 * spring wiring and walk, idle and rise requests to the node's SlinkyNodePhysics, turning a
 * direction plus an amount into a force vector.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlinkyNodeController : MonoBehaviour
{
    // References
    SlinkyNodeReferences _master;

    // Checks
    bool _isReferenceSetup;
    bool _isInitialised;

    //Properties
    public SlinkyNodeReferences Master { get { return _master; } set { _master = value; } }
    public bool isSetup { get { return _isReferenceSetup && _isInitialised; } }

    public bool isReferenceSetup { set { _isReferenceSetup = value; } }
    public bool isInitialised { set { _isInitialised = value; } }

    /// <summary>
    /// Reads the slinky-wide node list through Master, so it throws until LinkReferences has set
    /// Master; SetupNextBody indexes it by node ID.
    /// </summary>
    public List<SlinkyNodeController> SlinkyNodes { get { return Master.SlinkyMaster.Data.SlinkyNodes; } }

    // Call to Setup
    public void Setup (int slinkyNodeID, Slinky.SlinkyDataSet slinkyDataSet)
    {
        // Setup component references 
        SetupReferences ();

        // Initalise components
        InitialiseComponents (slinkyNodeID, slinkyDataSet);

        // Set Materials
        if (Master.Master.Data.SlinkyDataSet.PlayerID == 1)
            GetComponent<Renderer> ().material.color = Color.black;
        
        if (Master.Master.Data.SlinkyDataSet.PlayerID == 2)
            GetComponent<Renderer> ().material.color = Color.green;
        if (Master.Master.Data.SlinkyDataSet.PlayerID == 3)
            GetComponent<Renderer> ().material.color = Color.red;
        if (Master.Master.Data.SlinkyDataSet.PlayerID == 4)
            GetComponent<Renderer> ().material.color = Color.blue;
    }

    public void SetupMasterReference (SlinkyNodeReferences master)
    {
        Master = master;
    }

    public void SetupNextBody (int nextNodeID)
    {
        // A next ID past the end of the list returns early and leaves the spring without a
        // connected body.
        if (Slinky.SlinkyExtensions.isOutOfRange (SlinkyNodes, nextNodeID))
            return;

        Master.Physics.SetNextBody (SlinkyNodes [nextNodeID]);
    }

    public void SetupHingeSpring ()
    {
        Master.Physics.SetHingeSpring ();
    }
    
    public void Walk (Slinky.MovementDirection movementDirection, float walkForce)
    {
        // FORWARD maps the amount onto z and RIGHT onto x; any other direction does nothing.
        // Example: RIGHT with -1 becomes the force (-1, 0, 0).
        switch (movementDirection)
        {
        case Slinky.MovementDirection.FORWARD:
            Master.Physics.Walk (new Vector3(0, 0, walkForce));
            break;

        case Slinky.MovementDirection.RIGHT:
            Master.Physics.Walk(new Vector3(walkForce, 0, 0));
            break;
        }
    }

    public void Idle ()
    {
        Master.Physics.Idle ();
    }

    public void Rise (float riseForce)
    {
        Master.Physics.Rise (riseForce);
    }

    #region Initialisations
    // Setup component references
    void SetupReferences ()
    {
        GetComponent <SlinkyNodeReferences> ().LinkReferences ();  

        isReferenceSetup = true;
    }
    // Initalise components
    void InitialiseComponents(int slinkyNodeID, Slinky.SlinkyDataSet slinkyDataSet)
    { 
        // Each component is initialised only if present, because Unity's bool conversion is false
        // for a missing or destroyed object. Data goes before physics, and isInitialised is set
        // even when some components were skipped.
        if (Master.Data)
        Master.Data.Initialise (slinkyNodeID, slinkyDataSet);

        if (Master.Physics)
        Master.Physics.Initialise (slinkyNodeID, slinkyDataSet);

        if (Master.Sensor)
            Master.Sensor.Initialise ();

        isInitialised = true;
    }
    #endregion

    #region Updates
    void Update ()
    {
        if (!isSetup)
            return;
    }
    #endregion
}
