/*
 * Gives each SlinkyController in the scene its own camera. At Start it collects all of them,
 * reverses their order and passes each one, with the player count, to the CamManager at the same
 * index.
 */
using UnityEngine;

public class CamController : MonoBehaviour
{
    [SerializeField] CamManager[] cameras = new CamManager[4];
    SlinkyController[] players = new SlinkyController[4];

    void Start() {
        AssignSlinkys(FindObjectsOfType<SlinkyController>());
    }

    public void AssignSlinkys(SlinkyController[] data){
        players = data;
        System.Array.Reverse(players);
        float playersNumb = players.Length;
        for (int i = 0; i < players.Length; i++)
        {
            // Player i gets camera i and the i-th horizontal screen slot, so cameras needs at
            // least as many entries as there are players.
            cameras[i].InitiateManager(players[i], playersNumb, i);
        }

    }

    void CamNotOn(int camIndex) {
        cameras[camIndex].enabled = false;
        CamCalculations();
    }

    void CamCalculations() {
        
    }

}
