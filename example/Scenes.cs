// The host's part: the nine scenes in build order, each made as the editor's scene holds it.
using System.Collections.Generic;
using UnityEngine;
using static Example.Make;

namespace Example
{
    /// <summary>
    /// Register maps every scene name to the method that builds that scene. The builders read
    /// prefabs and the Setting asset from Assets, so Assets.Build has to run first.
    /// </summary>
    static class Scenes
    {
        public static void Register()
        {
            Engine.AddScene("MainMenu", MainMenu);
            Engine.AddScene("ModeSelection", ModeSelection);
            Engine.AddScene("Arcade", () => Game().Add<ArcadeManager>());
            Engine.AddScene("ArtHeist", ArtHeistScene);
            Engine.AddScene("NaughtsNCross", NaughtsNCross);
            Engine.AddScene("Soccer", Soccer);
            Engine.AddScene("Playground", Playground);
            Engine.AddScene("Escalator", Escalator);
            Engine.AddScene("Debug", DebugScene);
        }

        /// <summary>Made first in every scene, so that any scene starts alone as in the editor.</summary>
        static void DataObject()
        {
            // Data gets the shared Setting asset, the InputManager, and an InputByKeyboard that
            // reads the first keyboard layout as its test input.
            GameObject data = Obj("Data");
            InputManager input = data.Add<InputManager>();
            InputByKeyboard test = data.Add<InputByKeyboard>("keyBoardInput", Assets.setting.keyBoardInputs[0]);
            data.Add<Data>("settingsInst", Assets.setting, "inputManager", input, "testInput", test);
        }

        static void MainMenu()
        {
            DataObject();
            Transform canvas = UI("Canvas", null).transform;
            var panels = new PlayerPanel[4];
            for (int i = 0; i < panels.Length; i++)
            {
                // The four panels sit at x = i * 200 - 300, that is -300, -100, 100 and 300. Each
                // panel has a Colour image holding the palette, a Costume image 50 below it with
                // the costume name text, and a Ready! text, and LobbyManager receives the panels
                // in index order.
                Transform panel = UI("PlayerPanel" + (i + 1), canvas, i * 200 - 300).transform;
                UnityEngine.UI.Image colour = Image("Colour", panel), costume = Image("Costume", panel, 0, -50);
                panels[i] = panel.gameObject.Add<PlayerPanel>("optionPanels", new[] { colour, costume }, "palette", Image("Palette", colour.transform),
                    "costumesName", Text("CostumeName", costume.transform), "readyText", Text("Ready", panel, "Ready!"));
            }
            Obj("LobbyManager").Add<LobbyManager>("playerPanels", panels);
            // The Debug button calls GOTODEBUG on a DebugScript placed on its own canvas child.
            Button("Debug", canvas, UI("DebugScript", canvas).Add<DebugScript>(), "GOTODEBUG");
        }

        static void ModeSelection()
        {
            DataObject();
            Transform canvas = UI("Canvas", null).transform;
            Transform top = UI("TopPanel", canvas).transform;
            // QuickPlay, Custom and Adventure sit at x = -200, 0 and 200. ModeSelectManager
            // receives these buttons and the three panels in that same order.
            var modeButtons = new[] { Image("QuickPlay", top, -200), Image("Custom", top), Image("Adventure", top, 200) };

            GameObject quick = UI("QuickPlayPanel", canvas);
            quick.Add<QuickPlayModeManager>("modePanels", new[] { Image("Classic", quick.transform, -100), Image("Endless", quick.transform, 100) });

            GameObject custom = UI("CustomPanel", canvas);
            // The custom panel's game pool, selected-games area, big icon and texts are all its
            // own children, and Assets.gameButton serves as the game panel prefab.
            CustomModeManager manager = custom.Add<CustomModeManager>("gamePool", UI("GamePool", custom.transform).transform, "gamePanelPre", Assets.gameButton,
                "selectedGamePanel", UI("SelectedGames", custom.transform, 0, -200).transform, "bigIcon", Image("BigIcon", custom.transform, 300),
                "descriptionT", Text("Description", custom.transform), "gameNameT", Text("GameName", custom.transform));
            Button("Play", custom.transform, manager, "OnBtnPlay");

            GameObject adventure = UI("AdventurePanel", canvas);
            adventure.Add<AdventageModeManager>();
            Obj("ModeSelectManager").Add<ModeSelectManager>("topPanel", top.gameObject, "modePanels", new[] { quick, custom, adventure }, "modeBtns", modeButtons);
        }

