/*
 * Turns movement and grab calls into actions on a slinky's nodes and runs the attach cycle, using
 * state held on the SlinkyData reached through Master. Setup links references, then initialises
 * data, generator and inputter, after which isSetup lets Update run. Attach and AttachHinge pick
 * which end becomes the control node, strip hinges from both ends, release any stored force and
 * then block further attaches. Update lifts that block after half a second, and BreakFree drops
 * the anchor and stops grabbing.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlinkyController : MonoBehaviour {

    private SlinkyReferences _master;

    private bool _isReferenceSetup;
    private bool _isInitialised;

    /// <summary>
    /// Starts true so the first attach is allowed. Every attach or break-free sets it false until
    /// the reattach timer in Update runs out.
    /// </summary>
    private bool _allowAttach = true;

    private bool _reattachTimerEnabled;
    private float _reattachTimer;

    //properties

    public SlinkyReferences Master {
        get {
            return _master;
        }
        set {
            _master = value;
        }
    }

    public bool isSetup {
        get {
            return _isReferenceSetup && _isInitialised;
        }
    }

    public bool isReferenceSetup {
        set {
            _isReferenceSetup = value;
        }
    }


    public bool isInitialised {
        set {
            _isInitialised = value;
        }
    }

    //shortcut properties
    public List<SlinkyNodeController> SlinkyNodes {
        get {
            return Master.Data.SlinkyNodes;
        }
    }

    public SlinkyNodeController ControlNode {
        get {
            return Master.Data.ControlNode;
        }
    }

    public SlinkyNodeController AttachNode {
        get {
            return Master.Data.AttachNode;
        }
    }

    public SlinkyNodeController TopNode {
        get {
            return Master.Data.TopNode;
        }
    }

    public SlinkyNodeController BaseNode {
        get {
            return Master.Data.BaseNode;
        }
    }

    public bool AllowAttach {
        get {
            return _allowAttach;
        }
        set {
            _allowAttach = value;
        }
    }

    //methods

    //1. setup
    public void Setup(Slinky.SlinkyDataSet slinkyDataSet)
    {
        SetupReferences();
        InitialiseComponents(slinkyDataSet);
    }

    //setup slinky reference
    public void SetupMasterReference(SlinkyReferences master)
    {
        Master = master;
    }

    //walk
    public void Walk(Slinky.MovementDirection movementDirection, float strength)
    {
        if (!ControlNode)
        {
            //no node
            return;
        }
        // The force scales linearly with strength. Nothing happens when there is no control node.
        ControlNode.Walk(movementDirection, Master.Data.SlinkyDataSet.WalkForce * strength);
    }

    //idle
    public void Idle()
    {
        if(!ControlNode)
        {
            //no node
            return;
        }
        ControlNode.Idle();
    }

    //rise
    public void Rise()
    {
        if(!ControlNode || !AttachNode)
        {
            //no node
            return;
        }
        ControlNode.Rise(Master.Data.SlinkyDataSet.RiseForce);
    }

    public void GrabStart()
    {
        // While AllowGrab is true, Attach and AttachHinge return at once, so a grabbing slinky
        // never anchors.
        Master.Data.AllowGrab = true;
    }

    public void GrabStop()
    {
        //stop sprite
        if (AttachNode != null)
        {
            AttachNode.transform.localScale = Vector3.one;
        }
        //sprite
        if (ControlNode != null)
        {
            ControlNode.transform.localScale = Vector3.one;
        }

        if (Master.Data.GrabbedObject)
        {
            Master.Data.GrabbedObject.Release(this);
            Master.Data.GrabbedObject = null;
        }

        Master.Data.AllowGrab = false;
    }

    public void Grab()
    {
        //hold sprite
        if(AttachNode != null)
        {
            AttachNode.transform.localScale = Vector3.one;
        }
        //control sprite
        if (ControlNode != null)
        {
            // Enlarges the control node to 1.5 times its size while grabbing; GrabStop sets it
            // back to one.
            ControlNode.transform.localScale = Vector3.one * 1.5f;
        }
    }

    //attach to node
    public void Attach(SlinkyNodeController nodeToAttach)
    {
        // Attaching is refused during the half-second block after the last attach or break-free,
        // and also while grabbing is allowed.
        if (!AllowAttach)
        {
            return;
        }

        if (Master.Data.AllowGrab)
        {
            return;
        }

        if (Master.Data.Picked)
        {
            // Attaching ends a pick-up, which through the Picked setter restores the normal mass
            // on every node.
            Master.Data.Picked = false;
        }

        // With no current anchor, attaching the control node itself hands control to the base node
        // first. The checks below may still replace it.
        if (!AttachNode && nodeToAttach == ControlNode)
        {
            Master.Data.ControlNode = Master.Data.BaseNode;
        }

        Master.Data.AttachNode = nodeToAttach;

        // Control goes to the end opposite the anchor: anchoring the top node makes the base node
        // the control node, and the other way round. Anchoring a middle node leaves the control
        // node unchanged.
        if (AttachNode == TopNode)
        {
            Master.Data.ControlNode = BaseNode;
        }
        else if (AttachNode == BaseNode)
        {
            Master.Data.ControlNode = TopNode;
        }

        //prevent loop
        HingeJoint top = TopNode.GetComponent<HingeJoint>();
        // Any hinge on either end node is removed so only the new anchor holds the slinky. Destroy
        // takes effect at the end of the frame.
        if (top != null)
        {
            Destroy(top);
        }
        HingeJoint bot = BaseNode.GetComponent<HingeJoint>();
        if (bot != null)
        {
            Destroy(bot);
        }

        //if there is a stored force
        if (Master.Data.StoredForce != Vector3.zero && Master.Data.BrokenFree == false)
        {
            // Runs only when a force was stored and the slinky did not break free; after BreakFree
            // the stored force is kept, not cleared. It acts on the control node chosen above.
            UnleashForce();
            Master.Data.StoredForce = Vector3.zero;
        }

        AllowAttach = false;
        Master.Data.BrokenFree = false;

        EnableReattachTimer();


    }
    public void AttachHinge(SlinkyNodeController nodeToHinge, Rigidbody toHinge)
    {
        if (!AllowAttach)
        {
            return;
        }

        if(Master.Data.AllowGrab)
        {
            return;
        }

        if (Master.Data.Picked)
        {
            Master.Data.Picked = false;
        }

        if (!AttachNode && nodeToHinge == ControlNode)
        {
            Master.Data.ControlNode = Master.Data.BaseNode;
        }

        Master.Data.AttachNode = nodeToHinge;

        if (AttachNode == TopNode)
        {
            Master.Data.ControlNode = BaseNode;
        }
        else if (AttachNode == BaseNode)
        {
            Master.Data.ControlNode = TopNode;
        }

        //prevent loop
        HingeJoint top = TopNode.GetComponent<HingeJoint>();
        if (top != null)
        {
            Destroy(top);
        }
        HingeJoint bot = BaseNode.GetComponent<HingeJoint>();
        if (bot != null)
        {
            Destroy(bot);
        }


        //if there is a stored force
        if (Master.Data.StoredForce != Vector3.zero && Master.Data.BrokenFree == false)
        {
            UnleashForce();
            Master.Data.StoredForce = Vector3.zero;
        }

        // The new hinge is added after the end-node hinges were looked up, so it is not among
        // those destroyed. It joins this node to the given body.
        HingeJoint hingeArm = nodeToHinge.gameObject.AddComponent<HingeJoint>();
        hingeArm.connectedBody = toHinge;

        AllowAttach = false;
        Master.Data.BrokenFree = false;

        EnableReattachTimer();

    }

    public void BreakFree()
    {
        HingeJoint top = TopNode.GetComponent<HingeJoint>();
        if (top != null)
        {
            Destroy(top);
        }
        HingeJoint bot = BaseNode.GetComponent<HingeJoint>();
        if (bot != null)
        {
            Destroy(bot);
        }

        // Setting BrokenFree makes the next attach skip releasing any stored force.
        Master.Data.BrokenFree = true;
        Master.Data.AttachNode = null;

        AllowAttach = false;

        EnableReattachTimer();

        // Also resets both node scales, releases any held object and turns grabbing off.
        GrabStop();
    }

    public void PickedUp()
    {
        Master.Data.Picked = true;
    }

    //attach force
    public void StoreForce(Vector3 downForce)
    {
        Master.Data.StoredForce = downForce;
    }

    //unleash force
    public void UnleashForce()
    {
        Vector3 origForce = Master.Data.StoredForce;
        // The vertical part is forced upward: a stored (2, -5, 0) is applied as (2, 5, 0) to the
        // control node.
        Vector3 newForce = new Vector3(origForce.x, Mathf.Abs(origForce.y), origForce.z);

        //if there is a node
        if (ControlNode != null)
        {
            //release control node
            ControlNode.Master.Physics.ApplyForce(newForce);
        }
    }

    //2. private methods

    //assign reference
    private void SetupReferences()
    {
        //assign reference
        GetComponent<SlinkyReferences>().LinkReferences();
        //set flag
        isReferenceSetup = true;
    }

    //setup components
    private void InitialiseComponents(Slinky.SlinkyDataSet slinkyDataSet)
    {
        // Data is initialised before the generator because generating nodes reads
        // Master.Data.Transform and its dataset. Each component is skipped when missing or
        // destroyed.
        if (Master.Data)
        {
            //setup data
            Master.Data.Initialise(slinkyDataSet);
        }
        if (Master.Gen)
        {
            //generate nodes
            Master.Gen.Initialise(slinkyDataSet);
        }
        if (Master.Inputter)
        {
            //setup inputter
            Master.Inputter.Initialise(slinkyDataSet);
        }

        //set flag
        isInitialised = true;
    }

    private void EnableReattachTimer()
    {
        _reattachTimer = 0;
        _reattachTimerEnabled = true;
    }

    private void Update()
    {
        if (!isSetup)
        {
            return;
        }

        //if attachment timer is enabled
        if (_reattachTimerEnabled)
        {
            //if timer is active
            if (_reattachTimer < 0.5f)
            {
                // Accumulates frame time only while set up. Once the total reaches 0.5 seconds,
                // the next frame lifts the attach block.
                _reattachTimer += Time.deltaTime;
            }
            else
            {
                _reattachTimerEnabled = false;
                _reattachTimer = 0;
                //can attach now
                AllowAttach = true;
            }
        }
    }


}
