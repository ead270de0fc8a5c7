/*
 * Serves as the hub on each node's GameObject, holding the slinky-level master and the node's four
 * components. LinkReferences fetches the data, controller, physics and sensor components from the
 * same GameObject and hands each one a back-reference to this hub. All four must be present,
 * because a missing one is null when its SetupMasterReference is called and throws.
 * SetupMasterReference sets the slinky-level master on its own, and SlinkyMaster simply returns
 * it.
 */
using UnityEngine;

public class SlinkyNodeReferences : MonoBehaviour
{
    // References
    SlinkyReferences _master;
    SlinkyNodeSensor _sensor;
    SlinkyNodeController _controller;
    SlinkyNodePhysics _physics;
    SlinkyNodeData _data;
    
    //Properties
    public SlinkyReferences Master { get { return _master; } set { _master = value; } }
    public SlinkyReferences SlinkyMaster { get { return Master; } }
    public SlinkyNodeSensor Sensor { get { return _sensor; } set { _sensor = value; } }
    public SlinkyNodeController Controller { get { return _controller; } set { _controller = value; } }
    public SlinkyNodePhysics Physics { get { return _physics; } set { _physics = value; } }
    public SlinkyNodeData Data { get { return _data; } set { _data = value; } }

	// Setup master reference
	public void SetupMasterReference (SlinkyReferences master)
	{
	    Master = master;
	}

    // Link References
    public void LinkReferences()
    {
		Data = GetComponent <SlinkyNodeData>();
		Data.SetupMasterReference(this);

        Controller = GetComponent <SlinkyNodeController>();
        Controller.SetupMasterReference (this);

        Physics = GetComponent<SlinkyNodePhysics> ();
        Physics.SetupMasterReference (this);

        Sensor = GetComponent <SlinkyNodeSensor> ();
        Sensor.SetupMasterReference (this);
    }
}
