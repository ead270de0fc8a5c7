/*
 * Drives the slinky scenes through the Play helper and checks spawning from the lobby, walking and
 * rising by keys and pad, attaching an end to a surface and handing control to the other end,
 * grabbing, node physics, costumes and the cameras that follow each player. Most tests start a
 * scene, wait a set number of steps, feed key commands such as "W+Space 25", and then read node
 * positions, joints and rigidbody values. Move shifts every node at once, so a slinky can be
 * placed without walking it there.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SlinkyTests
{
    static Vector3 Position(SlinkyNodeController node) { return node.transform.position; }

    /// <summary>
    /// With no attached end, the ?? falls back to the control node, so the result is that node's
    /// own position.
    /// </summary>
    static Vector3 Middle(SlinkyController s) { return (Position(s.ControlNode) + Position(s.AttachNode ?? s.ControlNode)) / 2; }

    [Fact]
    public void J14_SpawnsOneSlinkyPerJoinedPlayerInItsPlaceAndColour()
    {
        Play.Lobby(GameType.Playground, 2);
        SlinkyController one = Play.Slinky(1), two = Play.Slinky(2);
        Assert.Equal(2, Object.FindObjectsOfType<SlinkyController>().Length);
        Assert.Equal(new Vector3(-1, 0.1f, 0), two.transform.position);
        Assert.Equal(8, two.SlinkyNodes.Count);
        // Eight nodes stacked 0.4 apart upward from the spawn height 0.1 put the top node at 0.1 +
        // 7 × 0.4 = 2.9.
        Assert.Equal(0.1f + 7 * 0.4f, Position(two.TopNode).y, 4);
        Assert.Same(two.TopNode, two.ControlNode);
        // Each node's spring connects to the rigidbody of the node below it, here node 3 to node
        // 2.
        Assert.Same(two.SlinkyNodes[2].Master.Physics.Rigid, two.SlinkyNodes[3].Master.Physics.Spring.connectedBody);
        Assert.Equal(Color.green, two.SlinkyNodes[1].GetComponent<Renderer>().material.color);
        Assert.Equal(Color.black, one.SlinkyNodes[1].GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void J15_KeysAndPadStickWalkTheControlNodeAndSpaceRises()
    {
        Play.Lobby(GameType.Playground, 2);
        Play.Do("wait 30");
        SlinkyController one = Play.Slinky(1), two = Play.Slinky(2);
        Vector3 start = Position(one.ControlNode), padStart = Position(two.ControlNode);
        // The pad axis at -1 must move slinky two's control node forward in Z, just as W moves
        // slinky one's.
        Input.SetAxis("L_YAxis_1", -1);
        Play.Do("W 10");
        Assert.True(Position(one.ControlNode).z > start.z + 0.2f);
        Assert.True(Position(two.ControlNode).z > padStart.z + 0.2f);
        Assert.True(one.ControlNode.Master.Data.ArcProgress > 0);
        Play.Do("wait 1");
        // ArcProgress is above zero while W is held and back to zero one step after release.
        Assert.Equal(0, one.ControlNode.Master.Data.ArcProgress);

        float height = Position(one.ControlNode).y;
        Play.Do("Space 10");
        Assert.True(Position(one.ControlNode).y > height + 0.2f);

        // Holding W, with Space on and off, carries the slinky end over end.
        Play.Start("Playground");
        Play.Do("wait 50");
        SlinkyController s = Play.Slinky(1);
        float z = s.SlinkyNodes.Average(node => Position(node).z);
        SlinkyNodeController control = s.ControlNode;
        int passes = 0;
        // Sixty rounds alternate W+Space and plain W for 25 steps each. A change of ControlNode
        // between rounds counts as one pass, and at least four passes plus 6 units of average Z
        // progress are required.
        for (int i = 0; i < 60; i++)
        {
            Play.Do(i % 2 == 0 ? "W+Space 25" : "W 25");
            if (s.ControlNode != control) passes++;
            control = s.ControlNode;
        }
        Assert.True(passes >= 4);
        Assert.True(s.SlinkyNodes.Average(node => Position(node).z) > z + 6);
    }

    [Fact]
    public void J16_AnEndOverASurfaceAttachesAndControlPassesToTheOtherEnd()
    {
        Play.Start("Playground");
        Play.Do("wait 20");
        SlinkyController s = Play.Slinky(1);
        Assert.Same(s.BaseNode, s.AttachNode);
        Assert.Same(s.TopNode, s.ControlNode);
        // Presses W one step at a time, up to 100 times, until the base stops being the attached
        // end.
        for (int i = 0; i < 100 && s.AttachNode == s.BaseNode; i++) Play.Do("W");
        Assert.Same(s.TopNode, s.AttachNode);
        Assert.Same(s.BaseNode, s.ControlNode);
        // Right after the swap attaching is blocked, and 26 waits later it is allowed again.
        Assert.False(s.AllowAttach);
        Play.Do("wait 26");
        Assert.True(s.AllowAttach);

        // Walking onto the ledge hinges that end to the ledge's body, and it walks on.
        Play.Start("Playground");
        Play.Do("wait 20");
        s = Play.Slinky(1);
        // Backs toward the ledge with up to six S+Space then S pairs, stopping once the top node
        // gains a HingeJoint.
        for (int i = 0; i < 6 && !s.TopNode.GetComponent<HingeJoint>(); i++) Play.Do("S+Space 25", "S 25");
        Assert.Same(GameObject.Find("Ledge").GetComponent<Rigidbody>(), s.TopNode.GetComponent<HingeJoint>().connectedBody);
        Assert.Same(s.BaseNode, s.ControlNode);
        for (int i = 0; i < 6 && s.TopNode.GetComponent<HingeJoint>(); i++) Play.Do("W+Space 25", "W 25");
        Assert.Null(s.TopNode.GetComponent<HingeJoint>());
    }

    [Fact]
    public void AttachIsRefusedWhileGrabbingOrWithinHalfASecond()
    {
        Play.Start("Playground");
        Play.Do("wait 30");
        SlinkyController s = Play.Slinky(1);
        s.GrabStart();
        // Attach is refused while grabbing, so the base stays attached.
        s.Attach(s.TopNode);
        Assert.Same(s.BaseNode, s.AttachNode);
        s.GrabStop();
        s.Attach(s.TopNode);
        Assert.Same(s.BaseNode, s.ControlNode);
        // This attach comes right after the previous one and is refused, so the top stays the
        // attached end.
        s.Attach(s.BaseNode);
        Assert.Same(s.TopNode, s.AttachNode);
    }

    [Fact]
    public void J17_GrabHoldsAGrabbableUntilReleaseAndFreesAGrabbedSlinky()
    {
        Play.Lobby(GameType.Playground, 2);
        Play.Do("wait 30");
        SlinkyController one = Play.Slinky(1), two = Play.Slinky(2);
        Transform crate = GameObject.Find("Crate").transform;
        // Placed 0.8 below the control node so that G reaches it. Two G steps hinge it to that
        // node, and one step without G removes the hinge.
        crate.position = Position(one.ControlNode) - new Vector3(0, 0.8f, 0);
        Play.Do("G 2");
        Assert.Same(one.ControlNode.Master.Physics.Rigid, crate.GetComponent<HingeJoint>().connectedBody);
        Play.Do("wait 1");
        Assert.Null(crate.GetComponent<HingeJoint>());
        // Moved 10 along X, out of reach of the next grab.
        crate.position += new Vector3(10, 0, 0);

        Assert.NotNull(two.AttachNode);
        // Puts slinky two's top node at a fixed offset from slinky one's control node. Grabbing it
        // must detach slinky two and record that node's Grabbable as slinky one's grabbed object.
        Move(two, Position(one.ControlNode) + new Vector3(0.43f, -0.4f, 0.25f) - Position(two.TopNode));
        Play.Do("G");
        Assert.Null(two.AttachNode);
        Assert.Same(two.TopNode.GetComponent<Grabbable>(), one.Master.Data.GrabbedObject);
        Play.NoErrors();

        // Next to nothing, G grabs nothing, not even the slinky's own rings.
        Play.Start("Playground");
        // W+G for 16 steps with nothing in reach leaves GrabbedObject null and the base still
        // attached.
        Play.Do("wait 20", "W+G 16");
        Assert.Null(Play.Slinky(1).Master.Data.GrabbedObject);
        Assert.Same(Play.Slinky(1).BaseNode, Play.Slinky(1).AttachNode);
    }

    [Fact]
    public void J18_NodePhysicsAnchorsCapsTumblesAndWeighs()
    {
        Play.Lobby(GameType.Playground, 2);
        Play.Do("wait 30");
        SlinkyController s = Play.Slinky(1);
        Rigidbody anchor = s.BaseNode.Master.Physics.Rigid, top = s.TopNode.Master.Physics.Rigid;
        // The attached base is heavy and damped, with mass and drag of 10, while the top weighs 1.
        Assert.Equal(10, anchor.mass);
        Assert.Equal(10, anchor.drag);
        Assert.Equal(1, top.mass);

        // A slinky grabbed by another is picked up until it attaches again.
        SlinkyController two = Play.Slinky(2);
        Move(two, Position(s.ControlNode) + new Vector3(0.43f, -0.4f, 0.25f) - Position(two.SlinkyNodes[4]));
        Play.Do("G");
        // While grabbed, every node of slinky two weighs 0.5. After 60 waits it has attached again
        // and node 3 is back to 1.
        Assert.All(two.SlinkyNodes, node => Assert.Equal(0.5f, node.Master.Physics.Rigid.mass));
        Play.Do("wait 60");
        Assert.NotNull(two.AttachNode);
        Assert.Equal(1, two.SlinkyNodes[3].Master.Physics.Rigid.mass);

        top.transform.rotation = Quaternion.Euler(30, 0, 0);
        top.velocity = new Vector3(40, 0, 0);
        Play.Do("wait 1");
        // A 40 X velocity is cut to at most 20.5 within one step, and the 30 degree tilt leaves a
        // nonzero angular velocity.
        Assert.True(top.velocity.x <= 20.5f);
        Assert.NotEqual(Vector3.zero, top.angularVelocity);

    }

    [Fact]
    public void J19_EachCostumeModeSitsAtItsHeightWithItsParts()
    {
        Play.Start("Playground");
        SlinkyController s = Play.Slinky(1);
        foreach (GameObject prefab in Play.Find<SlinkySpawn>("GameStart").Costumes)
        {
            CostumeController costume = Object.Instantiate(prefab).GetComponent<CostumeController>();
            costume.Setup(s);
            Transform model = costume.transform.GetChild(0);
            // DIRECT parents the costume to node 7. STIFF fixes its model to node 3 with a convex
            // collider and a rigidbody. SPRINGY hinges the model to node 5. Any other mode stays
            // unparented at node 7's position.
            switch (costume.attachMode)
            {
                case CostumeController.AttachMode.DIRECT:
                    Assert.Same(s.SlinkyNodes[7].transform, costume.transform.parent);
                    break;
                case CostumeController.AttachMode.STIFF:
                    Assert.Same(s.SlinkyNodes[3].Master.Physics.Rigid, model.GetComponent<FixedJoint>().connectedBody);
                    Assert.True(model.GetComponent<MeshCollider>().convex && model.GetComponent<Rigidbody>());
                    break;
                case CostumeController.AttachMode.SPRINGY:
                    Assert.Same(s.SlinkyNodes[5].Master.Physics.Rigid, model.GetComponent<HingeJoint>().connectedBody);
                    break;
                default:
                    Assert.Null(costume.transform.parent);
                    Assert.Equal(Position(s.SlinkyNodes[7]), costume.transform.position);
                    break;
            }
        }
    }

    [Fact]
    public void J20_EachSlinkyGetsItsCameraOnItsOwnStrip()
    {
        Play.Lobby(GameType.Playground, 2);
        Play.Do("wait 2");
        Camera left = Play.Find<Camera>("Camera1"), right = Play.Find<Camera>("Camera2");
        // Two players split the screen into two strips 0.5 wide, at X 0 and X 0.5, and each camera
        // is centred in X on its own slinky's middle.
        Assert.Equal((0f, 0.5f), (left.rect.x, left.rect.width));
        Assert.Equal((0.5f, 0.5f), (right.rect.x, right.rect.width));
        Assert.Equal(Middle(Play.Slinky(1)).x, left.transform.position.x, 4);
        Assert.Equal(Middle(Play.Slinky(2)).x, right.transform.position.x, 4);
    }

    [Theory]
    [InlineData(1, 0, 1f)]
    [InlineData(3, 2, 0.3333f)]
    [InlineData(4, 3, 0.24f)]
    public void CamManagerStripWidthsFollowThePlayerCount(int players, int index, float width)
    {
        Play.Start("Playground");
        Camera camera = Play.Find<Camera>("Camera4");
        camera.GetComponent<CamManager>().InitiateManager(Play.Slinky(1), players, index);
        // Strip X is index × width. For example, with three players at index 2, X = 2 × 0.3333 =
        // 0.6666, at full height.
        Assert.Equal((index * width, width, 1f), (camera.rect.x, camera.rect.width, camera.rect.height));
    }

    [Fact]
    public void J21_FollowModesTrackThePlayers()
    {
        Play.Start("Playground");
        Play.Do("wait 30");
        Transform rig = GameObject.Find("Camera1").transform;
        Assert.Equal(Middle(Play.Slinky(1)).x, rig.position.x, 4);
        Assert.True(rig.position.y > 6 && rig.position.z < -8);
        // Far along X, the height and depth keep their offset from the reference point.
        Move(Play.Slinky(1), new Vector3(20, 0, 0));
        Play.Do("wait 1");
        // Twenty units along X, the rig still matches the middle's X but holds Y at 7.2 and Z at
        // -9.6.
        Assert.Equal(new Vector3(Middle(Play.Slinky(1)).x, 7.2f, -9.6f), rig.position);

        Play.Start("ArtHeist");
        Play.Do("wait 30");
        Vector3 middle = Middle(Play.Slinky(1));
        // ArtHeist fixes X at -12 and Y at 6 and stays 8 ahead in Z. Escalator fixes X at 0 and
        // sits 3 above and 6 behind the middle.
        Assert.Equal(new Vector3(-12, 6, middle.z + 8), Camera.main.transform.position);

        Play.Start("Escalator");
        Play.Do("wait 30");
        middle = Middle(Play.Slinky(1));
        Assert.Equal(new Vector3(0, middle.y + 3, middle.z - 6), GameObject.Find("Camera1").transform.position);
    }

    [Fact]
    public void J22_SegmentCameraAdvancesPastATriggerAndReturns()
    {
        Play.Start("ArtHeist");
        Play.Do("wait 10");
        // The next segment's camera is turned so that its Z angle reads back as 360 or 0.
        Transform next = Play.Get<Transform>(Object.FindObjectsOfType<AH_AssistantManager>().Single(level => level.transform.position.z == -2), "camReferencePoint");
        next.rotation = Quaternion.Euler(5, -60, 0);
        Move(Play.Slinky(1), new Vector3(0, 0, -1));
        Play.Do("wait 3");
        Assert.Contains(Engine.Lines, line => line.StartsWith("Transition starting"));
        // The rig eases toward it over the transition time, then follows again.
        Assert.True(Camera.main.transform.position.x < -11.5f && Quaternion.Angle(Camera.main.transform.rotation, next.rotation) > 50);
        Play.Do("wait 50");
        Assert.True(Play.Logged("Transition ended"));
        // After the transition the rig sits at X -11. Stepping back 2 in Z logs True! and returns
        // it to -12.
        Assert.Equal(-11, Camera.main.transform.position.x);
        Move(Play.Slinky(1), new Vector3(0, 0, 2));
        Play.Do("wait 50");
        Assert.True(Play.Logged("True!"));
        Assert.Equal(-12, Camera.main.transform.position.x);
    }

    static void Move(SlinkyController s, Vector3 by)
    {
        foreach (SlinkyNodeController node in s.SlinkyNodes) node.transform.position += by;
    }

    [Theory]
    [InlineData(true, 8, 3, true)]
    [InlineData(true, 12, 3, false)]
    [InlineData(false, 12, 6, true)]
    [InlineData(false, 10, 6, false)]
    public void WithinAreaNeedsBothAxesPastTheTrigger(bool next, float x, float z, bool within)
    {
        // The trigger is at (10, 5). With next true, both coordinates must be below it: (8, 3)
        // counts and (12, 3) does not. With next false, both must be strictly above it: (12, 6)
        // counts and (10, 6) does not.
        Assert.Equal(within, new BehaviourChecks(new Vector2(10, 5), null, null, 0).withinArea(next, new Vector2(x, z)));
    }

    [Fact]
    public void J23_CameraFollowsTheSlinkysCentreAfterADelay()
    {
        Play.Start("Debug");
        Play.Do("wait 10");
        // For the first 10 waits the camera holds (0, 4, -8). By 20 waits it sits at that offset
        // plus the average of the eight node positions.
        Assert.Equal(new Vector3(0, 4, -8), Camera.main.transform.position);
        Play.Do("wait 10");
        Vector3 centre = Play.Slinky(1).SlinkyNodes.Aggregate(Vector3.zero, (sum, node) => sum + Position(node)) / 8;
        Assert.Equal(new Vector3(0, 4, -8) + centre, Camera.main.transform.position);
    }
}
