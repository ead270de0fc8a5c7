/*
 * Drives the camera through a chain of per-segment behaviours: each level registers a follow mode,
 * an XZ trigger point and a reference transform, and Update runs the current behaviour's follow
 * step each frame. When the camera's own XZ position passes the next segment's trigger it ends the
 * current behaviour and transitions to the next; passing back over the current trigger returns to
 * the previous one. Update indexes the list, so at least one segment must be registered before it
 * runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class AH_CamController : MonoBehaviour
{
    public enum CamBehvaiour { FoX, FoZ }
    public enum MoveAxis  { Left, Right, Up, Down}

    /// <summary>
    /// Index 0 serves FoX segments and index 1 FoZ segments, so the array needs at least two
    /// entries.
    /// </summary>
    [SerializeField] private CM_Base[] behaviours;

    private List<BehaviourChecks> checks = new List<BehaviourChecks>();

    private Transform myTrans;
    private int currentIndex = 0;

    private bool firstInitialised = false;

    // Use this for initialization
    void Start()
    {
        myTrans = transform;
        // Every behaviour shares the SlinkyControllers present at Start; ones created later are
        // not followed.
        HashSet<SlinkyController> playerRefs = new HashSet<SlinkyController>(FindObjectsOfType<SlinkyController>());
        for (int i = 0; i < behaviours.Length; i++)
        {
            behaviours[i].InitMotion(playerRefs);
        }
    }

    public void AddBehaviour(CamBehvaiour behave, Vector2 xzPos, Transform camRef, float indexNumb)
    {
        CM_Base newBehaviour;

        switch (behave)
        {
            case CamBehvaiour.FoX:
                newBehaviour = behaviours[0];
                break;
            case CamBehvaiour.FoZ:
                newBehaviour = behaviours[1];
                break;
            default:
                newBehaviour = behaviours[0];
                break;
        }
        checks.Add(new BehaviourChecks(xzPos, newBehaviour, camRef, indexNumb));
        // Only the first registered segment sets the initial camera reference; later segments set
        // theirs through Transition when reached.
        if(firstInitialised == false)
        {
            firstInitialised = true;
            checks[0].myBehvaiour.InitialBehaviour(camRef);
        }
    }

    public void Order()
    {
    }

    private void Update()
    {
        // The follow step runs before the trigger checks, so a switch takes effect in the next
        // frame.
        checks[currentIndex].RunBehaviour();
        if (currentIndex + 1 < checks.Count)
        {
            // Uses the camera's position; e.g. with the next trigger at (10, 5), a camera at (8,
            // 3) is below on both axes and advances.
            if (checks[currentIndex + 1].withinArea(true, new Vector2(myTrans.position.x, myTrans.position.z)))
            {
                checks[currentIndex].myBehvaiour.EndAll();
                currentIndex++;
                checks[currentIndex].myBehvaiour.Transition(checks[currentIndex].camRefVec);
            }
        }
        if (currentIndex - 1 >= 0)
        {
            // After an advance this tests the trigger just passed with the opposite comparison, so
            // the index cannot bounce back in the same frame.
            if (checks[currentIndex].withinArea(false, new Vector2(myTrans.position.x, myTrans.position.z)))
            {
                checks[currentIndex].myBehvaiour.EndAll();
                currentIndex--;
                checks[currentIndex].myBehvaiour.Transition(checks[currentIndex].camRefVec);
            }
        }
    }
}

public class BehaviourChecks
{
    /// <summary>
    /// Holds world X and Z in its x and y.
    /// </summary>
    public Vector2 triggerVec;
    public Transform camRefVec;
    public CM_Base myBehvaiour;
    public float indexNumb;

    public BehaviourChecks(Vector2 trig, CM_Base behav, Transform camRef, float indxNmb)
    {
        triggerVec = trig;
        myBehvaiour = behav;
        camRefVec = camRef;
        indexNumb = indxNmb;
    }

    public void RunBehaviour()
    {
        myBehvaiour.Behaviour();
    }

    /// <summary>
    /// True when the point is below the trigger on both axes (next) or above on both (previous);
    /// mixed or equal coordinates match neither.
    /// </summary>
    public bool withinArea(bool nextInList, Vector2 myValue)
    {
        if (nextInList == true)
        {
            if (myValue.x < triggerVec.x && myValue.y < triggerVec.y)
            {
                return true;
            }
        }
        else if (myValue.x > triggerVec.x && myValue.y > triggerVec.y)
        {
            Debug.Log("True!");
            return true;
        }
        return false;
    }
}
