/*
 * Gives each slinky node ring-shaped raycast sensors that, every frame, look for surfaces to
 * attach to, other slinkies or grabbable objects to grab, and points to magnet toward. Update does
 * nothing until both SetupMasterReference and Initialise have run. After that it senses only on an
 * end node while the slinky is unattached, or on the controlling node. Results go to shared state
 * in Master.SlinkyMaster: its Data holds AttachNode, ControlNode, AllowGrab and GrabbedObject, and
 * its Controller does the attaching and force storage. Every ray comes from RaySense, which puts
 * its start on a circle around the node and aims it through GetRayDirection.
 */
using UnityEngine;
using System.Collections.Generic;
using Slinky;

public class SlinkyNodeSensor : MonoBehaviour 
{
	private SlinkyNodeReferences _master;
	private bool _isReferenceSetup;
	private bool _isInitialised;
	private enum RayMode
	{
		INWARD,
		OUTWARD,
	};

	#region Properties.
	public	SlinkyNodeReferences 	Master {get{ return _master; } set{ _master = value; }}
	public List<SlinkyNodeController> SlinkyNodes 	{get{ return Master.SlinkyMaster.Data.SlinkyNodes; }}
	/// <summary>
	/// Both flags must be set, by SetupMasterReference and Initialise, before Update and the
	/// collision handlers do anything.
	/// </summary>
	public bool isSetup 			{get{ return _isReferenceSetup && _isInitialised; 			     }}
	public bool isReferenceSetup 	{set{ _isReferenceSetup = value; } }
	public bool isInitialised 		{set{ _isInitialised = value;     } }
	public int  NodeID 				{get{ return Master.Data.NodeID; }}
	public Transform 	NodeTransform {	get{ return Master.Data.Transform; } }
	public bool isControllingNode {get{ return ( Master.Controller==Master.SlinkyMaster.Data.ControlNode); }}
	public bool isAttachedNode    {get{ return ( Master.Controller==Master.SlinkyMaster.Data.AttachNode); }}
	/// <summary>
	/// Relies on AttachNode's implicit bool conversion, so this is true whenever an attach node is
	/// set.
	/// </summary>
	public bool isSlinkyAttached  {get{ return (Master.SlinkyMaster.Data.AttachNode); } }
	public bool isFirstNode 	  {get{ return SlinkyNodes.isFirstNodeIndex(this.NodeID); }}
	public bool isLastNode  	  {get{ return SlinkyNodes.isLastNodeIndex(this.NodeID); }}
	/// <summary>
	/// End nodes may sense only while nothing is attached, but the controlling node always may.
	/// Example: the slinky is unattached and this is the last node, so the result is true.
	/// </summary>
	public bool attachSensorAllowed {get{ return ( (!isSlinkyAttached && (isFirstNode || isLastNode) ) || isControllingNode); }}
	public SlinkyNodeController AttachNode {get{ return Master.SlinkyMaster.Data.AttachNode; } }
	public SlinkyNodeController ControlNode {get{ return Master.SlinkyMaster.Data.ControlNode; } }

	#endregion Properties.

	public void SetupMasterReference( SlinkyNodeReferences master  )
	{
		Master = master;
		this.isReferenceSetup = true;
	}

	public void Initialise( )
	{
		this.isInitialised = true;
	}

	/// <summary>
	/// Both overloads first store a GetForce(800,800,800) result on the slinky controller and then
	/// attach this node's controller. This one uses Attach; the other uses AttachHinge with the
	/// surface's Rigidbody.
	/// </summary>
	private void TouchSurface(GameObject surface , Vector3 hitPoint){ 
		Master.SlinkyMaster.Controller.StoreForce(Master.Physics.GetForce(new Vector3(800f, 800f, 800f)));
		Master.SlinkyMaster.Controller.Attach(Master.Controller);
	}
	
