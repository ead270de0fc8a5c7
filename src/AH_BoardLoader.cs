/*
 * Builds the board at start by loading a fixed list of level prefabs from Resources and
 * instantiating them end to end. Each segment is placed at the running sum of the position and
 * rotation offsets returned by the segments before it, and is registered with the main camera's
 * controller in the same order, so the camera's segment index follows this list.
 */
using System.Collections.Generic;
using UnityEngine;

public class AH_BoardLoader : MonoBehaviour
{
    private AH_Manager boardController;

    private Camera cam;

    /// <summary>
    /// Element 0 is the next spawn position and element 1 the next rotation in Euler degrees; both
    /// start at the origin.
    /// </summary>
    private Vector3[] nextSpawnPos = new Vector3[] { Vector3.zero, Vector3.zero };

    private List<GameObject> boardLevels = new List<GameObject>();

    private void Start()
    {
        cam = Camera.main;

        // List order is both spawn order and camera segment order.
        boardLevels.Add(Resources.Load("GameMode/ArtHiest/Start") as GameObject);
        boardLevels.Add(Resources.Load("GameMode/ArtHiest/LVL1") as GameObject);
        boardLevels.Add(Resources.Load("GameMode/ArtHiest/VasesLevel/Vase_2") as GameObject);
        boardLevels.Add(Resources.Load("GameMode/ArtHiest/VasesLevel/Vase_1") as GameObject);
        boardLevels.Add(Resources.Load("GameMode/ArtHiest/Debug/In") as GameObject);
        boardLevels.Add(Resources.Load("GameMode/ArtHiest/Debug/test") as GameObject);
        boardLevels.Add(Resources.Load("GameMode/ArtHiest/Debug/Out") as GameObject);
        boardLevels.Add(Resources.Load("GameMode/ArtHiest/LVL2") as GameObject);
        boardLevels.Add(Resources.Load("GameMode/ArtHiest/LasersLevel/Laser_1") as GameObject);
        boardLevels.Add(Resources.Load("GameMode/ArtHiest/LasersLevel/Laser_2") as GameObject);

        // Fetched before StartSpawn, because every segment keeps this manager for score reports.
        boardController = GetComponent<AH_Manager>();

        StartSpawn();
    }

    public void StartSpawn()
    {
        float camIndex = 0;
        foreach (GameObject level in boardLevels)
        {
            GameObject createdLevel = Instantiate(level, nextSpawnPos[0], Quaternion.Euler(nextSpawnPos[1].x, nextSpawnPos[1].y, nextSpawnPos[1].z));
            Vector3[] change = createdLevel.GetComponent<AH_AssistantManager>().InitiateLevel(boardController, cam.GetComponent<AH_CamController>(), camIndex);
            // Offsets accumulate; e.g. if the first two segments each return (20, 0, 0), the third
            // spawns at (40, 0, 0).
            nextSpawnPos[0] += change[0];
            nextSpawnPos[1] += change[1];
            camIndex++;
        }
    }

    private void Update()
    {
    }
}