        /// <summary>What every game scene holds: the GameStart object and a floor.</summary>
        static GameObject Game(float floorLength = 40, float floorZ = 0, float floorWidth = 12)
        {
            DataObject();
            GameObject start = Obj("GameStart");
            start.Add<GameStart>("inputRings", 8, "inputSpeed", 10f, "inputExtensionRange", new Vector2(0.2f, 0.4f), "inputMass", 1f,
                "inputMassAnchor", 10f, "inputMassPicked", 0.5f, "inputDrag", 1f, "inputDragAnchor", 10f, "inputAngularDrag", 1f, "inputAngularDragAnchor", 10f,
                "inputSpringiness", 5000f, "inputWalkForce", 1f, "inputWalkHeight", 5f, "inputRiseForce", 3f, "inputDamper", 50f,
                "inputArcHeight", 1f, "inputArcLength", 3f, "inputArcDownForce", 2f);
            start.Add<MasterReferences>();
            // Four spawn points at x = -3, -1, 1 and 3, each 0.1 above the floor's top.
            start.Add<SlinkySpawn>("SlinkyPrefab", Assets.slinky, "Costumes", Assets.costumes,
                "slinkyPos", new[] { new Vector3(-3, 0.1f, 0), new Vector3(-1, 0.1f, 0), new Vector3(1, 0.1f, 0), new Vector3(3, 0.1f, 0) });
            // The floor is a unit box scaled to floorWidth × 1 × floorLength and centred at y
            // -0.5, so its top is at y 0. The defaults make it 12 wide, running from z -20 to 20.
            GameObject floor = Obj("Floor", null, 0, -0.5f, floorZ).Scaled(floorWidth, 1, floorLength).Box().Art(Color.white);
            floor.tag = "Surface";
            return start;
        }

        static void ArtHeistScene()
        {
            // Here the floor is 20 wide and 40 long around z -10, covering x -10 to 10 and z -30
            // to 10. The one-unit-thick walls at x ±10.5 put their inner faces at ±10, on the
            // floor's edges, and the end wall at z -30.5 closes the far end at z -30.
            Game(40, -10, 20);
            // The gallery's walls keep the slinkies on its floor.
            for (int side = -1; side <= 1; side += 2) Obj("Wall", null, side * 10.5f, 1, -10).Scaled(1, 2, 40).Box().Art(Color.white);
            Obj("EndWall", null, 0, 1, -30.5f).Scaled(20, 2, 1).Box().Art(Color.white);
            // The camera starts at (-12, 6, 8), the same values as the first Art Heist level's
            // CamReference, whose x is i - 12 for level i.
            GameObject camera = Obj("Main Camera", null, -12, 6, 8);
            camera.tag = "MainCamera";
            camera.Add<Camera>();
            CM_Base followX = camera.Add<CM_FollowOnX>("minDist", 2f, "maxDist", 8f), followZ = camera.Add<CM_FollowOnZ>("minDist", 2f, "maxDist", 8f, "zOffset", 8f, "transTime", 1f);
            camera.Add<AH_CamController>("behaviours", new[] { followX, followZ });
            GameObject board = Obj("Board");
            board.Add<AH_Manager>("_defaultScore", 100f, "debugText", Text("Score", UI("Canvas", null).transform));
            board.Add<AH_BoardLoader>();
        }

