// The host's part: the Setting asset and the prefabs, as the editor's project holds them. Art is a
// blank placeholder.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Example.Make;

namespace Example
{
    /// <summary>
    /// Holds the prefabs and the Setting asset in static fields, which are filled only inside the
    /// lambda that Build hands to Engine.Asset. The scene builders in Scenes read these fields, so
    /// they stay null until that lambda has run.
    /// </summary>
    static class Assets
    {
        /// <summary>
        /// Layer index for everything that can be picked up. Build names this layer, and the naught
        /// and cross pieces and the scenes' crate, chain and box are put on it.
        /// </summary>
        public const int Grabbable = 8;
        public static Settings setting;
        public static GameObject slinky, gameButton, step, explosion;
        public static List<GameObject> costumes;

        public static void Build()
        {
            // Registered before any object is built, because every Art call looks the material's
            // shader up by this name.
            Shader.Add("Standard");
            LayerMask.SetLayerName(Grabbable, "Grabbable");
            Engine.Asset(() =>
            {
                // One costume per attach mode, each with its own costume height. Setting reads
                // this list, so the list has to be built before setting is.
                costumes = new List<GameObject>
                {
                    Costume("Hat", CostumeController.AttachMode.DIRECT, 100),
                    Costume("Scarf", CostumeController.AttachMode.STIFF, 50),
                    Costume("Bow", CostumeController.AttachMode.SPRINGY, 80),
                    Costume("Halo", CostumeController.AttachMode.FLOATY, 100),
                };
                slinky = Slinky();
                gameButton = Image("GameButton", null).gameObject;
                // Tagged Surface like each scene's floor. Scenes copies this prefab eight times
                // under each escalator and also hands it on as stepToSpawn.
                step = Obj("Step").Scaled(1.5f, 0.5f, 1).Box().Art(Color.white);
                step.tag = "Surface";
                explosion = Obj("Explosion").Art(Color.yellow);
                explosion.Add<DeleteSelf>("lifeTime", 1f);
                setting = Setting();
                // ArtHeist.Levels and NaughtCross register their prefabs as resources under
                // GameMode paths instead of storing them in fields. The lambda's result is the
                // Settings object.
                ArtHeist.Levels();
                NaughtCross("Naught", Color.white);
                NaughtCross("Cross", Color.black);
                return setting;
            });
        }

        static Settings Setting()
        {
            Settings s = ScriptableObject.CreateInstance<Settings>();
            s.name = "Setting";
            s.MaxPlayer = 4;
            // Each row follows Layout's order: up, down, left, right, a, b, c. The first player
            // gets W, S, A and D for moving and E, Q and F for a, b and c, and DataObject in
            // Scenes uses this first row as its test input.
            s.keyBoardInputs = new[]
            {
                Layout(KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D, KeyCode.E, KeyCode.Q, KeyCode.F),
                Layout(KeyCode.I, KeyCode.K, KeyCode.J, KeyCode.L, KeyCode.O, KeyCode.U, KeyCode.H),
                Layout(KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.Return, KeyCode.Backspace, KeyCode.Tab),
                Layout(KeyCode.Alpha8, KeyCode.Alpha5, KeyCode.Alpha4, KeyCode.Alpha6, KeyCode.Alpha0, KeyCode.Alpha9, KeyCode.Alpha7),
            };
            s.slinkyColors = new[] { Color.red, Color.green, Color.blue, Color.yellow };
            s.costumes = costumes.Select(c => c.GetComponent<Costumes>()).ToArray();
            var icon = new Sprite { name = "Icon" };
            // Each SCENE_NAME matches a scene that Scenes.Register adds, and all six games share
            // the one icon sprite.
            s.games = new List<Game>
            {
                new Game { TYPE = GameType.Arcade, NAME = "Arcade", SCENE_NAME = "Arcade", DESCRIPTION = "Classic arcade play.", ICON = icon },
                new Game { TYPE = GameType.ArtHeist, NAME = "Art Heist", SCENE_NAME = "ArtHeist", DESCRIPTION = "Sneak past the vases and lasers.", ICON = icon },
                new Game { TYPE = GameType.NaughtsNCross, NAME = "Naughts and Crosses", SCENE_NAME = "NaughtsNCross", DESCRIPTION = "Three in a row wins.", ICON = icon },
                new Game { TYPE = GameType.Soccer, NAME = "Soccer", SCENE_NAME = "Soccer", DESCRIPTION = "Pick a team.", ICON = icon },
                new Game { TYPE = GameType.Playground, NAME = "Playground", SCENE_NAME = "Playground", DESCRIPTION = "Walk, rise and grab.", ICON = icon },
                new Game { TYPE = GameType.Escalator, NAME = "Escalator", SCENE_NAME = "Escalator", DESCRIPTION = "Race up the escalators.", ICON = icon },
            };

            GameObject inGame = UI("InGameCanvas", null);
            Button("End", inGame.transform, inGame.Add<TempGameManager>(), "OnBtnEndGame");
            s.TempInGameCanvas = inGame;

            GameObject end = UI("EndGameCanvas", null);
            EndGameManager manager = end.AddComponent<EndGameManager>();
            // Fields are set by name through Make.Set. The Next button is both stored as
            // btnNextGame and wired to OnBtnStartNextGame, while the Menu and Exit buttons below
            // are only wired.
            Set(manager, "textScore", Text("Score", end.transform), "textRoundCount", Text("Round", end.transform),
                "btnNextGame", Button("Next", end.transform, manager, "OnBtnStartNextGame"));
            Button("Menu", end.transform, manager, "OnBtnBackToMenu");
            Button("Exit", end.transform, manager, "OnBtnExitGame");
            s.EndGameCanvas = end;
            return s;
        }