	private void TouchSurface(GameObject surface){ // overload for horizontal wall walking.
		Master.SlinkyMaster.Controller.StoreForce(Master.Physics.GetForce(new Vector3(800f, 800f, 800f)));
		Master.SlinkyMaster.Controller.AttachHinge(Master.Controller, surface.GetComponent<Rigidbody>());
	}
	
	private void Update()
	{
		if( !isSetup ) return;

		if( attachSensorAllowed )
		{
			// The sign only picks which side is swept and handled first, because each sweep also
			// casts the opposite side. The first node gets -1 and every other node gets +1.
			RaySensesAttachSurface(0.6f, 4, (isFirstNode)? -1:1, 0.3f,  Color.red);// Angled Front Back && Horizontal Floor grab
			RaySensesGrabSlinky(0.5f,    6, (isFirstNode)? -1:1, 0.4f,  Color.blue);// Angled side check for semi opposite nodes parrallel to the sit/grab Node.
			RaySensesGrabObject(0.5f,    6, (isFirstNode)? -1:1, 0.5f,  Color.green);// Angled side check for semi opposite nodes parrallel to the sit/grab Node.
			RayMagnet();
		}

	}
	
	
	/// <summary>
	/// Sweeps up to rayCount rays in each direction and stops at the first hit per direction. At
	/// most two hits are handled per frame, with the normalDirection side first.
	/// </summary>
	private void RaySensesAttachSurface(float collisionLength, int rayCount, float normalDirection, float rayRadius, Color rayCol)
	{
		RaycastHitData hitData1 = new RaycastHitData(false,null,new Vector3(),new Vector3());
		RaycastHitData hitData2 = new RaycastHitData(false,null,new Vector3(),new Vector3());
		bool AnyHits1  = false;
		bool AnyHits2  = false;
		
		for(int i =0; i < rayCount; i++)
		{
			// i / rayCount spreads the ray starts evenly: with 4 rays the fractions are 0, 0.25,
			// 0.5 and 0.75, a quarter turn apart.
			hitData1 = RaySense( (float)i / rayCount, collisionLength, normalDirection, rayRadius , rayCol);
			if(hitData1.IsHit){
				AnyHits1 = true;
				break;
			}
		}
		for(int i =0; i < rayCount; i++)
		{
			hitData2 = RaySense( (float)i / rayCount, collisionLength, -normalDirection, rayRadius , rayCol);
			if(hitData2.IsHit){
				AnyHits2 = true;
				break;
			}
		}
		if(AnyHits1) CollisionAttachSurface(hitData1);
		if(AnyHits2) CollisionAttachSurface(hitData2);
	}

	/// <summary>
	/// Uses the same two-direction sweep as RaySensesAttachSurface, but hands its hits to
	/// CollisionAttachSlinky.
	/// </summary>
	private void RaySensesGrabSlinky(float collisionLength, int rayCount, float normalDirection, float rayRadius, Color rayCol)
	{
		RaycastHitData hitData1 = new RaycastHitData(false,null,new Vector3(),new Vector3());
		RaycastHitData hitData2 = new RaycastHitData(false,null,new Vector3(),new Vector3());
		bool AnyHits1  = false;
		bool AnyHits2  = false;
		
		for(int i =0; i < rayCount; i++)
		{
			hitData1 = RaySense( (float)i / rayCount, collisionLength, normalDirection, rayRadius , rayCol);
			if(hitData1.IsHit){
				AnyHits1 = true;
				break;
			}
		}
		for(int i =0; i < rayCount; i++)
		{
			hitData2 = RaySense( (float)i / rayCount, collisionLength, -normalDirection, rayRadius , rayCol);
			if(hitData2.IsHit){
				AnyHits2 = true;
				break;
			}
		}
		if(AnyHits1) CollisionAttachSlinky(hitData1);
		if(AnyHits2) CollisionAttachSlinky(hitData2);
	}
	/// <summary>
	/// Uses the same sweep again, handing its hits to CollisionAttachObject.
	/// </summary>
	private void RaySensesGrabObject(float collisionLength, int rayCount, float normalDirection, float rayRadius, Color rayCol)
	{
		RaycastHitData hitData1 = new RaycastHitData(false,null,new Vector3(),new Vector3());
		RaycastHitData hitData2 = new RaycastHitData(false,null,new Vector3(),new Vector3());
		bool AnyHits1  = false;
		bool AnyHits2  = false;
		
		for(int i =0; i < rayCount; i++)
		{
			hitData1 = RaySense( (float)i / rayCount, collisionLength, normalDirection, rayRadius , rayCol);
			if(hitData1.IsHit){
				AnyHits1 = true;
				break;
			}
		}
		for(int i =0; i < rayCount; i++)
		{
			hitData2 = RaySense( (float)i / rayCount, collisionLength, -normalDirection, rayRadius , rayCol);
			if(hitData2.IsHit){
				AnyHits2 = true;
				break;
			}
		}
		if(AnyHits1) CollisionAttachObject(hitData1);
		if(AnyHits2) CollisionAttachObject(hitData2);
	}
	