        static void NaughtsNCross()
        {
            Game();
            var points = new List<Vector3>();
            // _spawnPoints receives this list while it is still empty. Because the field stores
            // the list's reference, the spawner holds the nine points added below.
            NC_Spawner spawner = Obj("Spawner").Add<NC_Spawner>("_maxPlaceables", 10, "_spawnInbetweenTime", 2f, "_spawnPoints", points);
            var pours = new List<GameObject>();
            // A pour point above each cell of the board.
            for (int i = 0; i < 9; i++)
            {
                // Cell i has column i % 3 and row i / 3, giving x of -2, 0 or 2 and z of 4, 6 or
                // 8. For i = 5, x = 2 * 2 - 2 = 2 and z = 1 * 2 + 4 = 6, and the pour object sits
                // one unit above that point, at y 7.
                points.Add(new Vector3(i % 3 * 2 - 2, 6, i / 3 * 2 + 4));
                GameObject pour = Obj("PourPoint" + (i + 1), spawner.transform, i % 3 * 2 - 2, 7, i / 3 * 2 + 4);
                pour.Add<Animator>();
                pours.Add(pour);
            }
            Set(spawner, "spawnObjects", pours);

            // The pourer starts at (2, 6, 4), the spawn point of cell 2.
            GameObject pourer = Obj("Pourer", null, 2, 6, 4);
            pourer.Add<NC_SpawnObj>("myBoss", spawner, "myAnimator", Obj("Jug", pourer.transform).Add<Animator>());

            var zones = new NC_PlacementZone[9];
            for (int i = 0; i < zones.Length; i++)
            {
                // The name appends the row and then the column, so i = 5 gives Zone12. Each
                // 1.8-wide zone on the 2-unit grid leaves a 0.2 gap to its neighbour.
                GameObject zone = Obj("Zone" + i / 3 + i % 3, null, i % 3 * 2 - 2, 0.1f, i / 3 * 2 + 4).Box(1.8f, 0.2f, 1.8f).Art(Color.white);
                zones[i] = zone.Add<NC_PlacementZone>("_validTags", new[] { "Naught", "Cross" }, "animTime", 1f);
            }
            Obj("BoardManager").Add<NC_BoardManager>("_zones", zones);

            // The chain hangs under its fixture; pulled up, it knocks against it.
            Obj("ChainFixture", null, -2.5f, 2, 2.5f).Scaled(0.5f, 0.5f, 0.5f).Box().Art(Color.gray);
            // The fixture's bottom is at 2 - 0.25 = 1.75 and the chain's top at 0.9 + 0.5 = 1.4,
            // leaving 0.35 between them. The chain has no gravity and a drag of 5.
            GameObject chain = Obj("PullChain", null, -2.5f, 0.9f, 2.5f).Scaled(0.3f, 1, 0.3f).Box().Art(Color.gray);
            chain.layer = Assets.Grabbable;
            chain.Add<Rigidbody>("useGravity", false, "drag", 5f);
            chain.Add<Grabbable>();
            chain.Add<NC_PullChain>("_mySupervisor", spawner, "_activationLength", 0.3f, "_mySpawnPos", Obj("ChainSpawn", null, 2, 6, 6).transform);
        }

        static void Soccer()
        {
            Game();
            Transform canvas = UI("Canvas", null).transform;
            // Player i's image sits at y = 100 - 50 * i, so players 1 to 4 get y of 50, 0, -50 and
            // -100.
            GameObject Player(int i) { return Image("Player" + i, canvas, 0, 100 - 50 * i).gameObject; }
            Obj("TeamAssign").Add<TeamAssign>("refLeft", UI("Left", canvas, -200).gameObject, "refRight", UI("Right", canvas, 200).gameObject,
                "player1", Player(1), "player2", Player(2), "player3", Player(3), "player4", Player(4));
        }

        static void Playground()
        {
            Game();
            GameObject crate = Obj("Crate", null, -3, 0.5f, 3).Box().Art(Color.gray);
            crate.layer = Assets.Grabbable;
            crate.Add<Rigidbody>();
            crate.Add<Grabbable>();
            // The ledge is tagged HSurface rather than Surface and is kinematic, so physics does
            // not move it. Its top is at 0.1 + 0.1 = 0.2.
            GameObject ledge = Obj("Ledge", null, -3, 0.1f, -2.5f).Scaled(2, 0.2f, 2).Box().Art(Color.gray);
            ledge.tag = "HSurface";
            ledge.Add<Rigidbody>("isKinematic", true);
            Cameras<CM_FollowOnX>("refPoint", new Vector3(0, 6, -8), "minDist", 2f, "maxDist", 8f);
        }

