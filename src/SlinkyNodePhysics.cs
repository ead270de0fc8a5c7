/*
 * Gives each node its rigid body and spring and drives them. Initialise adds a Rigidbody and a
 * SpringJoint built from the data set, SetNextBody links the spring to the next node's body, and
 * the control methods push forces scaled by the data set's Speed. On each physics step after
 * setup, the node checks whether it is the slinky's attach node or control node. Becoming or
 * leaving the attach node swaps mass and drag, and the control node gets fall correction and a
 * downward hang force; last, every velocity axis is clamped. Walking progress lives in
 * SlinkyNodeData.ArcProgress, which is shared with that component.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class SlinkyNodePhysics : MonoBehaviour
{
    // References
    SlinkyNodeReferences _master;

    // Checks
    bool _isReferenceSetup;
    bool _isInitialised;

    // Fields
    SpringJoint _spring;
    HingeJoint _hinge;
    Rigidbody _rigid;
    BoxCollider _collide;
    Vector3 _lastWalkForce = Vector3.zero;
    float _controlForce = 1f;
    bool _lastAttachMode;

    //Properties
    public SlinkyNodeReferences Master { get { return _master; } set { _master = value; } }
    public bool isSetup { get { return _isReferenceSetup && _isInitialised; } }

    public bool isReferenceSetup { set { _isReferenceSetup = value; } }
    public bool isInitialised { set { _isInitialised = value; } }

    public int NodeID { get { return Master.Data.NodeID; } }
    /// <summary>
    /// Reference comparisons: true only when this node's controller is the exact object the slinky
    /// data names as its control node or attach node.
    /// </summary>
    public bool isControllingNode { get { return Master.Controller == Master.SlinkyMaster.Data.ControlNode; } }
    public bool isAttachedNode { get { return Master.Controller == Master.SlinkyMaster.Data.AttachNode; } }
    public bool isFirstNode { get { return Slinky.SlinkyExtensions.isFirstNodeIndex (SlinkyNodes, NodeID); } }
    public bool isLastNode { get { return Slinky.SlinkyExtensions.isLastNodeIndex (SlinkyNodes, NodeID); } }
    public List<SlinkyNodeController> SlinkyNodes { get { return Master.SlinkyMaster.Data.SlinkyNodes; } }
    public SlinkyNodeController ControllingNode { get { return Master.SlinkyMaster.Data.ControlNode; } }
    public int ControllingNodeIndex { get { return ControllingNode.Master.Data.NodeID; } }

    public SlinkyNodeController NextNode
    {
        get
        {
            // Returns null for the last node; PreviousNode likewise returns null for node 0, and
            // HangDown relies on both null cases.
            int nextNodeID = NodeID + 1;
            if (!Slinky.SlinkyExtensions.isOutOfRange (SlinkyNodes, nextNodeID))
                return SlinkyNodes [nextNodeID];

            return null;
        }
    }

    public SlinkyNodeController PreviousNode
    {
        get
        {
            int previousNodeID = NodeID - 1;
            if (!Slinky.SlinkyExtensions.isOutOfRange (SlinkyNodes, previousNodeID))
                return SlinkyNodes [previousNodeID];

            return null;
        }
    }

	public SpringJoint Spring { get { return _spring; } set { _spring = value; } }
    public Rigidbody Rigid { get { return _rigid; } set { _rigid = value; } }
    public BoxCollider Collide { get { return _collide; } set { _collide = value; } }
    public float ArcProgress { get { return Master.Data.ArcProgress; } set { Master.Data.ArcProgress = value; } }
    public Vector3 LastWalkForce { get { return _lastWalkForce; } set { _lastWalkForce = value; } }
    public bool LastAttachMode { get { return _lastAttachMode; } set { _lastAttachMode = value; } }
    public float ControlForce { get { return _controlForce; } set { _controlForce = value; } }

    public Slinky.SlinkyDataSet SlinkyDataSet { get { return Master.Data.SlinkyDataSet; } }

	// Setup master & init reference
	public void SetupMasterReference (SlinkyNodeReferences master)
	{
		Master = master;
		isReferenceSetup = true;
	}

	// Setup Physics Components
	public void Initialise (int slinkyNodeID, Slinky.SlinkyDataSet slinkyDataSet)
	{
        // The rigid body is created before the spring. SetNextBody later reads the next node's
        // Rigid, so it links correctly only after that node's Initialise has also run.
        SetupRigid (slinkyDataSet);
        SetupSpring (slinkyNodeID, slinkyDataSet);
        SetupCollider ();

		isInitialised = true;
	}

    public void SetNextBody (SlinkyNodeController nextController)
    {
        Spring.connectedBody = nextController.Master.Physics.Rigid;
    }

    public void SetHingeSpring ()
    {
        // Only the first node's spring strength is set to zero, so its spring stops pulling; the
        // other nodes keep Springiness.
        if (isFirstNode)
            Spring.spring = 0;
    }

    #region Controls
    public void Walk (Vector3 force)
    {
        // The inequality check only skips a redundant assignment; LastWalkForce always ends equal
        // to force.
        if (force != LastWalkForce)
            LastWalkForce = force;
            
        // Example: force (0, 0, 1), Speed 4 and ControlForce 3 give (0, 0, 12). A constant upward
        // WalkHeight push is added on every call, whatever the direction.
        Vector3 forceWithSpeed = force * SlinkyDataSet.Speed * ControlForce;
        Rigid.AddForce (forceWithSpeed);
        Rigid.AddForce (new Vector3(0, SlinkyDataSet.WalkHeight, 0));

        ArcWalk (SlinkyDataSet.Speed);
    }

    public void Idle ()
    {
        ResetArcProgress ();
    }

    public void Rise (float riseForce)
    {
        // Example: riseForce 2 with Speed 4 pushes up by 8.
        Rigid.AddForce (0, riseForce * SlinkyDataSet.Speed, 0);
    }
    #endregion

	// Initialisers
    public void AddHinge (Rigidbody rigid)
    {
        // Each call adds another HingeJoint, but RemoveHinge destroys only the first one
        // GetComponent finds, and Unity's Destroy takes effect at the end of the frame.
        HingeJoint hinge = gameObject.AddComponent<HingeJoint> ();
        hinge.connectedBody = rigid;
    }

    public void RemoveHinge ()
    {
        if (!gameObject.GetComponent <HingeJoint> ())
            return;
        
        Destroy (gameObject.GetComponent<HingeJoint>());
    }

    void SetupRigid (Slinky.SlinkyDataSet slinkyDataSet)
    {
        Rigid = gameObject.AddComponent <Rigidbody> ();
        Rigid.isKinematic = false;
        Rigid.mass = slinkyDataSet.Mass;
    }

    void SetupCollider ()
    {
        
    }

    void SetupSpring (int slinkyNodeID, Slinky.SlinkyDataSet slinkyDataSet)
    {
        // Springiness sets the strength, and the minimum and maximum distances come from the
        // Bottom and Top of the data set's Extension. enableCollision lets this node collide with
        // the body it is joined to. Until SetNextBody assigns connectedBody, Unity anchors the
        // spring to a fixed point in world space.
        Spring = gameObject.AddComponent <SpringJoint> ();
        Spring.enableCollision = true;
        Spring.spring = slinkyDataSet.Springiness;    // strength
        Spring.minDistance = Slinky.SlinkyExtensions.Bottom(slinkyDataSet.Extension);  // Extension
        Spring.maxDistance = Slinky.SlinkyExtensions.Top(slinkyDataSet.Extension);
        Spring.damper = slinkyDataSet.Damper;
    }

    void ResetArcProgress ()
    {
        ArcProgress = 0f;
    } 

    void ArcWalk (float speed)
    {
        float y = 0;
        // The angle runs from 0 to 1.5π as ArcProgress goes from 0 to ArcLength. The lift
        // therefore rises, peaks at a third of ArcLength, turns negative past two thirds and is
        // most negative at ArcLength. Example: ArcLength 2 and ArcProgress 1 give 0.75π, and sin
        // is about 0.71. Progress beyond ArcLength keeps cycling the sine, and ArcLength must be
        // nonzero.
        float progressRad = ArcProgress * Mathf.PI * 1.5f /SlinkyDataSet.ArcLength;
        y = Mathf.Sin (progressRad) * SlinkyDataSet.ArcHeight * SlinkyDataSet.WalkForce;
        // Only the downward part is scaled by ArcDownForce, so the descent can be made stronger or
        // weaker than the rise.
        if (y < 0)
            y *= SlinkyDataSet.ArcDownForce;

        Rigid.AddForce (new Vector3(0, y * SlinkyDataSet.Speed, 0));
        // Progress grows with elapsed time times Speed, so a higher Speed moves through the arc
        // sooner as well as pushing harder.
        ArcProgress += Time.deltaTime * SlinkyDataSet.Speed;
    }

    #region Updates 
    void FixedUpdate ()
    {
        if (!isSetup)
            return;

        // Attach state is updated first so mass and drag are current, then the control effects
        // run, then the velocity clamp.
        CheckAttached ();
        CheckControlling ();
        CapVelocity ();
    }

    void CapVelocity ()
    {
        // Each axis is clamped on its own to ±20, so (25, -30, 5) becomes (20, -20, 5), and the
        // total speed can still reach about 34.6. Forces added earlier in this step are applied by
        // the physics step that follows.
        float cap = 20;
        Vector3 newVelocity = Rigid.velocity;
        if (newVelocity.x > cap)
        {
            newVelocity.x = cap;
        }
        else if (newVelocity.x < -cap)
        {
            newVelocity.x = -cap;
        }

        if (newVelocity.y > cap)
        {
            newVelocity.y = cap;
        }
        else if (newVelocity.y < -cap)
        {
            newVelocity.y = -cap;
        }

        if (newVelocity.z > cap)
        {
            newVelocity.z = cap;
        }
        else if (newVelocity.z < -cap)
        {
            newVelocity.z = -cap;
        }

        Rigid.velocity = newVelocity;
    }

    void CheckAttached ()
    {
        // Attach or Detach runs only when the attach status changes. LastAttachMode starts false,
        // so a node that is never the attach node never calls Detach.
        if (LastAttachMode != isAttachedNode)
        {
            LastAttachMode = isAttachedNode;
            if (LastAttachMode)
            {
                Attach ();
            }
            else
            {
                Detach ();
            }
        }
    }

    void Attach ()
    {
        // While this node is the attach node, the anchor values from the slinky-level data set
        // replace its normal mass and drag. Detach restores the normal values and restarts the
        // walking arc.
        Rigid.mass = Master.SlinkyMaster.Data.SlinkyDataSet.MassAnchor;
        Rigid.drag = Master.SlinkyMaster.Data.SlinkyDataSet.DragAnchor;
        Rigid.angularDrag = Master.SlinkyMaster.Data.SlinkyDataSet.AngularDragAnchor;
    }

    void Detach ()
    {
        Rigid.mass = Master.SlinkyMaster.Data.SlinkyDataSet.Mass;
        Rigid.drag = Master.SlinkyMaster.Data.SlinkyDataSet.Drag;
        Rigid.angularDrag = Master.SlinkyMaster.Data.SlinkyDataSet.AngularDrag;
        ResetArcProgress ();
    }

    void CheckControlling ()
    {
        // ControlForce becomes 3 when the control node holds something that
        // SlinkyExtensions.isSlinky accepts. It becomes 1 when this is not the control node or
        // nothing is held. If the control node holds anything else, the previous value is kept.
        if (isControllingNode && Master.SlinkyMaster.Data.GrabbedObject != null)
        {
            if (Slinky.SlinkyExtensions.isSlinky (Master.SlinkyMaster.Data.GrabbedObject))
            {
                ControlForce = 3;
            }
        }
        else
        {
            ControlForce = 1;
        }

        if (isControllingNode)
        {
            CheckFalling ();
            HangDown ();
        }
    }

    void CheckFalling ()
    {
        float xVel = Mathf.Abs (Rigid.velocity.x);
        float zVel = Mathf.Abs (Rigid.velocity.z);
        // Downward speed counts triple and upward speed not at all. Example: velocity (4, -4, 2)
        // sums to 4 + 2 + 12 = 18, which is over 15, so correction applies; (4, 3, 2) sums to 6
        // and does not.
        float yVel = (Rigid.velocity.y < 0) ? (-Rigid.velocity.y)*3f : 0;     
        float speedSum = xVel + zVel + yVel;
        if (speedSum > 15)
        {
            // The cross product of the node's up with world up is zero when the node is upright
            // and grows with tilt, so the torque turns the node back upright. The colour
            // ping-pongs between red and blue in a 0.2 s cycle. Otherwise the node is set to
            // black, replacing the player colour from SlinkyNodeController.Setup.
            Rigid.AddTorque (Vector3.Cross (transform.up, Vector3.up) * 5000);
            GetComponent <Renderer> ().material.color = Color.Lerp (Color.red, Color.blue, Mathf.PingPong (Time.time * 10f, 1));
        }
        else
        {
            GetComponent <Renderer> ().material.color = Color.black;
        }
    }

    void HangDown ()
    {
        Vector3 diffVector = Vector3.zero;
        // When both neighbours exist, the previous node's offset overwrites the next node's, so
        // only the first node ever uses NextNode. With no neighbours the vector stays zero and
        // nothing happens.
        if (NextNode)
        {
            diffVector = transform.position - NextNode.transform.position;
        }
        if (PreviousNode)
        {
            diffVector = transform.position - PreviousNode.transform.position;
        }

        // Applies only when this node is below its neighbour and within 0.2 of it on both x and z,
        // that is, nearly straight under it. Example: offset (0.1, -1, 0.05) triggers a downward
        // push of 500.
        if (diffVector.y < 0)
        {
            float threshold = 0.2f;
            if (Mathf.Abs (diffVector.x) < threshold && Mathf.Abs (diffVector.z) < threshold)
            {
                Rigid.AddForce (Vector3.down * 500);
            }
        }

    }
    #endregion

    public Vector3 GetForce (Vector3 multiplier)
    {
        // Returns the velocity scaled per axis: velocity (2, 3, 4) with multiplier (1, 0, 1) gives
        // (2, 0, 4).
        Vector3 vel = Vector3.Scale (Rigid.velocity, multiplier);

        return vel;
    }

    public void ApplyForce (Vector3 force)
    {
        // The force is applied once, as a single AddForce, 0.1 s of scaled game time later.
        StartCoroutine (ForceDelay(force));
    }

    IEnumerator ForceDelay (Vector3 force)
    {
        yield return new WaitForSeconds (0.1f);
        Rigid.AddForce (force);
    }

    public void MagnetToPoint (Vector3 hitPoint)
    {
        Vector3 diffVector = transform.position - hitPoint;
        Vector3 directionVector = new Vector3(-diffVector.z, -diffVector.y, diffVector.x);
        if (Master.SlinkyMaster.Data.SlinkyDataSet.PlayerID == 1)
        {
        }
    }

    public void SetWeight (float weight)
    {
        // Attach and Detach overwrite this mass again when the attach status next changes.
        Rigid.mass = weight;
    }
}
