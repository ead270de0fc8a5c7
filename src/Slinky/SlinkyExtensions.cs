using System.Collections.Generic;
using UnityEngine;
using Slinky;

namespace Slinky
{
    public static class SlinkyExtensions
    {
        //get the first node
        public static SlinkyNodeController GetFirstNode(this List<SlinkyNodeController> slinkyNodes)
        {
            return slinkyNodes[0];
        }
        //get the last node
        public static SlinkyNodeController GetLastNode(this List<SlinkyNodeController> slinkyNodes)
        {
            return slinkyNodes[slinkyNodes.Count - 1];
        }
        //get the first node index
        public static int GetFirstNodeIndex(this List<SlinkyNodeController> slinkyNodes)
        {
            return 0;
        }
        //get the last node index
        public static int GetLastNodeIndex(this List<SlinkyNodeController> slinkyNodes)
        {
            return slinkyNodes.Count - 1;
        }
        //check if index is first
        public static bool isFirstNodeIndex(this List<SlinkyNodeController> slinkyNodes, int nodeID)
        {
            return (nodeID == slinkyNodes.GetFirstNodeIndex());
        }
        //check if index is last
        public static bool isLastNodeIndex(this List<SlinkyNodeController> slinkyNodes, int nodeID)
        {
            return (nodeID == slinkyNodes.GetLastNodeIndex());
        }

        //change set parent of game object
        public static void SetParent(this GameObject obj, Transform parent)
        {
            obj.transform.parent = parent;
        }

        //change local position of game object
        public static void SetLocalPosition(this GameObject obj, Vector3 localPos)
        {
            obj.transform.localPosition = localPos;
        }

        //get the top of a range
        public static float Top(this Vector2 range)
        {
            return range.y;
        }

        //get the bottom of a range
        public static float Bottom(this Vector2 range)
        {
            return range.x;
        }
        
        //check if index is out of range of node array
        public static bool isOutOfRange(this List<SlinkyNodeController> slinkyNodes, int nextNodeID)
        {
            return (nextNodeID > slinkyNodes.Count - 1 || nextNodeID < 0);
        }

        //check if the collider is a surface
        public static bool isSurface(this GameObject coll)
        {
            return (coll.tag == "Surface");
        }

        //check if the collider is a horizontal surface
        public static bool isHSurface(this GameObject coll)
        {
            return (coll.tag == "HSurface");
        }

        //check if the raycast is surface
        public static bool isSurface(this RaycastHit hit)
        {
            return (hit.transform.gameObject.tag == "Surface");
        }

        //check if the collider is a Slinky
        public static bool isSlinky(this GameObject coll)
        {
            return (coll.tag == "Slinky");
        }

        //check if the grabbable is a Slinky
        public static bool isSlinky(this Grabbable grab)
        {
            return (grab.tag == "Slinky");
        }

        //check if the raycast is a Slinky
        public static bool isSlinky(this RaycastHit hit)
        {
            return (hit.transform.gameObject.tag == "Slinky");
        }

        //check if the collider is a Grabbable
        public static bool isGrabbable(this GameObject coll)
        {
            return (coll.layer == LayerMask.NameToLayer("Grabbable"));
        }

        //check if the raycast is a Grabbable
        public static bool isGrabbable(this RaycastHit hit)
        {
            return (hit.transform.gameObject.layer == LayerMask.NameToLayer("Grabbable"));
        }

        //get the rigidbody of a collision
        public static Rigidbody Rigid(this Collision coll)
        {
            return coll.gameObject.GetComponent<Rigidbody>();
        }

        //get the rigidbody of a transform
        public static Rigidbody Rigid(this Transform transform)
        {
            return transform.GetComponent<Rigidbody>();
        }

        //get the physics reference of a slinky node controller
        public static SlinkyNodePhysics Physics(this SlinkyNodeController slinkyNodeController)
        {
            return slinkyNodeController.Master.Physics;
        }

        //check if transform is apart by a value from another transform
        public static bool isApart(this Transform transform, Transform transform2, float distance)
        {
            //if distance is greater than
            return Vector3.Distance(transform.localPosition, transform2.localPosition) > distance;
        }

        //check if vector is within a certain angle of another vector
        public static bool AngleIsWithin(this Vector3 v1, float degrees, Vector3 v2)
        {
            //if angle is within
            return Vector3.Angle(v1, v2) < degrees;
        }
    }
}
