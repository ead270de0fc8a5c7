/*
 * Runs the escalator race. During warm-up every escalator ramps up to escSpeedMin. After that,
 * each frame sets each playing player's escalator speed from that player's distance to winPoint
 * along z. Every shuntTimerIncrement seconds a shunt picks escalators from the summed distances
 * and drives them at escSpeedMax*shuntIntensity, or stops them all, for shuntTime seconds.
 * Players, escalators and all per-player arrays share slot indices 0–3, and intToWin marks which
 * slots still race.
 */
using UnityEngine;
using System.Collections.Generic;

public class Esc_BoardController : MonoBehaviour
{
    /// <summary>
    /// False is 0, so a newly allocated ShuntVal[4] means no shunt on any slot.
    /// </summary>
    enum ShuntVal { False = 0, Down = 1, Stop = 2, WarmUp = 3 }

    bool shunting = false;

    [SerializeField] float warmUpTime;
    bool warmingUp = true;

    [SerializeField] CamController camGuy;
    float startTime;

    [SerializeField] float escSpeedMin;
    [SerializeField] float escSpeedMax;

    [SerializeField] Transform winPoint;
    [SerializeField] Transform losePoint;
    [SerializeField] Transform speedZoneStart;

    [SerializeField] float shuntTime;
    [SerializeField] float shuntIntensity;
    [SerializeField] float shuntTimerIncrement;

    ShuntVal[] playerShunted = new ShuntVal[4];
    float[] playerDist = new float[4];


    float[] EscSpeed = new float[4];
    bool[] intToWin = new bool[4];
    SlinkyController[] players = new SlinkyController[4];

    [SerializeField]  Escalator[] escalators = new Escalator[4];

    void Start() {
        startTime = Time.time;
        List <SlinkyController> playerControllers = new List<SlinkyController>(FindObjectsOfType<SlinkyController>());

        for (int i = 0; i < playerControllers.Count; i++)
        {
            // PlayerID counts from 1, so subtracting 1 gives the slot index used by players and
            // escalators.
            int id = playerControllers[i].Master.Data.SlinkyDataSet.PlayerID - 1;
            players[id] = playerControllers[i];
        }

        // For slots that are not playing, the escalator is deactivated. Update also skips these
        // slots.
        intToWin = Data.inst.isPlayersPlaying();

        for (int i = 0; i < intToWin.Length; i++)
        {
            if (!intToWin[i]) escalators[i].gameObject.SetActive(false);
        }
    }

    void Update() {

        if (warmingUp) {
            if (Time.time - startTime >= warmUpTime) {
                warmingUp = false;
            }
            else {
                // Speed grows linearly with the time since the race's start. For example, with
                // warmUpTime 4 and escSpeedMin 2, 1 second after the start gives speed 0.5.
                float currentEscSpeed = (Time.time - startTime) / warmUpTime * escSpeedMin;
                foreach (var esc in escalators)
                {
                    esc.speed = currentEscSpeed;
                }
                // The return skips distance tracking and the shunt timer until warm-up ends.
                return;
            }
        }

        int index = 0;

        foreach (SlinkyController player in players)
        {
            // The index must advance for skipped slots too, or it would drift from the foreach
            // position.
            if (!intToWin[index]) { index++; continue; }

            Vector3 playerL;
            if (player.AttachNode != null)
            {
                playerL = player.AttachNode.transform.position;
            }
            else
            {
                playerL = player.ControlNode.transform.position;
            }

            // Uses the larger z of the control node and the attached node. For example, with
            // winPoint z 50 and nodes at z 10 and 12, dist is 38.
            float playerPos = player.ControlNode.transform.position.z > playerL.z ?
                player.ControlNode.transform.position.z : playerL.z;
            float dist = winPoint.position.z - playerPos;
            playerDist[index] = dist;

            // Behind the lose point, away from the win point, the player is out.
            if (playerPos < losePoint.position.z)
            {
                PlayerEliminated(index + 1);
                index++;
                continue;
            }

            // An active shunt overrides the distance-based speed for that slot.
            if (playerShunted[index] != ShuntVal.False)
            {

                if (playerShunted[index] == ShuntVal.Down)
                {
                    escalators[index].speed = escSpeedMax * shuntIntensity;
                }
                else if (playerShunted[index] == ShuntVal.Stop)
                {
                    escalators[index].speed = 0;
                }

            }
            else if (speedZoneStart.position.z < dist)
            {

                // Speed is the distance clamped into the range. For example, with min 2 and max 8,
                // dist 38 gives 8 and dist 5 gives 5. At or below the speed zone's z, the else
                // branch uses the minimum.
                float newSpeed = Mathf.Clamp(dist, escSpeedMin, escSpeedMax);

                escalators[index].speed = newSpeed;
            }

            else
            {
                escalators[index].speed = escSpeedMin;
            }

            index++;

        }

        // Because CeaseShunting resets startTime, the gap is measured from the end of the previous
        // shunt.
        if (!shunting && Time.time >= startTime + shuntTimerIncrement)
            StartShunting();


    }