        static KeyBoardInput Layout(KeyCode up, KeyCode down, KeyCode left, KeyCode right, KeyCode a, KeyCode b, KeyCode c)
        {
            return new KeyBoardInput { up = up, down = down, left = left, right = right, a = a, b = b, c = c };
        }

        /// <summary>
        /// A costume prefab carries its name and attach settings, and its yellow Model child is
        /// offset 0.35 along x and scaled to 0.2.
        /// </summary>
        static GameObject Costume(string name, CostumeController.AttachMode mode, float height)
        {
            GameObject costume = Obj(name);
            costume.Add<Costumes>("Name", name);
            costume.Add<CostumeController>("attachMode", mode, "costumeHeight", height);
            // Worn at the side of the ring, clear of the rings above and below it.
            Obj("Model", costume.transform, 0.35f, 0, 0).Scaled(0.2f, 0.2f, 0.2f).Art(Color.yellow);
            return costume;
        }

        static GameObject Slinky()
        {
            // Each node is a 0.3 × 0.2 × 0.3 box tagged Slinky, which is the tag the Art Heist
            // laser wires check for. Its Ring child is scaled to the same size as the box.
            GameObject node = Obj("SlinkyNode").Box(0.3f, 0.2f, 0.3f).Art(Color.white);
            node.tag = "Slinky";
            node.Add<Grabbable>();
            node.Add<SlinkyNodeReferences>();
            node.Add<SlinkyNodeData>();
            node.Add<SlinkyNodeController>();
            node.Add<SlinkyNodePhysics>();
            node.Add<SlinkyNodeSensor>();
            Obj("Ring", node.transform).Scaled(0.3f, 0.2f, 0.3f).Art(Color.white);

            GameObject root = Obj("Slinky");
            root.Add<SlinkyReferences>();
            root.Add<SlinkyData>();
            root.Add<SlinkyController>();
            // The root keeps the node as its SlinkyNodePrefab, and Scenes.Game hands the root to
            // SlinkySpawn as its SlinkyPrefab.
            root.Add<SlinkyGenerator>("SlinkyNodePrefab", node);
            root.Add<SlinkyInputter>();
            return root;
        }

        static void NaughtCross(string name, Color color)
        {
            // The tag equals the name, Naught or Cross, and these are the tags every placement
            // zone in the NaughtsNCross scene accepts. The colour sits on the Model child, which
            // inherits the 1 × 0.3 × 1 scale.
            GameObject piece = Obj(name).Scaled(1, 0.3f, 1).Box();
            piece.tag = name;
            piece.layer = Grabbable;
            piece.Add<Rigidbody>();
            piece.Add<Grabbable>();
            piece.Add<PlaceableObj>();
            Obj("Model", piece.transform).Art(color);
            Engine.AddResource("GameMode/NaughtCross/" + name, piece);
        }
    }
}
