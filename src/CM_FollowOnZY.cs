/*
 * Follows the players in height and depth: the rig takes Y and Z from a player's midpoint plus an
 * offset and keeps its own X. When that height reaches maxYPos, Y is held at the cap and the X
 * rotation becomes the overshoot times maxXRot. Unlike the other modes it does not pause during
 * transitions.
 */
using UnityEngine;

public class CM_FollowOnZY : CM_Base
{
    [SerializeField] private float maxXPos;
    [SerializeField] private float maxYPos;
    [SerializeField] private Vector3 offSet;
    [SerializeField] private Vector3 baseRotation;
    [SerializeField] private float maxXRot;

    public override void Behaviour()
    {
        float yPos = 0, zPos = 0, xRot = baseRotation.x;

        foreach (SlinkyController slinky in playerRefs)
        {
            Vector3 otherSlinkyLocation = Vector3.zero;
            if (slinky.AttachNode != null)
            {
                otherSlinkyLocation = slinky.AttachNode.transform.position;
            }
            else
            {
                otherSlinkyLocation = slinky.ControlNode.transform.position;
            }
            // Overwritten on each pass, so only the last player enumerated is followed; with no
            // players both stay 0.
            yPos = (slinky.ControlNode.transform.position.y + otherSlinkyLocation.y) / 2;
            zPos = (slinky.ControlNode.transform.position.z + otherSlinkyLocation.z) / 2;
        }
        if(yPos >= maxYPos)
        {
            // E.g. maxYPos 5, yPos 6, maxXRot 10: overshoot -1 gives xRot -10, replacing
            // baseRotation.x, and Y is held at 5.
            float maxXValue = maxYPos - yPos;
            yPos = maxYPos;
            maxXValue *= (maxXRot);
            xRot = maxXValue;
        }
        myTrans.position = new Vector3(myTrans.position.x, yPos + offSet.y, zPos + offSet.z);
        myTrans.rotation = Quaternion.Euler(xRot, baseRotation.y, baseRotation.z);
    }
}
