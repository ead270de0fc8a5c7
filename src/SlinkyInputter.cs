/*
 * Turns one player's input into movement, grab and rise calls on the owning slinky's controller.
 * SetupMasterReference and Initialise must both run before FixedUpdate acts; until then each
 * physics step returns at once. On every physics step the player ID from the master's data set
 * picks one scheme: keyboard for ID 1, or one of three gamepad axis and button sets for IDs 2 to
 * 4. Any other ID gets no input. The grab flags are shared by the schemes, but only one branch
 * runs per step, so they track a single button at a time.
 */
using UnityEngine;

public class SlinkyInputter : MonoBehaviour
{
    // References
    SlinkyReferences _master;

    // Checks
    bool _isReferenceSetup;
    bool _isInitialised;

    //Fields
    bool _grabDown;
    /// <summary>
    /// _grabDown and _grabUp turn a held grab button into edge events: GrabStart fires once on the
    /// first held step and GrabStop once on the first released step. _grabUp starts true, so
    /// releasing a button that was never pressed does not call GrabStop. Example: held, held,
    /// released, released gives Grab plus GrabStart, then Grab, then GrabStop, then nothing.
    /// </summary>
    bool _grabUp = true;

	//Properties
	public SlinkyReferences Master { get { return _master; } set { _master = value; } }
    public bool isSetup { get { return _isReferenceSetup && _isInitialised; } }

    public bool isReferenceSetup { set { _isReferenceSetup = value; } }
    public bool isInitialised { set { _isInitialised = value; } }

    // Setup master & init reference
    public void SetupMasterReference (SlinkyReferences master)
    {
        Master = master;
        isReferenceSetup = true;
    }

    /// <summary>
    /// The data set is not used; this only marks the component initialised, which together with
    /// SetupMasterReference lets FixedUpdate run.
    /// </summary>
    public void Initialise (Slinky.SlinkyDataSet slinkyDataSet)
    {
        isInitialised = true;
    }

    // Input Controls
    void FixedUpdate()
    {
        if (!isSetup)
            return;

        // Keyboard Control
        if (Master.Data.SlinkyDataSet.PlayerID == 1)
        {
            // Each key is checked on its own, so W and S held together issue both a +1 and a -1
            // FORWARD walk in the same step, and D with A does the same on RIGHT.
            if (Input.GetKey (KeyCode.W))
                Master.Controller.Walk (Slinky.MovementDirection.FORWARD, 1.0f);

            if (Input.GetKey (KeyCode.D))
                Master.Controller.Walk (Slinky.MovementDirection.RIGHT, 1.0f);

            if (Input.GetKey (KeyCode.A))
                Master.Controller.Walk (Slinky.MovementDirection.RIGHT, -1.0f);

            if (Input.GetKey (KeyCode.S))
                Master.Controller.Walk (Slinky.MovementDirection.FORWARD, -1.0f);

            if (Input.GetKey (KeyCode.G))
            {
                _grabUp = false;
                Master.Controller.Grab ();
                if (!_grabDown)
                {
                    _grabDown = true;
                    Master.Controller.GrabStart ();
                }
            }
            else
            {
                _grabDown = false;
                if (!_grabUp)
                {
                    _grabUp = true;
                    Master.Controller.GrabStop ();
                }
            }

            if (Input.GetKey (KeyCode.Space))
                Master.Controller.Rise ();

            // Idle runs only when none of the four movement keys is held; holding any of them,
            // even an opposing pair, skips it.
            if (!Input.GetKey (KeyCode.W) && !Input.GetKey (KeyCode.D) && !Input.GetKey (KeyCode.A) && !Input.GetKey (KeyCode.S))
                Master.Controller.Idle ();
        }

        // XBox Control 1
        if (Master.Data.SlinkyDataSet.PlayerID == 2)
        {
            // The vertical stick axis is negated, so a negative axis reading drives FORWARD with a
            // positive amount. The analog value is passed on as is, so a half-tilted stick walks
            // with about half the keyboard's ±1 amount.
            float yRaw = -Input.GetAxis ("L_YAxis_1");
            float xRaw = Input.GetAxis ("L_XAxis_1");
            if (xRaw != 0)
                Master.Controller.Walk (Slinky.MovementDirection.RIGHT, xRaw);

            if (yRaw != 0)
                Master.Controller.Walk (Slinky.MovementDirection.FORWARD, yRaw);

            if (Input.GetButton ("X_1"))
            {
                if (!_grabDown)
                {
                    _grabDown = true;
                    Master.Controller.GrabStart ();
                }
                _grabUp = false;
                Master.Controller.Grab ();
            }
            else
            {
                if (!_grabUp)
                {
                    _grabUp = true;
                    Master.Controller.GrabStop ();
                }
                _grabDown = false;
            }

            if (Input.GetButton ("A_1"))
                Master.Controller.Rise ();

            // The exact zero test means any nonzero stick reading, however small, counts as
            // movement; only the input axis's own dead zone decides when Idle fires.
            if (xRaw == 0 && yRaw == 0)
                Master.Controller.Idle ();
        }

        // XBox Control 2
        if (Master.Data.SlinkyDataSet.PlayerID == 3)
        {
            // Same mapping as the first pad but on the _2 axes and buttons, for PlayerID 3.
            float yRaw = -Input.GetAxis ("L_YAxis_2");
            float xRaw = Input.GetAxis ("L_XAxis_2");
            if (xRaw != 0)
                Master.Controller.Walk (Slinky.MovementDirection.RIGHT, xRaw);

            if (yRaw != 0)
                Master.Controller.Walk (Slinky.MovementDirection.FORWARD, yRaw);
            
            if (Input.GetButton ("X_2"))
            {
                _grabUp = false;
                Master.Controller.Grab ();
                if (!_grabDown)
                {
                    _grabDown = true;
                    Master.Controller.GrabStart ();
                }
            }
            else
            {
                _grabDown = false;
                if (!_grabUp)
                {
                    _grabUp = true;
                    Master.Controller.GrabStop ();
                }
            }

            if (Input.GetButton ("A_2"))
                Master.Controller.Rise ();
            
            if (xRaw == 0 && yRaw == 0)
                Master.Controller.Idle ();
        }

        // XBox Control 3
        if (Master.Data.SlinkyDataSet.PlayerID == 4)
        {
            // Same mapping again on the _3 axes and buttons, for PlayerID 4.
            float yRaw = -Input.GetAxis ("L_YAxis_3");
            float xRaw = Input.GetAxis ("L_XAxis_3");
            if (xRaw != 0)
                Master.Controller.Walk (Slinky.MovementDirection.RIGHT, xRaw);

            if (yRaw != 0)
                Master.Controller.Walk (Slinky.MovementDirection.FORWARD, yRaw);
            
            if (Input.GetButton ("X_3"))
            {
                _grabUp = false;
                Master.Controller.Grab ();
                if (!_grabDown)
                {
                    _grabDown = true;
                    Master.Controller.GrabStart ();
                }
            }
            else
            {
                _grabDown = false;
                if (!_grabUp)
                {
                    _grabUp = true;
                    Master.Controller.GrabStop ();
                }
            }

            if (Input.GetButton ("A_3"))
                Master.Controller.Rise ();
            
            if (xRaw == 0 && yRaw == 0)
                Master.Controller.Idle ();   
        }
    }
}
