/*
 * Spawns one slinky per playing player when a game scene loads. Awake first has MasterReferences
 * on the same GameObject link this component and SlinkySpawn together. It then passes each player
 * a data set built from the inspector tuning fields to SlinkySpawner.Spawn. In testing mode only
 * player 1 is spawned; otherwise every slot in Data's device list that is not -1 gets one.
 */
using UnityEngine;

public class GameStart : MonoBehaviour
{
    private MasterReferences _master;
    [Header("TEMP Slinky Setup")]
    public int inputRings;
    public float inputSpeed;
    public Vector2 inputExtensionRange;
    public float inputMass;
    public float inputMassAnchor;
    public float inputMassPicked;
    public float inputDrag;
    public float inputDragAnchor;
    public float inputAngularDrag;
    public float inputAngularDragAnchor;
    public float inputSpringiness;
    public float inputWalkForce;
    public float inputWalkHeight;
    public float inputRiseForce;
    public float inputDamper;
    public float inputArcHeight;
    public float inputArcLength;
    public float inputArcDownForce;

    [SerializeField]
    private int slinkyNumb = 1;

    public MasterReferences Master
    {
        get { return _master; }
        set { _master = value; }
    }

    public void SetupMasterReference(MasterReferences master)
    {
        Master = master;
    }

    // Use this for initialization
    private void Awake()
    {
        // Must come before spawning, since Master is null until LinkReferences assigns it.
        SetupReferences();

        // Reads Data.inst in Awake, so a Data instance must already exist, such as one kept from
        // an earlier scene.
        if (Data.inst.isTesting)
        {
            Slinky.SlinkyDataSet slinkyDataSetPlayer1 = NewSlinkySetupData();
            slinkyDataSetPlayer1.PlayerID = 1;
            Master.SlinkySpawner.Spawn(slinkyDataSetPlayer1);
        }
        else
        {
            for (int i = 0; i < Data.inst.playerInputDeviceIDs.Length; i++)
            {
                if (Data.inst.playerInputDeviceIDs[i] != -1)
                {
                    Slinky.SlinkyDataSet slinkyDataSet = NewSlinkySetupData();
                    // Slot indices are zero-based but PlayerIDs are one-based: slot 2 spawns
                    // player 3.
                    slinkyDataSet.PlayerID = i + 1;
                    Master.SlinkySpawner.Spawn(slinkyDataSet);
                }
            }
        }
    }

    private void SetupReferences()
    {
        GetComponent<MasterReferences>().LinkReferences();
    }


    /// <summary>
    /// Builds a new data set on each call, so each spawn gets its own copy of the tuning values;
    /// the PlayerID of 1 is a default that callers overwrite.
    /// </summary>
    private Slinky.SlinkyDataSet NewSlinkySetupData()
    {
        Slinky.SlinkyDataSet slinkyDataSetDefault = new Slinky.SlinkyDataSet()
        {
            PlayerID = 1,
            Rings = inputRings,
            Speed = inputSpeed,
            Extension = inputExtensionRange,
            Mass = inputMass,
            MassAnchor = inputMassAnchor,
            MassPicked = inputMassPicked,
            Drag = inputDrag,
            DragAnchor = inputDragAnchor,
            AngularDrag = inputAngularDrag,
            AngularDragAnchor = inputAngularDragAnchor,
            Springiness = inputSpringiness,
            WalkForce = inputWalkForce,
            WalkHeight = inputWalkHeight,
            RiseForce = inputRiseForce,
            Damper = inputDamper,
            ArcHeight = inputArcHeight,
            ArcLength = inputArcLength,
            ArcDownForce = inputArcDownForce,
        };

        return slinkyDataSetDefault;
    }
}
