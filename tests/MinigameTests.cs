/*
 * Exercises four minigames in their own scenes: ArtHeist, NaughtsNCross and Escalator. ArtHeist
 * covers scoring, breakables and lasers. NaughtsNCross covers piece spawning, piece lifetimes,
 * placement zones and board results. Escalator covers the moving steps and race speed. Tests start
 * a scene and let frames run, then move slinky nodes, set velocities or call game methods
 * directly, and read the results; private fields are reached through Play.Get. The wait counts
 * carry the timing under test, so changing them changes what is checked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MinigameTests
{
    /// <summary>
    /// The AH_Manager on the object named Board holds the ArtHeist scores.
    /// </summary>
    static AH_Manager Scores { get { return Play.Find<AH_Manager>("Board"); } }

    /// <summary>
    /// Every node is shifted by the same offset, so the slinky keeps its shape.
    /// </summary>
    static void Move(SlinkyController s, Vector3 by)
    {
        foreach (SlinkyNodeController node in s.SlinkyNodes) node.transform.position += by;
    }

    /// <summary>
    /// Shifts the whole slinky so that its top node lands exactly on the given position.
    /// </summary>
    static void MoveTopNodeTo(SlinkyController s, Vector3 position)
    {
        Move(s, position - s.TopNode.transform.position);
    }

    [Fact]
    public void J24_TenLevelsStandEndToEndEachRegisteredWithTheCamera()
    {
        Play.Start("ArtHeist");
        Play.Do("wait 1");
        float[] z = Object.FindObjectsOfType<AH_AssistantManager>().Select(level => level.transform.position.z).OrderByDescending(v => v).ToArray();
        // Sorted from largest z down, the ten levels must sit at 0, -2, ... -18.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i * -2f), z);
        // The camera's private checks list must hold one entry per level.
        Assert.Equal(10, Play.Get<List<BehaviourChecks>>(Camera.main.GetComponent<AH_CamController>(), "checks").Count);
    }

    [Fact]
    public void J25_ScoresStartAtTheDefaultAndPenaltiesSubtract()
    {
        Play.Start("ArtHeist");
        Play.Do("wait 1");
        // Player numbers count from 1. Report(2, 10) takes 10 from index 1, which leaves the shown
        // score at 100 because the Score text follows index 0. Report(1, 5) then shows 95 there.
        Assert.Equal(new[] { 100f, 100f, 100f, 100f }, Scores._playerScores);
        Scores.Report(2, 10);
        Assert.Equal("Score: 100", Play.Find<Text>("Score").text);
        Scores.Report(1, 5);
        Assert.Equal(new[] { 95f, 90f, 100f, 100f }, Scores._playerScores);
        Assert.Equal("Score: 95", Play.Find<Text>("Score").text);
    }

    [Fact]
    public void J26_AFastSlinkyBreaksAPlayerVaseAndBlamePassesAlongAChain()
    {
        // Player 1 walks down the gallery: it breaks the player vase at its edge, and knocks the next
        // vase into the heavy one behind it.
        Play.Start("ArtHeist");
        Play.Do("wait 50");
        for (int i = 0; i < 6; i++) Play.Do("S+Space 25", "S 25");
        Assert.Null(GameObject.Find("PlayerVase"));
        // Breaking the vase leaves a VasePieces clone blamed on player 1. Score 90 means player 1
        // was charged 10, and the heavy mass-10 breakable's supervisor is also blamed on player 1.
        Assert.Equal(1, Object.FindObjectsOfType<BreakableController>().Single(b => b.name == "VasePieces(Clone)")._LastPlayerTouch);
        Assert.Equal("Score: 90", Play.Find<Text>("Score").text);
        Assert.Equal(1, Object.FindObjectsOfType<AH_Breakable>().Single(b => b.GetComponent<Rigidbody>().mass == 10)._supervisor._LastPlayerTouch);

        // A blamed breakable hitting another fast breaks it, and its player is charged.
        Play.Start("ArtHeist");
        Play.Do("wait 5");
        // The breakables at z -6 are gathered. The first is blamed on player 3, placed 1.1 to the
        // right of the second and sent left at 5.
        BreakableController[] chain = Object.FindObjectsOfType<AH_Breakable>().Where(b => b.transform.position.z == -6).Select(b => b._supervisor).ToArray();
        chain[0].LastTouch(3);
        chain[0].transform.position = chain[1].transform.position + new Vector3(1.1f, 0, 0);
        chain[0].GetComponent<Rigidbody>().velocity = new Vector3(-5, 0, 0);
        Play.Do("wait 2");
        // The second breakable is expected to break, with player 3 (index 2) charged 20, from 100
        // to 80.
        Assert.True(chain[1] == null);
        Assert.Equal(80f, Scores._playerScores[2]);

        // A breakable with no supervisor still breaks.
        AH_Breakable lone = Play.Find<AH_Breakable>("PlayerVase");
        // With the supervisor cleared, the vase is dropped from 0.5 higher at 5 downward.
        lone._supervisor = null;
        lone.transform.position += new Vector3(0, 0.5f, 0);
        lone.GetComponent<Rigidbody>().velocity = new Vector3(0, -5, 0);
        Play.Do("wait 10");
        Assert.True(lone == null);
        Play.NoErrors();
    }

    /// <summary>
    /// PlayerVase hit at speed 1 and Vase hit at speed 10 must both survive, yet each still records
    /// player 1 as its last touch.
    /// </summary>
    [Theory]
    [InlineData("PlayerVase", 1)]
    [InlineData("Vase", 10)]
    public void BreakablesNeedASpeedAboveTheTipAndPlayerBreakableForSlinkies(string name, float speed)
    {
        Play.Start("ArtHeist");
        Play.Do("wait 5");
        SlinkyController s = Play.Slinky(1);
        GameObject vase = GameObject.Find(name);
        // The top node is placed 0.7 in front of the vase in z and then sent toward it along -z.
        MoveTopNodeTo(s, vase.transform.position + new Vector3(0, 0, 0.7f));
        s.TopNode.Master.Physics.Rigid.velocity = new Vector3(0, 0, -speed);
        Play.Do("wait 5");
        Assert.True(vase != null);
        Assert.Equal(1, vase.GetComponent<BreakableController>()._LastPlayerTouch);
    }

    /// <summary>
    /// The laser at z -16 is the one checked.
    /// </summary>
    static AH_LaserWire Laser { get { return Object.FindObjectsOfType<AH_LaserWire>().Single(l => l.transform.position.z == -16); } }

    [Fact]
    public void J27_TheBeamStopsAtABlockerAndASlinkyInItIsChargedOnce()
    {
        Play.Start("ArtHeist");
        Play.Do("wait 5");
        LineRenderer beam = Laser.GetComponent<LineRenderer>();
        // A vase at x 1 in the beam's path must end the beam at (1.5, 0.3, -16).
        GameObject.Find("Vase").transform.position = new Vector3(1, 0.5f, -16);
        Play.Do("wait 1");
        Assert.Equal(new Vector3(1.5f, 0.3f, -16), beam.GetPosition(1));

        // With the vase moved away and player 1's slinky moved into the beam, player 1 is charged
        // 10. The beam goes off and stays off after 300 more frames, with no second charge.
        GameObject.Find("Vase").transform.position = new Vector3(20, 0.5f, -16);
        Move(Play.Slinky(1), new Vector3(0, 0, -16));
        Play.Do("wait 2");
        Assert.Equal(90f, Scores._playerScores[0]);
        Assert.False(beam.enabled);
        Play.Do("wait 300");
        Assert.False(beam.enabled);
        Assert.Equal(90f, Scores._playerScores[0]);
        Play.NoErrors();
    }

    [Fact]
    public void J28_LasersBlinkInTheirPatternAndAReportTripsThemAll()
    {
        Play.Start("ArtHeist");
        Play.Do("wait 1");
        LineRenderer beam = Laser.GetComponent<LineRenderer>();
        var pattern = new List<bool>();
        // Each wait is the target frame minus Time.frameCount. The beam is expected off at 155, on
        // at 164, and alternating the same way through 250.
        foreach (int frame in new[] { 155, 164, 170, 179, 200, 235, 244, 250 })
        {
            Play.Do("wait " + (frame - Time.frameCount));
            pattern.Add(beam.enabled);
        }
        Assert.Equal(new[] { false, true, false, true, false, true, false, true }, pattern);

        LaserFlicker flicker = Laser.GetComponentInParent<LaserFlicker>();
        // Blaming player 2 and reporting charges index 1 by 10. It also turns the beam off at once
        // and keeps it off for the next 250 frames.
        flicker.LastTouch(2);
        flicker.Report();
        Assert.False(beam.enabled);
        Assert.Equal(90f, Scores._playerScores[1]);
        Play.Do("wait 250");
        Assert.False(beam.enabled);
    }

    static NC_Spawner Spawner { get { return Play.Find<NC_Spawner>("Spawner"); } }

    static PlaceableObj[] Pieces { get { return Object.FindObjectsOfType<PlaceableObj>(); } }

    [Fact]
    public void J29_SpawnerPoursAtAnotherPointEachTimeUpToItsCap()
    {
        Play.Start("NaughtsNCross");
        Play.Do("wait 170");
        // At this point exactly one piece exists.
        Vector3 first = Assert.Single(Pieces).transform.position;
        Play.Do("wait 265");
        // Pieces at the pour point (2, 4) are left out. The two remaining must lie at different
        // x-z points.
        Vector3[] poured = Pieces.Select(p => p.transform.position).Where(p => p.x != 2 || p.z != 4).ToArray();
        Assert.Equal(2, poured.Length);
        Assert.NotEqual((poured[0].x, poured[0].z), (poured[1].x, poured[1].z));

        // Twelve forced spawns must stop at 10 pieces in all, with both tags present. Dropping one
        // to y -30 frees room again.
        for (int i = 0; i < 12; i++) Spawner.Spawn(new Vector3(-5, 1, -5));
        Assert.Equal(10, Pieces.Length);
        Assert.False(Spawner.canSpawn);
        Assert.Contains(Pieces, p => p.CompareTag("Naught"));
        Assert.Contains(Pieces, p => p.CompareTag("Cross"));
        Pieces[0].transform.position = new Vector3(-5, -30, -5);
        Play.Do("wait 1");
        Assert.True(Spawner.canSpawn);
    }

    [Fact]
    public void J30_PourerPoursOnItsOwnCycleUnlessTheSpawnerIsFull()
    {
        Play.Start("NaughtsNCross");
        Play.Do("wait 350");
        // After 350 frames a piece is expected at the pour point (2, 4).
        Assert.Contains(Pieces, p => p.transform.position.x == 2 && p.transform.position.z == 4);

        Play.Start("NaughtsNCross");
        Play.Do("wait 1");
        // Filling the spawner to 10 first must stop the pour at that point.
        for (int i = 0; i < 10; i++) Spawner.Spawn(new Vector3(-5, 1, -5));
        Play.Do("wait 350");
        Assert.DoesNotContain(Pieces, p => p.transform.position.x == 2 && p.transform.position.z == 4);
    }

    [Fact]
    public void J31_AGrabbedChainPulledAboveItsHeightSpawnsPieces()
    {
        // Player 1 walks up to the chain, grabs it and rises until it knocks against its fixture.
        Play.Start("NaughtsNCross");
        Play.Do("wait 50");
        for (int i = 0; i < 5; i++) Play.Do("W+Space 25", "W 25");
        // Before the pulls nothing sits at (2, 6); after them, the chain is grabbed and a piece
        // appears there.
        Assert.DoesNotContain(Pieces, p => p.transform.position.x == 2 && p.transform.position.z == 6);
        Play.Do("G+Space 20", "G 20", "G+Space 20", "G 20", "G+Space 20");
        Assert.True(Play.Find<NC_PullChain>("PullChain")._grabbed);
        Assert.Contains(Pieces, p => p.transform.position.x == 2 && p.transform.position.z == 6);
    }

    [Fact]
    public void J32_APieceFlashesThenDiesUnlessClaimedAndDiesWhenItFalls()
    {
        Play.Start("NaughtsNCross");
        Play.Do("wait 1");
        Spawner.Spawn(new Vector3(-5, 1, -5));
        PlaceableObj piece = Pieces[0];
        // An unclaimed piece is expected at DeathsDoor by frame 410. Its colour changes within the
        // next 10 frames, it reaches Dying 280 frames later and is destroyed within 200 more.
        Play.Do("wait 410");
        Assert.Equal(PlaceableObj.Condition.DeathsDoor, piece._howIFeel);
        Color shade = piece.GetComponentInChildren<MeshRenderer>().material.color;
        Play.Do("wait 10");
        Assert.NotEqual(shade, piece.GetComponentInChildren<MeshRenderer>().material.color);
        Play.Do("wait 280");
        Assert.Equal(PlaceableObj.Condition.Dying, piece._howIFeel);
        Play.Do("wait 200");
        Assert.True(piece == null);

        Spawner.Spawn(new Vector3(-5, 1, -5));
        Spawner.Spawn(new Vector3(-5, 1, -7));
        // The piece locked with GetMyLock(null) must stay Stable after 900 frames. The other,
        // pushed to y -25, must be gone, so Single finds one piece at x -5.
        Pieces[0].GetMyLock(null);
        Pieces[1].transform.position = new Vector3(-5, -25, -7);
        Play.Do("wait 900");
        Assert.Equal(PlaceableObj.Condition.Stable, Assert.Single(Pieces, p => p.transform.position.x == -5)._howIFeel);
    }

    static NC_PlacementZone Zone(string name) { return Play.Find<NC_PlacementZone>(name); }

    [Fact]
    public void J33_AnUprightPieceLocksIntoTheZoneAndReportsItsCell()
    {
        Play.Start("NaughtsNCross");
        Play.Do("wait 1");
        Spawner.Spawn(new Vector3(0, 1, 6));
        Play.Do("wait 40");
        PlaceableObj piece = Pieces.Single(p => p.transform.position.x == 0 && p.transform.position.z == 6);
        // Zone11 must hold the piece as its key before the move-in animation ends.
        Assert.Same(piece.gameObject, Zone("Zone11")._currentKey);
        // The piece moves into place over the zone's animation time.
        Assert.NotEqual(new Vector3(0, 0.1f, 6), piece.transform.position);
        Play.Do("wait 60");
        Assert.Equal(new Vector3(0, 0.1f, 6), piece.transform.position);
        Assert.Null(piece.GetComponent<Rigidbody>());
        Assert.Equal(PlaceableObj.Condition.Stable, piece._howIFeel);
        // Cell [1, 1] of the private board must hold a fill whose name equals the piece's tag.
        Assert.Equal(piece.tag, Play.Get<BoardPlace[,]>(Play.Find<NC_BoardManager>("BoardManager"), "_board")[1, 1].piece.ToString());
        // Wiping the zone destroys the piece after a frame and clears the key.
        Zone("Zone11").Wipe();
        Play.Do("wait 1");
        Assert.True(piece == null && Zone("Zone11")._currentKey == null);
    }

    [Fact]
    public void AWinWipesThePiecesAndFreesTheirRoomInTheSpawner()
    {
        Play.Start("NaughtsNCross");
        Play.Do("wait 1");
        Spawner.Spawn(new Vector3(0, 1, 6));
        // One piece lands in Zone11 and nine more fill the spawner to its cap.
        for (int i = 0; i < 9; i++) Spawner.Spawn(new Vector3(-5, 1, -5));
        Play.Do("wait 100");
        Assert.False(Spawner.canSpawn);
        NC_BoardManager board = Play.Find<NC_BoardManager>("BoardManager");
        BoardPlace.BoardFill fill = Play.Get<BoardPlace[,]>(board, "_board")[1, 1].piece;
        // Two more fills of the same kind at [1, 0] and [1, 2] complete row 1 through [1, 1].
        board.PlacementUpdate(fill, new[] { 1, 0 });
        board.PlacementUpdate(fill, new[] { 1, 2 });
        Play.Do("wait 1");
        // The win removes the zone's piece, leaving 9 and freeing room. The pourer then brings the
        // count back to 10 within 400 frames.
        Assert.Equal(9, Pieces.Length);
        Assert.True(Spawner.canSpawn);
        Play.Do("wait 400");
        Assert.Equal(10, Pieces.Length);
    }

    /// <summary>
    /// A 20° tilt or an x offset of 0.7 is refused. A 170° tilt at offset 0.3 locks, so a piece
    /// turned nearly upside down still counts.
    /// </summary>
    [Theory]
    [InlineData(20, 0, false)]
    [InlineData(0, 0.7f, false)]
    [InlineData(170, 0.3f, true)]
    public void PlacementNeedsAnUprightPieceCloseEnough(float tilt, float offset, bool locks)
    {
        Play.Start("NaughtsNCross");
        Play.Do("wait 1");
        Spawner.Spawn(new Vector3(offset, 1, 6));
        PlaceableObj piece = Pieces[0];
        piece.transform.rotation = Quaternion.Euler(tilt, 0, 0);
        Play.Do("wait 40");
        Assert.Equal(locks, Zone("Zone11")._currentKey == piece.gameObject);
    }

    [Fact]
    public void APieceLockedByAnotherZoneIsRefused()
    {
        Play.Start("NaughtsNCross");
        Play.Do("wait 1");
        Spawner.Spawn(new Vector3(0, 1, 6));
        // A piece already locked by Zone00 must be refused by Zone11.
        Pieces[0].GetMyLock(Zone("Zone00"));
        Play.Do("wait 40");
        Assert.Null(Zone("Zone11")._currentKey);
    }

    [Theory]
    [InlineData(1, 0, 1, 1, 1, 2)]
    [InlineData(0, 2, 1, 2, 2, 2)]
    [InlineData(0, 0, 1, 1, 2, 2)]
    [InlineData(0, 2, 1, 1, 2, 0)]
    public void J34_ThreeInALineWinsAndTheBoardIsWiped(int r1, int c1, int r2, int c2, int r3, int c3)
    {
        Play.Start("NaughtsNCross");
        Play.Do("wait 1");
        NC_BoardManager board = Play.Find<NC_BoardManager>("BoardManager");
        board.PlacementUpdate(BoardPlace.BoardFill.Cross, new[] { r1, c1 });
        // Naught goes to (2 − r1, 2 − c1), with column 0 instead when that equals c1. That gives
        // (1, 2), (2, 0), (2, 2) and (2, 0) for the four cases, so in all but the second the last
        // Cross is placed on the Naught's cell.
        board.PlacementUpdate(BoardPlace.BoardFill.Naught, new[] { 2 - r1, 2 - c1 == c1 ? 0 : 2 - c1 });
        board.PlacementUpdate(BoardPlace.BoardFill.Cross, new[] { r2, c2 });
        Assert.False(Play.Logged("Cross wins"));
        board.PlacementUpdate(BoardPlace.BoardFill.Cross, new[] { r3, c3 });
        Assert.True(Play.Logged("Cross wins"));
        // After the win every cell must be back to none.
        Assert.All(Play.Get<BoardPlace[,]>(board, "_board").Cast<BoardPlace>(), cell => Assert.Equal(BoardPlace.BoardFill.none, cell.piece));
    }

    [Fact]
    public void AFullBoardWithoutALineIsADraw()
    {
        Play.Start("NaughtsNCross");
        Play.Do("wait 1");
        NC_BoardManager board = Play.Find<NC_BoardManager>("BoardManager");
        // Laid out by row (i / 3) and column (i % 3), this gives XOX, XOO, OXX, with no row,
        // column or diagonal of one kind.
        string cells = "XOXXOOOXX";
        for (int i = 0; i < 9; i++) board.PlacementUpdate(cells[i] == 'X' ? BoardPlace.BoardFill.Cross : BoardPlace.BoardFill.Naught, new[] { i / 3, i % 3 });
        Assert.True(Play.Logged("Draw"));
        Assert.DoesNotContain(Engine.Lines, line => line.EndsWith("wins"));
    }

    static Escalator Steps()
    {
        // With EscBoardController inactive, the test sets the step speed to 2 itself.
        GameObject.Find("EscBoardController").SetActive(false);
        Escalator escalator = Play.Find<Escalator>("Escalator1");
        escalator.speed = 2;
        Play.Do("wait 1");
        return escalator;
    }

    [Fact]
    public void J35_StepsRunAlongTheSlopeAndWrapAtBothEndsEitherWay()
    {
        Play.Start("Escalator");
        Escalator escalator = Steps();
        Transform middle = escalator.steps[4], lowest = escalator.steps[0];
        Vector3 before = middle.position;
        Play.Do("wait 10");
        // The step moves 0.4 along the normalised down-slope (0, -0.5, -1). That is speed 2 over
        // 10 steps of the stub's 0.02 s.
        Assert.Equal(before + new Vector3(0, -0.5f, -1).normalized * 0.4f, middle.position);
        Play.Do("wait 40");
        // By now the lowest step is expected to have wrapped to height 3.5.
        Assert.Equal(3.5f, lowest.position.y);

        Play.Start("Escalator");
        escalator = Steps();
        escalator.isGoingUp = true;
        Play.Do("wait 10");
        // Going up, the top step wraps to height 0 near the low end, and the middle step rises.
        Assert.Equal(0, escalator.steps[8].position.y);
        Assert.True(escalator.steps[8].position.z < 1);
        Assert.True(escalator.steps[4].position.y > before.y);
    }

    [Fact]
    public void J36_RaceWarmsUpThenSpeedsByDistanceShuntsAndEliminates()
    {
        // Two players reach the race after some time in the menus.
        Play.Start("ModeSelection");
        Play.Do("wait 150");
        // With isTesting off and device 4 in slot 1, two players enter the race.
        Data.inst.isTesting = false;
        Data.inst.playerInputDeviceIDs[1] = 4;
        Data.inst.StartGameMode(GameMode.Custom, new List<GameType> { GameType.Escalator });
        Play.Do("wait 1");
        Escalator one = Play.Find<Escalator>("Escalator1"), two = Play.Find<Escalator>("Escalator2");
        Play.Do("wait 50");
        // During warm-up the speed is expected near 0.1.
        Assert.InRange(one.speed, 0.09f, 0.11f);
        Play.Do("wait 310");
        Assert.Contains(Engine.Lines, line => line.StartsWith("Shunt case"));

        // Player 1 walks onto its escalator and is carried down: the speed follows its distance.
        var speeds = new List<float>();
        for (int i = 0; i < 800; i++)
        {
            Play.Do(i % 40 < 20 ? "W+Space" : "W");
            speeds.Add(one.speed);
        }
        // Over the 800 frames, speeds of exactly 0.3 and exactly 1.5 must appear, and also values
        // strictly between them.
        Assert.Contains(0.3f, speeds);
        Assert.Contains(speeds, v => v > 0.3f && v < 1.5f);
        Assert.Contains(1.5f, speeds);

        // Player 2 behind the lose point is out and stays out through a shunt; player 1 races on.
        Move(Play.Slinky(2), new Vector3(0, 0, -3));
        Play.Do("wait 300");
        Assert.Equal(0, two.speed);
        Assert.NotEqual(0, one.speed);
        Play.NoErrors();
    }

    [Theory]
    [InlineData(12.5f, 2.25f)]
    [InlineData(15.5f, 1.5f)]
    [InlineData(10.5f, 0)]
    public void ShuntPatternFollowsTheLastDigitOfTheDistances(float win, float speed)
    {
        Play.Start("Escalator");
        Play.Do("wait 245");
        SlinkyController s = Play.Slinky(1);
        // WinPoint is placed win ahead of the slinky's furthest node in z. Distances 12.5, 15.5
        // and 10.5 must give speeds 2.25, 1.5 and 0.
        GameObject.Find("WinPoint").transform.position = new Vector3(0, 0, win + Mathf.Max(s.ControlNode.transform.position.z, s.AttachNode.transform.position.z));
        Play.Do("wait 10");
        Assert.Equal(speed, Play.Find<Escalator>("Escalator1").speed);
    }
}
