/*
 * Follows the players along world X: the rig's X becomes the average of the players' midpoint X,
 * while its height and depth come from the segment reference point rescaled by the Z spread
 * between the front-most and back-most players, clamped to minDist and maxDist. Frames during a
 * transition are skipped.
 */
using UnityEngine;

public class CM_FollowOnX : CM_Base
{
    [SerializeField] private float minDist;
    [SerializeField] private float maxDist;

    public override void Behaviour()
    {
        if (transitioning == true)
        {
            return;
        }
        float averageX = 0, dist = 0;
        Vector3 min = Vector3.zero;
        float minVal = float.MaxValue;
        Vector3 max = Vector3.zero;
        float maxVal = float.MinValue;

        // X is left out of the normalisation below.
        refPoint.x = 0;


        foreach (SlinkyController slinky in playerRefs)
        {
            Vector3 otherSlinkyLocation = Vector3.zero;
            // A player's point is the midpoint of control and attach nodes, or the control node
            // alone when nothing is attached.
            if (slinky.AttachNode != null)
            {
                otherSlinkyLocation = slinky.AttachNode.transform.position;
            }
            else
            {
                otherSlinkyLocation = slinky.ControlNode.transform.position;
            }

            float xpos = (slinky.ControlNode.transform.position.x + otherSlinkyLocation.x) / 2;
            averageX += xpos;
            float zpos = (slinky.ControlNode.transform.position.z + otherSlinkyLocation.z) / 2;
            // Tracks the players with the largest and smallest midpoint Z; their separation sets
            // dist.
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
        // E.g. with limits 2 and 8, players 12 apart use 8 and players 1 apart use 2.
        dist = Mathf.Clamp(dist, minDist, maxDist);
        Vector3 lockValue = refPoint;
        // E.g. rig X 0, refPoint (0, 6, -8), dist 5: normalised (0, 0.6, -0.8) times 5 is (0, 3,
        // -4), plus (0, 6, -8) gives height 9 and Z -12.
        lockValue = lockValue.normalized * dist;
        lockValue += new Vector3(0, refPoint.y, refPoint.z);

        // An empty player set gives 0/0, so X becomes NaN.
        averageX /= playerRefs.Count;
        // Abs and negation keep the rig above the ground plane and on the negative-Z side whatever
        // refPoint's signs.
        myTrans.position = new Vector3(averageX, Mathf.Abs(lockValue.y), -Mathf.Abs(lockValue.z));
    }
}
