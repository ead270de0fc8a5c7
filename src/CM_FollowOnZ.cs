/*
 * Follows the players along world Z: the rig's Z becomes the average of the players' midpoint Z
 * plus zOffset, while X and Y stay at the segment reference point, forced to negative X and
 * positive Y. Frames during a transition are skipped.
 */
using UnityEngine;

public class CM_FollowOnZ : CM_Base
{
    [SerializeField] private float minDist;
    [SerializeField] private float maxDist;
    [SerializeField] private float zOffset;

    public override void Behaviour()
    {
        if (transitioning == true)
        {
            return;
        }
        float averageZ = 0, dist = 0;
        Vector3 min = Vector3.zero;
        float minVal = float.MaxValue;
        Vector3 max = Vector3.zero;
        float maxVal = float.MinValue;
        foreach (SlinkyController slinky in playerRefs)
        {
            // A player's point is the midpoint of control and attach nodes, or the control node
            // alone when nothing is attached.
            Vector3 otherSlinkyLocation = Vector3.zero;
            if (slinky.AttachNode != null)
            {
                otherSlinkyLocation = slinky.AttachNode.transform.position;
            }
            else
            {
                otherSlinkyLocation = slinky.ControlNode.transform.position;
            }
            float zpos = (slinky.ControlNode.transform.position.z + otherSlinkyLocation.z) / 2;
            averageZ += zpos;
            if (zpos > maxVal)
            {
                maxVal = zpos;
                if (slinky.AttachNode != null)
                {
                    max = (slinky.ControlNode.transform.position + slinky.AttachNode.transform.position) / 2;
                }
                else
                {
                    max = (slinky.ControlNode.transform.position);
                }
            }
            if (zpos < minVal)
            {
                minVal = zpos;
                if (slinky.AttachNode != null)
                {
                    min = (slinky.ControlNode.transform.position + slinky.AttachNode.transform.position) / 2;
                }
                else
                {
                    min = (slinky.ControlNode.transform.position);
                }
            }
        }
        dist = Vector3.Distance(min, max);
        dist = Mathf.Clamp(dist, minDist, maxDist);
        // E.g. midpoint Z values 4 and 10 with zOffset -3 give 7 - 3 = 4; an empty player set
        // gives NaN.
        averageZ = averageZ / playerRefs.Count + zOffset;
        // refPoint comes from InitialBehaviour or Transition; e.g. a reference at (5, 6, 0) puts
        // the rig at X -5, Y 6.
        myTrans.position = new Vector3(-Mathf.Abs(refPoint.x), Mathf.Abs(refPoint.y), averageZ);
    }
}
