using UnityEngine;
using Slinky;

[RequireComponent(typeof(SlinkyReferences))]
public class SlinkyGenerator : MonoBehaviour
{
    //master
    private SlinkyReferences _master;

    //flags
    private bool _isReferenceSetup;
    private bool _isInitialised;

    //variables
    [Header("Objects")]
    public GameObject SlinkyNodePrefab;

    //properties
    public SlinkyReferences Master {
        get {
            return _master;
        }
        set {
            _master = value;
        }
    }

    public bool isSetup{
        get {
            return _isReferenceSetup && _isInitialised;
        }
    }

    public bool isReferenceSetup{
        set {
            _isReferenceSetup = value;
        }
    }


    public bool isInitialised{
        set {
            _isInitialised = value;
        }
    }

    //methods

    //setup slinky reference
    public void SetupMasterReference(SlinkyReferences master)
    {
        Master = master;
        //set flag
        isReferenceSetup = true;
    }

    //initialisation
    public void Initialise(Slinky.SlinkyDataSet slinkyDataSet)
    {
        //generate nodes
        for (int i = 0; i < slinkyDataSet.Rings; i++)
        {
            //spawn node
            GameObject node = Instantiate(SlinkyNodePrefab, Master.Data.Transform);

            //create reference for node
            node.GetComponent<SlinkyNodeReferences>().SetupMasterReference(Master);
            //config controller
            node.GetComponent<SlinkyNodeController>().Setup(i, slinkyDataSet);

            //move to relative position
            node.SetLocalPosition(NodeLocalPosition(i));
            //assign reference to list
            Master.Data.SlinkyNodes.Add(node.GetComponent<SlinkyNodeController>());
        }

        //config rigid bodies
        foreach (SlinkyNodeController node in Master.Data.SlinkyNodes)
        {
            //find index of node
            int index = Master.Data.SlinkyNodes.IndexOf(node);
            //attach rigid body to next node
            node.SetupNextBody(index - 1);
            //setup hinge springs
            node.SetupHingeSpring();
        }

        //assign important nodes to data
        Master.Data.BaseNode = Master.Data.SlinkyNodes.GetFirstNode();
        Master.Data.TopNode = Master.Data.SlinkyNodes.GetLastNode();
        //player controls top node
        Master.Data.ControlNode = Master.Data.SlinkyNodes.GetLastNode();

        //set flag
        isInitialised = true;
    }

    void Update()
    {
        //update checks
        if (!isSetup)
        {
            return;
        }

    }

    //get node's local position
    private Vector3 NodeLocalPosition(int nodeID)
    {
        Vector3 localPos = Vector3.zero;
        localPos.y = nodeID * Master.Data.SlinkyDataSet.Extension.Top();

        return localPos;
    }




}
