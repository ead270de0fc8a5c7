using UnityEngine;
using UnityEngine.UI;

public class TeamAssign : MonoBehaviour
{
    [SerializeField]
    GameObject refLeft, refRight,player1,player2,player3,player4;

    Team[] teams;

    GameObject[] players;

    [SerializeField]
    float[] positions;
    bool[] playerReady;
    void Start()
    {
        positions = new float[] {refLeft.GetComponent<RectTransform>().position.x, player1.GetComponent<RectTransform>().position.x, refRight.GetComponent<RectTransform>().position.x };

        players = new GameObject[] { player1, player2, player3, player4 };

        teams = new Team[] { Team.NoTeam, Team.NoTeam, Team.NoTeam, Team.NoTeam };

        int i = 0;
        foreach (bool b in Data.inst.isPlayersPlaying())
        {
            players[i].SetActive(b);
            i++;
        }

        // Indexed by player number; a player who isn't playing counts as ready.
        playerReady = new bool[players.Length];
        for (int p = 0; p < players.Length; p++)
        {
            playerReady[p] = !players[p].activeSelf;
        }
    }

    void Update()
    {
        for (int p = 0; p < players.Length; p++)
        {
            if (!players[p].activeSelf)
                continue;
            if(InputManager.GetKeyDown(InputType.Right,p))
            {
                MovePlayer(p, 1);
            }
            if (InputManager.GetKeyDown(InputType.Left, p))
            {
                MovePlayer(p, -1);
            }
            if (InputManager.GetKeyDown(InputType.A, p))
            {
                ReadyUp(p);
            }
        }
    }
    /// <summary>
    /// Sets a player as ready or not ready
    /// </summary>
    /// <param name="playerID">player number</param>
    void ReadyUp(int playerID)
    {
        if (teams[playerID] != Team.NoTeam)
        {
            playerReady[playerID] = !playerReady[playerID];
        }

        if (playerReady[playerID])
            CheckIfAllReady();
    }

    /// <summary>
    /// Checks if everyone is ready
    /// </summary>
    void CheckIfAllReady()
    {
        print("checking " + playerReady.Length);
        foreach (bool b in playerReady)
        {
            if (!b)
            {
                print("Nope");
                return;
            }
        }

        print("EVERYONE IS READY!");
        EveryoneReady();


    }
    /// <summary>
    /// Moves a players in certain directions if allowed
    /// </summary>
    /// <param name="playerID">player number</param>
    /// <param name="direction"> direction +,- +(right or up) -(left or down)</param>
    void MovePlayer(int playerID, int direction)
    {
        // checks if the move is allowed and player is not ready
        if ((teams[playerID] == Team.Right && direction > 0) ||
            (teams[playerID] == Team.Left && direction < 0) ||
            playerReady[playerID])
            return;

        //moves the player in certail horizontal or verticle directions
        teams[playerID] += direction;

        players[playerID].GetComponent<RectTransform>().position = new Vector3(positions[((int)teams[playerID])] , players[playerID].GetComponent<RectTransform>().position.y);
    }
    /// <summary>
    /// if everyone has completed the team setup start next scene
    /// </summary>
    void EveryoneReady()
    {
        Data.inst.playerTeams = teams;
    }

    
}
