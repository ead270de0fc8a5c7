using UnityEngine;

public class EscalatorManager : MonoBehaviour
{
    /// <summary>
    /// Other code reads this instance and the inspector-set step curve and gap, after Awake assigns
    /// it.
    /// </summary>
    public static EscalatorManager inst;

    public AnimationCurve stepCurve;

    public float stepGap;

    void Awake() {
        inst = this;
    }

    void Start() {
    }

    void Update() {
        
    }
}
