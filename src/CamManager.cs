/*
 * Sets up one player's camera and drives it. InitiateManager places the viewport as one vertical
 * strip and hands the player to the CM_Base behaviour. Update then calls that behaviour every
 * frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class CamManager : MonoBehaviour
{
    Transform myTrans;
    [SerializeField] Camera me;
    [SerializeField] CM_Base myBehaviour;

    void Start()
    {
        myTrans = transform;
    }

    public void InitiateManager(SlinkyController controller, float slinkyNumbers, int myIndex) {
        float camWidth = 1;
        // 2 players give width 0.5, 3 give 0.3333 and 4 give 0.24. Any other count, including 1,
        // keeps the full width.
        switch ((int)slinkyNumbers)
        {
            case 2:
                camWidth =  0.5f;
                break;
            case 3:
                camWidth = 0.3333f;
                break;
            case 4:
                camWidth = 0.24f;
                break;
            default:
                break;
        }
        // The rect uses normalized viewport units. For example, 4 players at index 3 give x 0.72,
        // width 0.24 and full height.
        me.rect = new Rect(myIndex * camWidth, 0, camWidth, 1);
        myBehaviour.InitMotion(new HashSet<SlinkyController>() { controller });
    }

    void Update()
    {
        myBehaviour.Behaviour();
    }

    public void FailStateReacher() {
    }
    
}
