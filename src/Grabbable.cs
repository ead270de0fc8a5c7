/*
 * Attaches the object to slinkies with one HingeJoint per grabbing SlinkyController, kept in
 * hinges so Release can find and destroy it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class Grabbable : MonoBehaviour
{
    public Dictionary<SlinkyController, HingeJoint> hinges = new Dictionary<SlinkyController, HingeJoint>();

    public void Release(SlinkyController slinky)
    {
        Destroy(hinges[slinky]);
        hinges.Remove(slinky);
    }
    public void Grab(SlinkyController slinky, Rigidbody rigid)
    {
        var hingeJoint = gameObject.AddComponent<HingeJoint>();
        hingeJoint.connectedBody = rigid;
        hingeJoint.useLimits = true;

        // Add throws if this slinky already holds the object and has not released it.
        hinges.Add(slinky, hingeJoint);
    }
}
