/*
 * Detects grabs: any collision while this object has a Joint marks it grabbed, and Update then
 * calls OnGrab every frame, or OffGrab otherwise, for subclasses to override. Exit clears the flag
 * only when no joint is cached or the cached one has been destroyed, since a destroyed Unity
 * object compares equal to null.
 */
using UnityEngine;
public class Base_GrabTrigger : MonoBehaviour
{
    private Joint _myJoint;
    public bool _grabbed;

    private void Update()
    {
        if (_grabbed)
            OnGrab();
        else
            OffGrab();
    }

    void OnCollisionEnter(Collision collision)
    {
        if(GetComponent<Joint>() != null)
        {
            
            _myJoint = GetComponent<Joint>();
            

            _grabbed = true;
        }

    }
    void OnCollisionExit(Collision collision)
    {
        if(_myJoint == null)
        {
            _grabbed = false;
        }
    }
    public virtual void OnGrab()
    {

    }

    public virtual void OffGrab()
    {

    }
}
