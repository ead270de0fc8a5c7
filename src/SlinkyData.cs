/*
 * Holds the runtime state shared by a slinky's components: the node list, the top, base, control
 * and attach nodes, the grab and pick flags, a stored force and the dataset. Some setters do more
 * than store. Assigning the control or attach node recolours that node, and assigning Picked
 * changes the mass of every node. SetupMasterReference and Initialise each set one flag, and
 * isSetup needs both.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SlinkyReferences))]
public class SlinkyData : MonoBehaviour
{
    //master
    private SlinkyReferences _master;

    //flags
    private bool _isReferenceSetup;
    private bool _isInitialised;

    //variables
    private Slinky.SlinkyDataSet _slinkyDataSet;
    /// <summary>
    /// Cached by Initialise. The generator parents new nodes under it.
    /// </summary>
    private Transform _transform;

    // flags
    private bool _allowGrab;
    private Grabbable _grabbedObject;
    private int _playerID;
    private float _speed;
    private Vector2 _extension;
    private float _walkForce;
    private float _riseForce;
    private float _damper;
    /// <summary>
    /// Created empty and filled by the generator in spawn order, so the base node is first and the
    /// top node is last.
    /// </summary>
    private List<SlinkyNodeController> _slinkyNodes = new List<SlinkyNodeController>();
    private SlinkyNodeController _topNode;
    private SlinkyNodeController _baseNode;
    private SlinkyNodeController _controlNode;
    private SlinkyNodeController _attachNode;
    private bool _picked;
    private Vector3 _storedForce;
    /// <summary>
    /// Starts true, so the first attach after setup does not release a stored force.
    /// </summary>
    private bool _brokenFree = true;

    public List<SlinkyNodeController> SlinkyNodes {
        get {
            return _slinkyNodes;
        }
        set {
            _slinkyNodes = value;
        }
    }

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

    public Slinky.SlinkyDataSet SlinkyDataSet {
        get {
            return _slinkyDataSet;
        }
        set {
            _slinkyDataSet = value;
        }
    }

    public Transform Transform {
        get {
            return _transform;
        }
        set {
            _transform = value;
        }
    }

    public SlinkyNodeController TopNode {
        get {
            return _topNode;
        }
        set {
            _topNode = value;
        }
    }

    public SlinkyNodeController BaseNode {
        get {
            return _baseNode;
        }
        set {
            _baseNode = value;
        }
    }

    public SlinkyNodeController ControlNode {
        get {
            return _controlNode;
        }
        set {
            _controlNode = value;
            // Paints the new control node red through its first child's Renderer, so the value
            // must be non-null and have such a child.
            _controlNode.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.red;
        }
    }

    public SlinkyNodeController AttachNode {
        get {
            return _attachNode;
        }
        set {
            _attachNode = value;
            // Null is allowed here because BreakFree clears the attach node. Otherwise the anchor
            // is painted cyan.
            if (value != null)
            {
                _attachNode.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.cyan;
            }
        }
    }

    public bool BrokenFree {
        get {
            return _brokenFree;
        }
        set {
            _brokenFree = value;
        }
    }

    public bool AllowGrab {
        get {
            return _allowGrab;
        }
        set {
            _allowGrab = value;
        }
    }

    public Grabbable GrabbedObject {
        get {
            return _grabbedObject;
        }
        set {
            _grabbedObject = value;
        }
    }

    public bool Picked{
        get{
            return _picked;
        }
        set{
            _picked = value;
            foreach(SlinkyNodeController node in SlinkyNodes)
            {
                // Needs SlinkyDataSet assigned first. Each node gets MassPicked while picked and
                // Mass otherwise, and an empty node list changes nothing.
                node.Master.Physics.SetWeight(_picked ? SlinkyDataSet.MassPicked : SlinkyDataSet.Mass);
            }
        }
    }

    public Vector3 StoredForce {
        get {
            return _storedForce;
        }
        set {
            _storedForce = value;
        }
    }

    //methods

    //setup slinky reference
    public void SetupMasterReference(SlinkyReferences master)
    {
        // Sets only the reference flag. Initialise must still run before isSetup is true.
        Master = master;
        //set flag
        isReferenceSetup = true;
    }

    //initialisation
    public void Initialise(Slinky.SlinkyDataSet slinkySetupData)
    {
        //assign ref
        SlinkyDataSet = slinkySetupData;

        Transform = transform;

        //set flag
        isInitialised = true;
    }

    private void Update()
    {
        //update checks
        if (!isSetup)
        {
            return;
        }
    }


}
