/*
 * Places a costume object on one node of a slinky, picking the node from costumeHeight as a
 * percentage along the node list. Setup must run once, after the slinky's nodes exist. It caches
 * the first child and dispatches on attachMode. DIRECT leaves the costume parented to the node.
 * STIFF and SPRINGY move it onto the node, detach it, and join its first child to the node's
 * rigidbody with a fixed or hinge joint. FLOATY only moves it there.
 */
using System;
using UnityEngine;

public class CostumeController : MonoBehaviour
{
    public enum AttachMode {DIRECT, STIFF, SPRINGY, FLOATY};

    //attach info
    [Range(0f, 100f)]
    public float costumeHeight;
    public AttachMode attachMode;

    //attachment methods
    private SlinkyNodeController slinkyNode;
    private Rigidbody rigid;
    private FixedJoint fixedJoint;
    private HingeJoint hingeJoint;
    private MeshCollider collider;

    //base object
    private Transform child;

    //snap to slinky
    public void Setup(SlinkyController slinky)
    {
        // The first child receives the collider, rigidbody and joint in STIFF and SPRINGY, so the
        // costume needs at least one child. An attachMode outside the four cases attaches nothing.
        child = transform.GetChild(0);

        switch (attachMode)
        {
            case AttachMode.DIRECT:
                AttachDirect(slinky);
                break;
            case AttachMode.STIFF:
                AttachStiff(slinky);
                break;
            case AttachMode.SPRINGY:
                AttachSpringy(slinky);
                break;
            case AttachMode.FLOATY:
                AttachFloat(slinky);
                break;
        }
    }

    private void AttachDirect(SlinkyController slinky)
    {
        // Maps 0–100 onto node indices and truncates. With 11 nodes and costumeHeight 50, (10 /
        // 100) × 50 = 5, so node 5 is chosen, and 100 gives the last node. The node list must not
        // be empty.
        int index = (int)((slinky.SlinkyNodes.Count - 1) / 100f * costumeHeight);
        //attach to node
        slinkyNode = slinky.SlinkyNodes[index];

        //adjust position
        transform.parent = slinkyNode.transform;
        transform.localPosition = Vector3.zero;
    }

    private void AttachStiff(SlinkyController slinky)
    {
        int index = (int)((slinky.SlinkyNodes.Count - 1) / 100f * costumeHeight);
        //attach to node
        slinkyNode = slinky.SlinkyNodes[index];

        //adjust position
        transform.parent = slinkyNode.transform;
        transform.localPosition = Vector3.zero;
        // Parenting and then zeroing the local position puts the costume exactly on the node.
        // Clearing the parent keeps that world position but removes the costume from the node's
        // hierarchy, so only the joint added below ties them together.
        transform.parent = null;

        //attach collider
        collider = child.gameObject.AddComponent<MeshCollider>();
        // Unity only lets a non-kinematic Rigidbody use a MeshCollider that is convex, so this
        // must be set before the body is added.
        collider.convex = true;

        //attach rigid
        rigid = child.gameObject.AddComponent<Rigidbody>();

        //attach joint
        fixedJoint = child.gameObject.AddComponent<FixedJoint>();
        fixedJoint.connectedBody = slinky.SlinkyNodes[index].Master.Physics.Rigid;
    }

    private void AttachSpringy(SlinkyController slinky)
    {
        int index = (int)((slinky.SlinkyNodes.Count - 1) / 100f * costumeHeight);
        //attach to node
        slinkyNode = slinky.SlinkyNodes[index];

        //adjust position
        transform.parent = slinkyNode.transform;
        transform.localPosition = Vector3.zero;
        transform.parent = null;

        //attach collider
        collider = child.gameObject.AddComponent<MeshCollider>();
        collider.convex = true;

        //attach rigid
        rigid = child.gameObject.AddComponent<Rigidbody>();

        //attach joint
        hingeJoint = child.gameObject.AddComponent<HingeJoint>();
        hingeJoint.connectedBody = slinky.SlinkyNodes[index].Master.Physics.Rigid;
    }

    private void AttachFloat(SlinkyController slinky)
    {
        int index = (int)((slinky.SlinkyNodes.Count - 1) / 100f * costumeHeight);
        //attach to node
        slinkyNode = slinky.SlinkyNodes[index];
        transform.parent = slinkyNode.transform;
        transform.localPosition = Vector3.zero;
        transform.parent = null;
    }

    private void Update()
    {
        if(attachMode == AttachMode.FLOATY)
        {

        }
    }
}