	/// <summary>
	/// isSurface hits attach at the hit point and isHSurface hits hinge to the surface's Rigidbody.
	/// Both first require the hit normal to pass AngleIsWithin(58, up).
	/// </summary>
	private void CollisionAttachSurface(RaycastHitData hitData)
	{
		if( !isSetup ) return;

		if( hitData.HitObj.isSurface() )
		{
			if(!hitData.HitNormal.AngleIsWithin(58f, Vector3.up)) return;
			// While an attach node exists, this node must pass isApart against it with 1 before it
			// may attach.
			if(AttachNode && !NodeTransform.isApart(AttachNode.Master.Data.Transform, 1f)) return;

			this.TouchSurface(hitData.HitObj, hitData.HitPoint); 
		}
		else if( hitData.HitObj.isHSurface() )
		{
			if(!hitData.HitNormal.AngleIsWithin(58f, Vector3.up)) return;
			if(AttachNode && !NodeTransform.isApart(AttachNode.Master.Data.Transform, 1f) ) return;

			this.TouchSurface(hitData.HitObj); 
		}
	}
	
	private void CollisionAttachSlinky(RaycastHitData hitData)
	{
		if( !isSetup ) return; // Not Completed Setup 
		if( !hitData.HitObj.isSlinky() ) return; // Not A Slinky
		// Nodes of one slinky share a parent, and GrabObject also relies on this to find the
		// grabbed slinky's SlinkyController.
		if( hitData.HitObj.transform.parent == this.transform.parent ) return; // Its our own Slinky
		if( !Master.SlinkyMaster.Data.AllowGrab ) return;

		GrabObject(hitData);

	}
	private void CollisionAttachObject(RaycastHitData hitData)
	{
		if( !isSetup ) return;
		if( !hitData.HitObj.isGrabbable() ) return;
		if( !Master.SlinkyMaster.Data.AllowGrab ) return;
		
		GrabObject(hitData);
	}
	/// <summary>
	/// Acts only while GrabbedObject is null, so a slinky holds one object at a time. The first
	/// handled hit wins, and later hits in the same frame are ignored.
	/// </summary>
	void GrabObject(RaycastHitData hitData)
	{
		if(Master.SlinkyMaster.Data.GrabbedObject==null)	
		{
			// Takes the Grabbable component from the hit object and has it grab using the slinky
			// controller and this node's Rigidbody.
			Master.SlinkyMaster.Data.GrabbedObject = hitData.HitObj.GetComponent<Grabbable>();
			Master.SlinkyMaster.Data.GrabbedObject.Grab(Master.SlinkyMaster.Controller, Master.Physics.Rigid);

			// A grabbed slinky's controller is found through the hit node's parent and is told to
			// BreakFree before PickedUp.
			if(hitData.HitObj.isSlinky())
			{
				SlinkyController grabbed = hitData.HitObj.transform.parent.GetComponent<SlinkyController>();
				grabbed.BreakFree();
				grabbed.PickedUp();
			}
		}
	}
	#region MagnetPoint.

