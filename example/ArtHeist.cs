// The host's part: the ten Art Heist level prefabs, under the Resources paths that AH_BoardLoader loads.
// Each level runs toward -z; its camera reference and trigger step toward x = 0 level by level, so
// that the camera passes each trigger going on and passes back over it coming back.
using UnityEngine;
using static Example.Make;

namespace Example
{
    static class ArtHeist
    {
        public static void Levels()
        {
            GameObject pieces = Obj("VasePieces");
            pieces.Add<BreakableController>();
            for (int i = 0; i < 3; i++) Obj("Piece", pieces.transform, i * 0.3f - 0.3f, 0, 0).Scaled(0.3f, 0.3f, 0.3f).Box().Art(Color.white).Add<Rigidbody>("drag", 3f);

            string[] paths = { "Start", "LVL1", "VasesLevel/Vase_2", "VasesLevel/Vase_1", "Debug/In", "Debug/test", "Debug/Out", "LVL2", "LasersLevel/Laser_1", "LasersLevel/Laser_2" };
            for (int i = 0; i < paths.Length; i++)
            {
                GameObject level = Obj(paths[i].Substring(paths[i].LastIndexOf('/') + 1));
                AH_AssistantManager assistant = level.Add<AH_AssistantManager>(
                    "positionChange", new Vector3(0, 0, -2), "myBehave", AH_CamController.CamBehvaiour.FoZ,
                    "camReferencePoint", Obj("CamReference", level.transform, i - 12, 6, 8).transform,
                    "camSwitchVec", Obj("CamSwitch", level.transform, i - 12.5f, 0, 10).transform);
                // Player 1 walks down x = -3: past the edge of a vase that a player breaks, into a vase
                // that a knock pushes into a heavy one behind it, then through the lasers. The other
                // vases stand aside.
                if (i == 1) Vase(level, assistant, pieces, -2.4f, 0, true);
                else if (i == 2)
                {
                    Vase(level, assistant, pieces, -3, 0, false);
                    Vase(level, assistant, pieces, -3, -1.05f, false, 10);
                }
                else if (paths[i].StartsWith("Vase") || paths[i].StartsWith("LVL"))
                {
                    Vase(level, assistant, pieces, -2, 0, false);
                    Vase(level, assistant, pieces, 2, 0, false);
                }
                if (paths[i].StartsWith("Laser")) Laser(level, assistant);
                Engine.AddResource("GameMode/ArtHiest/" + paths[i], level);
            }
        }

        static void Vase(GameObject level, AH_AssistantManager assistant, GameObject pieces, float x, float z, bool playerBreakable, float mass = 1)
        {
            GameObject vase = Obj(playerBreakable ? "PlayerVase" : "Vase", level.transform, x, 0.5f, z).Box().Art(Color.blue);
            vase.tag = "Breakable";
            vase.Add<Rigidbody>("mass", mass, "drag", 3f);
            BreakableController supervisor = vase.Add<BreakableController>("_assistantController", assistant);
            vase.Add<AH_Breakable>("_brokenPieces", pieces, "_playerBreakable", playerBreakable, "_supervisor", supervisor);
        }

        static void Laser(GameObject level, AH_AssistantManager assistant)
        {
            GameObject lasers = Obj("Lasers", level.transform);
            LaserFlicker flicker = lasers.Add<LaserFlicker>("_assistantController", assistant, "flickerIncrement", 3f, "flickerDuration", 1f);
            GameObject laser = Obj("Laser", lasers.transform, 0, 0.3f, 0);
            Obj("Rig", laser.transform).Add<Animator>();
            AH_LaserWire wire = laser.Add<AH_LaserWire>(
                "_emitter", Obj("Emitter", laser.transform, -9.5f, 0, 0).transform, "_reciever", Obj("Receiver", laser.transform, 9.5f, 0, 0).transform,
                "_laserRender", laser.Add<LineRenderer>(), "_tagsToCheck", new[] { "Slinky" }, "_detectableMask", (LayerMask)(-1), "_supervisor", flicker);
            Set(flicker, "lasers", new[] { wire });
        }
    }
}
