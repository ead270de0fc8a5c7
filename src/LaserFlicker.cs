/*
 * Runs a repeating blink pattern on a set of laser wires and reacts when the lasers are reported.
 * The cycle is a chain of Invoke calls by method name: PreFlicker blinks twice, then holds the
 * lasers off for flickerDuration. EndFlicker turns them back on with one more blink and restarts
 * the chain after flickerIncrement. Report switches the lasers off, trips them and credits the
 * last touching player.
 */
using UnityEngine;

public class LaserFlicker : BreakableController
{
    [SerializeField] AH_LaserWire[] lasers;

    [SerializeField] bool flicker = true;
    float lastFlicker;
    int preOutCount = 0;
    [SerializeField] float flickerIncrement;
    [SerializeField] float flickerDuration;
    [SerializeField] float offSet;

    public override void Report() {
        // Acts only when the base class has recorded a player as the last to touch.
        if (_LastPlayerTouch != PlayerID.None) {
            checking = false;

            TurnOffLasers();
            TripAllLasers();

            _assistantController.Report(_LastPlayerTouch, _pointWorth);
        }
    }

    void TurnOffLasers() {
        foreach (AH_LaserWire laser in lasers) {
            laser.LaserChange(false);
        }
    }

    void TurnOnLasers() {
        if (!checking) return;
        foreach (AH_LaserWire laser in lasers) {
            laser.LaserChange(true);
        }
    }

    void TripAllLasers() {
        foreach (AH_LaserWire laser in lasers) {
            laser.Trip();
        }
    }

    bool checking = true;

    void Start() {
        // With flicker off, no chain starts and the lasers are never toggled here.
        if (!flicker) return;
        Invoke("PreFlicker", flickerIncrement + offSet);
    }

    void PreFlicker() {
        // Counts 0 and 1 each blink: off, on after 0.2 s, next call after 0.3 s. Count 2 resets
        // and holds off. Trace: off at 0, on at 0.2, off at 0.3, on at 0.5, off at 0.6 until
        // flickerDuration ends.
        if (preOutCount < 2) {
            TurnOffLasers();
            Invoke("TurnOnLasers", 0.2f);
            Invoke("PreFlicker", 0.30f);
            preOutCount++;
        }
        else {
            preOutCount = 0;
            TurnOffLasers();
            Invoke("EndFlicker", flickerDuration);
        }
    }

    void EndFlicker() {
        // The lasers come on at once, go off at 0.2 s and come back on at 0.3 s. The next cycle
        // starts after flickerIncrement.
        TurnOnLasers();
        Invoke("TurnOffLasers", 0.2f);
        Invoke("TurnOnLasers", 0.3f);
        Invoke("PreFlicker", flickerIncrement);
    }
}