        static void Escalator()
        {
            // A floor 10 long around z -4 runs from z -9 to 1, so the escalators at z 1 start at
            // its far edge.
            Game(10, -4);
            Obj("EscalatorManager").Add<EscalatorManager>("stepGap", 1f);
            // global:: is needed because this class's Escalator method hides the name of the
            // Escalator type inside the class.
            var escalators = new global::Escalator[4];
            for (int i = 0; i < escalators.Length; i++)
            {
                GameObject escalator = Obj("Escalator" + (i + 1), null, i * 2 - 3, 0, 1);
                var steps = new Transform[8];
                // Step s sits at local position (0, s * 0.5, s), rising 0.5 for each unit forward,
                // so the eighth step is at (0, 3.5, 7). The escalators themselves stand at x -3,
                // -1, 1 and 3.
                for (int s = 0; s < steps.Length; s++) steps[s] = Step(escalator.transform, s * 0.5f, s);
                escalators[i] = escalator.Add<global::Escalator>("steps", steps, "stepToSpawn", Assets.step);
            }
            // camGuy receives the CamController that Cameras builds, whose four cameras each carry
            // a CM_FollowOnZY behaviour.
            Obj("EscBoardController").Add<Esc_BoardController>("warmUpTime", 3f, "escSpeedMin", 0.3f, "escSpeedMax", 1.5f, "shuntTime", 2f, "shuntIntensity", 1.5f,
                "shuntTimerIncrement", 5f, "winPoint", Obj("WinPoint", null, 0, 4, 2.5f).transform, "losePoint", Obj("LosePoint", null, 0, 0, -1).transform,
                "speedZoneStart", Obj("SpeedZoneStart", null, 0, 0, 1).transform, "escalators", escalators,
                "camGuy", Cameras<CM_FollowOnZY>("maxYPos", 5f, "offSet", new Vector3(0, 3, -6), "baseRotation", new Vector3(20, 0, 0), "maxXRot", 5f));
        }

        static Transform Step(Transform escalator, float y, float z)
        {
            // Object here is UnityEngine.Object. The copy is parented before its local position is
            // set, so y and z are relative to the escalator.
            Transform copy = Object.Instantiate(Assets.step, escalator).transform;
            copy.localPosition = new Vector3(0, y, z);
            return copy;
        }

        /// <summary>A CamController with four CamManagers, each a camera with its follow behaviour.</summary>
        static CamController Cameras<T>(params object[] behaviour) where T : CM_Base
        {
            // One camera per manager, four in all, each starting at (0, 6, -8). Every follow
            // component gets the same name and value pairs, and its myTrans is set directly to its
            // own camera's transform.
            var managers = new CamManager[4];
            for (int i = 0; i < managers.Length; i++)
            {
                GameObject camera = Obj("Camera" + (i + 1), null, 0, 6, -8);
                CM_Base follow = camera.Add<T>(behaviour);
                follow.myTrans = camera.transform;
                managers[i] = camera.Add<CamManager>("me", camera.Add<Camera>(), "myBehaviour", follow);
            }
            return Obj("CamController").Add<CamController>("cameras", managers);
        }

        static void DebugScene()
        {
            Game();
            GameObject camera = Obj("Main Camera", null, 0, 4, -8);
            camera.tag = "MainCamera";
            camera.Add<Camera>();
            camera.Add<temp_CamFollow>();
            Obj("Reload").Add<temp_PA_001>();
            Obj("Grenade", null, 4, 0.5f, 4).Art(Color.green).Add<Grenade>("explosionEffect", Assets.explosion);
            GameObject box = Obj("Box", null, 5, 0.5f, 4).Box().Art(Color.gray);
            box.layer = Assets.Grabbable;
            box.Add<Rigidbody>();
            box.Add<Grabbable>();
            GameObject fade = Obj("FadeObject", null, 4, 2, 5).Box().Art(Color.red);
            fade.Add<Rigidbody>();
            fade.Add<FixedJoint>("breakForce", 50f);
            fade.Add<FadeOutScript>();
            GameObject wheel = Obj("Wheel", null, -5, 1, 4).Box().Art(Color.gray);
            wheel.Add<Rigidbody>("useGravity", false);
            // GetComponent finds the MeshRenderer that Art added two lines above, so Box and Art
            // have to run before this call.
            wheel.Add<ExampleWheelController>("acceleration", 50f, "motionVectorRenderer", wheel.GetComponent<Renderer>());
            Obj("Lamp", null, 0, 3, 8).Art(Color.white).Add<ShaderChanger>("colourChanging", true,
                "changeColours", new[] { Color.red, Color.green, Color.blue }, "intensityChanges", new[] { 0.5f, 0.5f, 0.5f });
        }
    }
}
