/*
 * Base for camera follow modes on the camera rig, holding the shared player set, the current
 * segment's target position and rotation, and a coroutine that moves the rig toward that target.
 * InitMotion must run first, since it caches the transform everything else moves. FollowOnX and
 * FollowOnZ skip their frame while transitioning is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class CM_Base : MonoBehaviour
{
    public HashSet<SlinkyController> playerRefs = new HashSet<SlinkyController>();

    public Transform myTrans;

    [SerializeField] private Vector3 myCamRot;

    [SerializeField] private Vector3 myCamOffset;

    public Vector3 refPoint = Vector3.zero;

    [SerializeField] private float transTime;

    public bool transitioning = false;

    private Coroutine myTransition;

    public void InitMotion(HashSet<SlinkyController> playerRefs)
    {
        // Shared by reference with the controller and every other behaviour.
        this.playerRefs = playerRefs;
        myTrans = transform;
    }

    public abstract void Behaviour();

    public void EndAll()
    {
        // Clears the flag even when no coroutine runs, so following can resume.
        transitioning = false;
        if (myTransition == null)
        {
            return;
        }
        StopCoroutine(myTransition);
        myTransition = null;
    }

    public void Transition(Transform refVec)
    {
        print("Transition starting > " + refVec);
        // Taken at call time; later moves of the reference transform don't affect a transition
        // already started.
        refPoint = refVec.position;
        myCamRot = refVec.rotation.eulerAngles;

        // Stops an earlier transition so only one coroutine moves the rig.
        if (myTransition != null)
        {
            StopCoroutine(myTransition);
        }

        transitioning = true;
        myTransition = StartCoroutine("TransitionCamera");
    }

    public void InitialBehaviour(Transform refVec)
    {
        // Sets the target without starting a transition.
        refPoint = refVec.position;
        myCamRot = refVec.rotation.eulerAngles;
    }

    private void ResetMotion()
    {

    }

    private IEnumerator TransitionCamera()
    {
        Vector3 sPos = myTrans.position;
        Vector3 sRot = myTrans.rotation.eulerAngles;
        float endTime = Time.time + transTime;
        while (true)
        {
            // Finishes only within 1 unit of refPoint and 5 degrees of the target angles, then
            // snaps exactly onto both.
            if (Vector3.Distance(myTrans.position, refPoint) < 1)
            {
                if (Quaternion.Angle(myTrans.rotation, Quaternion.Euler(myCamRot)) < 5)
                {
                    myTrans.position = refPoint;
                    myTrans.rotation = Quaternion.Euler(myCamRot);
                    print("Transition ended");
                    transitioning = false;
                    yield break;
                }
            }
            float t = Mathf.Clamp01(1 - (endTime - Time.time) / transTime);
            myTrans.position = Vector3.Lerp(sPos, refPoint, t);
            myTrans.rotation = Quaternion.Lerp(Quaternion.Euler(sRot), Quaternion.Euler(myCamRot), t);
            yield return null;
        }
    }
}