    void StartShunting() {
        shunting = true;
        float total = 0;
        // Slots never measured add 0 to the total.
        foreach (var item in playerDist)
        {
            total += item;
        }
                
        total = Mathf.Abs(total);

        // The int cast truncates, so the last whole digit picks the pattern. Digits 1–3 push all
        // slots, 4–6 push slots 1 and 3, 7–9 push slots 0 and 2, and 0 stops every slot. For
        // example, a total of -123.7 becomes 123.7, then 123, which ends in 3, so every slot is
        // pushed.
        switch ((int)total % 10)
        {
            case 1:
                playerShunted = new ShuntVal[4] { ShuntVal.Down, ShuntVal.Down, ShuntVal.Down, ShuntVal.Down };
                print("Shunt case 1");
                break;
            case 2:
                playerShunted = new ShuntVal[4] { ShuntVal.Down, ShuntVal.Down, ShuntVal.Down, ShuntVal.Down };
                print("Shunt case 2");
                break;
            case 3:
                playerShunted = new ShuntVal[4] { ShuntVal.Down, ShuntVal.Down, ShuntVal.Down, ShuntVal.Down };
                print("Shunt case 3");
                break;

            case 4:
                playerShunted = new ShuntVal[4] { ShuntVal.False, ShuntVal.Down, ShuntVal.False, ShuntVal.Down };
                print("Shunt case 4");
                break;
            case 5:
                playerShunted = new ShuntVal[4] { ShuntVal.False, ShuntVal.Down, ShuntVal.False, ShuntVal.Down };
                print("Shunt case 5");
                break;
            case 6:
                playerShunted = new ShuntVal[4] { ShuntVal.False, ShuntVal.Down, ShuntVal.False, ShuntVal.Down };
                print("Shunt case 6");
                break;
            case 7:
                playerShunted = new ShuntVal[4] { ShuntVal.Down, ShuntVal.False, ShuntVal.Down, ShuntVal.False };
                print("Shunt case 7");
                break;
            case 8:
                playerShunted = new ShuntVal[4] { ShuntVal.Down, ShuntVal.False, ShuntVal.Down, ShuntVal.False };
                print("Shunt case 8");
                break;
            case 9:
                playerShunted = new ShuntVal[4] { ShuntVal.Down, ShuntVal.False, ShuntVal.Down, ShuntVal.False };
                print("Shunt case 9");
                break;
            default:
                playerShunted = new ShuntVal[4] { ShuntVal.Stop, ShuntVal.Stop, ShuntVal.Stop, ShuntVal.Stop };
                print("Shunt case 0");
                break;
        }

        Invoke("CeaseShunting", shuntTime);
    }

    void CeaseShunting() {
        shunting = false;
        // A fresh array is all False, which returns every slot to distance-based speed.
        playerShunted = new ShuntVal[4];
        startTime = Time.time;
    }

    public void PlayerEliminated(int playerNumb) {
        // playerNumb counts from 1. Once the flag is cleared, Update skips the slot, so its speed
        // stays at 0.
        intToWin[playerNumb-1] = false;
        escalators[playerNumb - 1].speed = 0;
    }
    public void PlayerWin(int playerNumb) {
        
    }

}
