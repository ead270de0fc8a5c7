/*
 * Sits on each level segment, registering the segment's camera mode, trigger point and camera
 * reference with the camera controller, and forwarding score penalties from its breakables to the
 * manager.
 */
using UnityEngine;

public class AH_AssistantManager : MonoBehaviour
{
    private Transform myTrans;
    private AH_Manager myBoss;

    /// <summary>
    /// Must run before Report, which forwards to the manager set here; only X and Z of camSwitchVec
    /// are passed, and the returned pair is the next segment's position and rotation offset.
    /// </summary>
    public Vector3[] InitiateLevel(AH_Manager newBoss, AH_CamController camControl, float myIndex)
    {
        myTrans = transform;

        myBoss = newBoss;

        camControl.AddBehaviour(myBehave, new Vector2(camSwitchVec.position.x, camSwitchVec.position.z), camReferencePoint, myIndex);
        return new Vector3[] { positionChange, rotationChange };
    }

    public void Report(int playerID, float cost)
    {
        myBoss.Report(playerID, cost);
    }

    [SerializeField] private Vector3 positionChange;
    [SerializeField] private Vector3 rotationChange;
    [SerializeField] private Transform camReferencePoint;
    [SerializeField] private AH_CamController.CamBehvaiour myBehave;
    [SerializeField] private Transform camSwitchVec;
}
