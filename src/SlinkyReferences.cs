/*
 * Acts as the hub for one slinky object. It keeps the master references passed down from above
 * and, once LinkReferences runs, the slinky's data, controller, generator and inputter components.
 * Each of these components is handed this hub back so they can reach one another through it.
 */
using UnityEngine;



public class SlinkyReferences : MonoBehaviour {
	
	#region Fields.
	private MasterReferences 	_master;
	private SlinkyGenerator		_gen;
	private SlinkyData 			_data;
	private SlinkyController	_controller;
	private SlinkyInputter		_inputter;
	#endregion Fields.
	
	#region Properties.
	public MasterReferences 	Master 	{ get{ return _master; 	} set{ _master = value; 	} }
	/// <summary>
	/// Returns Master itself; there is no separate main reference.
	/// </summary>
	public MasterReferences		MainMaster		{ get{ return Master; } }
	public SlinkyInputter	 	Inputter 		{ get{ return _inputter;} set{ _inputter = value;} }
	public SlinkyController  	Controller 		{ get{ return _controller;} set{ _controller = value;} }
	public SlinkyGenerator   	Gen 		{ get{ return _gen; 	} set{ _gen = value; 	} }
	public SlinkyData   		Data		{ get{ return _data; 	} set{ _data = value; 	} }
	#endregion Properties.
	
	public void SetupMasterReference( MasterReferences master )
	{
		Master = master;
	}

	/// <summary>
	/// Fetches all four components from this same GameObject. If one is missing, GetComponent
	/// returns null and its SetupMasterReference call throws.
	/// </summary>
	public void LinkReferences( )
	{
		Data = 			gameObject.GetComponent<SlinkyData>();
		Data.SetupMasterReference( this );
		Controller = 	gameObject.GetComponent<SlinkyController>();
		Controller.SetupMasterReference( this );
		Gen = 		    gameObject.GetComponent<SlinkyGenerator>();
		Gen.SetupMasterReference( this );
		Inputter =	    gameObject.GetComponent<SlinkyInputter>();
		Inputter.SetupMasterReference( this );
	}
}