	/// <summary>
	/// Casts eight outward rays on a circle of radius 0.7 with length 1, and pulls the node toward
	/// the first hit point found.
	/// </summary>
	private void RayMagnet()
	{
		RaycastHitData hitData1 = RaySensesMagnetSurface(1f, 8, (isFirstNode)? -1:1, 0.7f, Color.black);
		
		if( hitData1.IsHit ){
			Master.Physics.MagnetToPoint(hitData1.HitPoint);
		}
	}
	
	/// <summary>
	/// In OUTWARD mode GetRayDirection ignores normalDirection, so all rays point radially out.
	/// With no hit, this returns the last miss, whose IsHit is false.
	/// </summary>
	private RaycastHitData RaySensesMagnetSurface(float collisionLength, int rayCount, float normalDirection, float rayRadius, Color rayCol)
	{
		RaycastHitData hitData1 = new RaycastHitData(false,null,new Vector3(),new Vector3());

		for(int i =0; i < rayCount; i++)
		{
			hitData1 = RaySense( (float)i / rayCount, collisionLength, normalDirection, rayRadius , rayCol, RayMode.OUTWARD);
			if(hitData1.IsHit){
				break;
			}
		}

		return hitData1;
	}
	#endregion MagnetPoint.
	
	/// <summary>
	/// Builds one ray. rayCircle is the point at angle 2π·rayFraction on a circle of radius
	/// rayRadius in the node's local XZ plane; for example, fraction 0.25 and radius 0.3 give (0.3,
	/// 0, 0). That offset is turned into world space and added to the node's position to get the
	/// start.
	/// </summary>
	private RaycastHitData RaySense(float rayFraction, float collisionLength, float normalDirection, float rayRadius, Color rayCol, RayMode rayMode = RayMode.INWARD)
	{
		RaycastHitData hitData = new RaycastHitData(false,null,new Vector3(),new Vector3());
		RaycastHit hit;
		Vector3 rayCircle 	 = new Vector3( Mathf.Sin(rayFraction * 2.0f * Mathf.PI) * rayRadius , 0.0f, Mathf.Cos(rayFraction * 2.0f * Mathf.PI) * rayRadius);
		Vector3 circleDir	 = transform.TransformDirection( rayCircle );
		Vector3 Normalstart  = transform.position + circleDir;
		Vector3 normSide	 = GetRayDirection(rayMode, normalDirection, rayCircle);
		Debug.DrawRay(Normalstart, normSide*collisionLength, rayCol);
		// The bool result is not used; hit.transform stays null when nothing is hit, and the check
		// below relies on that.
		Physics.Raycast(Normalstart, normSide*collisionLength, out hit, collisionLength);
		// If there is a collision
		if (hit.transform != null)
		{
			hitData.IsHit		= true;
			hitData.HitObj		= hit.transform.gameObject;
			hitData.HitPoint 	= hit.point;
			hitData.HitNormal	= hit.normal;
		}
		return hitData;
	}
	
	/// <summary>
	/// INWARD aims along local Y scaled by normalDirection (±1). OUTWARD aims along the circle
	/// offset itself, away from the node's centre.
	/// </summary>
	private Vector3 GetRayDirection(RayMode rayMode, float normalDirection, Vector3 rayCircle)
	{
		Vector3 normSide;
		normSide = new Vector3();
		switch ( rayMode )
		{
			case RayMode.INWARD:
			normSide  = transform.TransformDirection( new Vector3(0.0f, normalDirection, 0.0f) );
			break;
			
			case RayMode.OUTWARD:
			normSide  = transform.TransformDirection( rayCircle );
			break;
		}
		return normSide;
	}
}
