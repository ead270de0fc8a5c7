/*
 * Drives the menus and the flow between games through whole scenes. The scenes covered are the
 * lobby, player panels, mode selection and its panels, the Data object that orders games by mode,
 * end screens, team assignment, the debug scene and per-pad input. Each test starts a scene
 * through Play and feeds it key presses, button clicks and waits. It then reads shared statics
 * such as Data.inst, InputManager.inputs and LobbyManager.inst, and checks what GameObject.Find
 * returns.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The name comes from the active scene's build index, looked up through Engine.SceneName.
    /// </summary>
    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>
    /// The assertions read a null result as the object being hidden, so this serves as the
    /// is-active check.
    /// </summary>
    static bool Active(string name) { return GameObject.Find(name) != null; }

    /// <summary>
    /// A highlighted menu entry is expected at alpha 1 and the others at 0.5.
    /// </summary>
    static float Alpha(string name) { return Play.Find<Image>(name).color.a; }

    [Fact]
    public void J01_LobbyJoinClaimsTheLowestFreeSlotOncePerDevice()
    {
        Play.Start("MainMenu");
        Play.Do("O", "E", "O");
        // The device behind O takes slot 0 and the device behind E takes slot 1. The second O
        // claims no further slot.
        Assert.Equal(new[] { 1, 0, -1, -1 }, Data.inst.playerInputDeviceIDs);
        Assert.True(Active("PlayerPanel1") && Active("PlayerPanel2") && !Active("PlayerPanel3"));
        // The keyboard input built for slot 0 maps its a key to O, the key that joined.
        Assert.Equal(KeyCode.O, ((InputByKeyboard)InputManager.inputs[0]).keyBoardInput.a);
        // A pad pressing A in a full lobby joins once a slot is free.
        Play.Do("Return", "Alpha0", "Joystick1Button0", "U", "U", "wait 1", "Joystick1Button0");
        // After the sequence, slot 0 holds device 4 and slots 1 to 3 hold devices 0, 2 and 3.
        Assert.Equal(new[] { 4, 0, 2, 3 }, Data.inst.playerInputDeviceIDs);
        Play.NoErrors();
    }

    [Fact]
    public void J02_PlayerPanelCyclesColourAndCostumeReadiesAndLeaves()
    {
        Play.Start("MainMenu");
        // The presses after the wait are expected to leave the first panel's palette green and its
        // costume named Halo.
        Play.Do("E", "O", "wait 1", "A", "S", "D");
        Assert.Equal(Color.green, Play.Find<Image>("Palette").color);
        Assert.Equal("Halo", Play.Find<Text>("CostumeName").text);
        Play.Do("E");
        PlayerPanel panel = Play.Find<PlayerPanel>("PlayerPanel1");
        // Readying sets isReady and hides the panel's first child.
        Assert.True(panel.isReady && !panel.transform.GetChild(0).gameObject.activeSelf);
        // The first Q undoes the ready and the second leaves. Leaving clears both the device slot
        // (-1) and that slot's input entry.
        Play.Do("Q", "Q");
        Assert.False(Active("PlayerPanel1"));
        Assert.Equal(-1, Data.inst.playerInputDeviceIDs[0]);
        Assert.True(InputManager.inputs[0] == null);
        // A fresh E press after leaving brings the panel back.
        Play.Do("E", "wait 1");
        Assert.True(Active("PlayerPanel1"));
    }

    [Fact]
    public void J03_AllReadyLoadsModeSelection()
    {
        Play.Start("MainMenu");
        // E pressed again readies only its own player, so the scene stays. Once O does the same,
        // ModeSelection loads after the wait.
        Play.Do("E", "O", "wait 1", "E", "wait 1");
        Assert.Equal("MainMenu", Scene);
        Play.Do("O", "wait 1");
        Assert.Equal("ModeSelection", Scene);
    }

    /// <summary>
    /// States are cast from ints to LobbyManager.PlayerState. {2,0,2,0} must load ModeSelection,
    /// while {2,1,0,0} and all zeros keep the lobby.
    /// </summary>
    [Theory]
    [InlineData(new[] { 2, 0, 2, 0 }, "ModeSelection")]
    [InlineData(new[] { 2, 1, 0, 0 }, "MainMenu")]
    [InlineData(new[] { 0, 0, 0, 0 }, "MainMenu")]
    public void OnPlayerChangeStateLoadsOnlyWithNoneActiveAndOneReady(int[] states, string scene)
    {
        Play.Start("MainMenu");
        Play.Do("wait 1");
        // The states are written straight into the array before the call, so the decision rests on
        // the whole array and not on key presses.
        for (int i = 0; i < states.Length; i++) LobbyManager.inst.playerStates[i] = (LobbyManager.PlayerState)states[i];
        LobbyManager.inst.OnPlayerChangeState(0, (LobbyManager.PlayerState)states[0]);
        Play.Do("wait 1");
        Assert.Equal(scene, Scene);
    }

    [Fact]
    public void J04_ModeMenuMovesTheHighlightAndOpensThatPanel()
    {
        Play.Start("ModeSelection");
        Play.Do("A");
        // A from the start highlights Adventure, and two D presses then move the highlight to
        // Custom.
        Assert.Equal(1f, Alpha("Adventure"));
        Play.Do("D", "D");
        Assert.Equal(1f, Alpha("Custom"));
        Assert.Equal(0.5f, Alpha("QuickPlay"));
        Play.Do("E");
        // Opening Custom must hide both the top panel and the quick play panel.
        Assert.True(Active("CustomPanel") && !Active("TopPanel") && !Active("QuickPlayPanel"));
    }

    [Fact]
    public void J05_QuickPlayGoesBackOrStartsEndless()
    {
        Play.Start("ModeSelection");
        // Q inside the quick play panel returns to the top panel. Reopening it and choosing with D
        // then E sets Endless and loads Arcade.
        Play.Do("E", "wait 1", "Q", "wait 1");
        Assert.True(Active("TopPanel") && !Active("QuickPlayPanel"));
        Play.Do("E", "wait 1", "D", "E", "wait 1");
        Assert.Equal(GameMode.Endless, Data.inst.gameMode);
        Assert.Equal("Arcade", Scene);
    }

    [Fact]
    public void J06_AdventurePanelGoesBack()
    {
        Play.Start("ModeSelection");
        Play.Do("A", "E", "wait 1");
        Assert.True(Active("AdventurePanel"));
        Play.Do("Q");
        Assert.True(Active("TopPanel") && !Active("AdventurePanel"));
    }

    [Fact]
    public void J07_CustomModeQueuesGamesAndPlays()
    {
        Play.Start("ModeSelection");
        // The custom queue must hold ArtHeist then NaughtsNCross in that order. Clicking Play
        // loads the first of them.
        Play.Do("D", "E", "wait 1", "D", "E", "S", "D", "E", "click Play", "wait 1");
        Assert.Equal(new List<GameType> { GameType.ArtHeist, GameType.NaughtsNCross }, Data.inst.selectedGames);
        Assert.Equal("ArtHeist", Scene);
        Play.NoErrors();
    }

    [Fact]
    public void J08_GameFlowKeepsOneDataAndAddsTheInGameCanvas()
    {
        Play.Start("ModeSelection");
        // Calling Data directly skips menu input.
        Data.inst.StartGameMode(GameMode.Classic);
        Play.Do("wait 1");
        Data.inst.StartNextGame();
        Play.Do("wait 1");
        Assert.Equal("ArtHeist", Scene);
        // After two scene loads exactly one Data and one TempGameManager must exist, so objects
        // carried between scenes are not duplicated.
        Assert.Single(Object.FindObjectsOfType<Data>());
        Assert.Single(Object.FindObjectsOfType<TempGameManager>());

        // Menu opens a fresh lobby, and the next mode starts at its first game.
        Play.Do("click End", "wait 1", "click Menu", "wait 2");
        // Returning to the menu must reset the devices to -1, the scores to zeros and every input
        // entry to null.
        Assert.Equal(new[] { -1, -1, -1, -1 }, Data.inst.playerInputDeviceIDs);
        Assert.Equal(new int[4], Data.inst.scores);
        Assert.All(InputManager.inputs, Assert.Null);
        Data.inst.StartGameMode(GameMode.Custom, new List<GameType> { GameType.Soccer });
        Play.Do("wait 1");
        Assert.Equal("Soccer", Scene);
        // A new mode must restart at its first game: counter 0.
        Assert.Equal(0, Data.inst.gameCounter);
    }

    /// <summary>
    /// The selected games are {Arcade, Soccer}. Classic at round 2 and Endless at round 7 ignore
    /// that list. Custom at round 1 takes its second entry, Soccer, and Advanture gives null.
    /// </summary>
    [Theory]
    [InlineData(GameMode.Classic, 2, "NaughtsNCross")]
    [InlineData(GameMode.Endless, 7, "ArtHeist")]
    [InlineData(GameMode.Custom, 1, "Soccer")]
    [InlineData(GameMode.Advanture, 0, null)]
    public void GetSceneNameFollowsTheModeAndRound(GameMode mode, int round, string scene)
    {
        Play.Start("ModeSelection");
        Data.inst.gameMode = mode;
        Data.inst.gameCounter = round;
        Data.inst.selectedGames = new List<GameType> { GameType.Arcade, GameType.Soccer };
        Assert.Equal(scene, Data.inst.GetSceneName());
    }

    [Fact]
    public void J09_EndAddsTheRoundsScoresAndOpensTheEndScreen()
    {
        Play.Start("ModeSelection");
        Data.inst.StartGameMode(GameMode.Endless);
        // Two End clicks are expected to give {2,4,6,8} and two EndGameManager objects. That fits
        // each click adding 1, 2, 3 and 4, the single-click figures that J10 shows for the first
        // two players.
        Play.Do("wait 1", "click End", "click End", "wait 1");
        Assert.Equal(new[] { 2, 4, 6, 8 }, Data.inst.scores);
        Assert.Equal(2, Object.FindObjectsOfType<EndGameManager>().Length);
    }

    [Fact]
    public void J10_EndScreenShowsNextOnlyWhileANextGameExists()
    {
        Play.Start("ModeSelection");
        Data.inst.StartGameMode(GameMode.Classic);
        Play.Do("wait 1", "click End", "wait 1");
        // The round label shows gameCounter, which is 0 on the first game.
        Assert.Equal("Round 0", Play.Find<Text>("Round").text);
        Assert.StartsWith("player 0 score: 1\nplayer 1 score: 2", Play.Find<Text>("Score").text);
        Play.Do("click Next", "wait 1");
        Assert.Equal("ArtHeist", Scene);

        // Setting gameCounter to 5 puts Classic past its last game, so the end screen must hide
        // Next.
        Data.inst.gameCounter = 5;
        Play.Do("click End", "wait 1");
        Assert.False(Active("Next"));
        // Exit is expected only to log Application.Quit here, so the following Menu click still
        // runs and returns to MainMenu.
        Play.Do("click Exit", "click Menu", "wait 1");
        Assert.True(Play.Logged("Application.Quit"));
        Assert.Equal("MainMenu", Scene);
        Play.NoErrors();
    }

    [Fact]
    public void J11_TeamAssignMovesReadiesAndStoresTheTeams()
    {
        Play.Start("Soccer");
        Play.Do("E", "wait 1");
        // Joining alone must not store teams; they stay null until players ready.
        Assert.Null(Data.inst.playerTeams);
        Play.Do("D", "D", "wait 1");
        // Two D presses put player 1 at x 200. Pressing A after readying must not move it.
        Assert.Equal(200f, GameObject.Find("Player1").transform.position.x);
        Play.Do("E", "wait 1", "A", "wait 1");
        Assert.Equal(new[] { Team.Right, Team.NoTeam, Team.NoTeam, Team.NoTeam }, Data.inst.playerTeams);
        Assert.Equal(200f, GameObject.Find("Player1").transform.position.x);

        // Every joined player moves and readies with its own keys.
        Play.Lobby(GameType.Soccer, 2);
        // D sends player 1 to the right side and J sends player 2 to the left. E and O then ready
        // them, and the teams are stored as {Right, Left, NoTeam, NoTeam}.
        Play.Do("D", "J", "wait 1", "E", "O", "wait 1");
        Assert.Equal(new[] { Team.Right, Team.Left, Team.NoTeam, Team.NoTeam }, Data.inst.playerTeams);
    }

    [Fact]
    public void J12_DebugButtonLoadsTheDebugSceneAndRReloadsIt()
    {
        Play.Start("MainMenu");
        Play.Do("click Debug", "wait 1");
        Assert.Equal("Debug", Scene);
        Play.Do("R", "wait 1");
        // The debug scene has build index 8. Pressing R must reload it, so its load line appears
        // twice in the log.
        Assert.Equal(2, Engine.Lines.FindAll(line => line == "Loaded scene 8 Debug").Count);
        Play.NoErrors();
    }

    [Fact]
    public void J13_PadStickGivesOnePressPerPushAndButtonsMapPerPad()
    {
        Play.Start("ModeSelection");
        // Slot 1 gets device 5, and the later axis and button names ending in 2 are expected to
        // drive that slot.
        Data.inst.inputManager.SetUpInputControl(1, 5);
        Play.Do("wait 1");
        Input.SetAxis("L_XAxis_2", 1);
        Play.Do("wait 1");
        // Holding the stick gives a key-down on the first frame only, while GetKey stays true.
        Assert.True(InputManager.GetKeyDown(InputType.Right, 1) && InputManager.GetKey(InputType.Right, 1));
        Play.Do("wait 1");
        Assert.False(InputManager.GetKeyDown(InputType.Right, 1));
        // Zero then -1 set within the same frame counts as no release, so no Left press registers.
        Input.SetAxis("L_XAxis_2", 0);
        Input.SetAxis("L_XAxis_2", -1);
        Play.Do("wait 1");
        Assert.False(InputManager.GetKeyDown(InputType.Left, 1));
        // After a frame spent at 0, pushing to -1 is a new press. GetKeyDown without a slot is
        // also expected to report it.
        Input.SetAxis("L_XAxis_2", 0);
        Play.Do("wait 1");
        Input.SetAxis("L_XAxis_2", -1);
        Play.Do("wait 1");
        Assert.True(InputManager.GetKeyDown(InputType.Left));
        Input.SetKey(KeyCode.Joystick2Button1, true);
        Play.Do("wait 1");
        // The pad's button must register for slot 1 only, not slot 0.
        Assert.True(InputManager.GetKeyDown(InputType.B, 1) && !InputManager.GetKeyDown(InputType.B, 0));
        Input.SetKey(KeyCode.F, true);
        Play.Do("wait 1");
        // The keyboard key F is expected to give C for slot 0 and for the slot-less query alike.
        Assert.True(InputManager.GetKeyDown(InputType.C, 0) && InputManager.GetKeyDown(InputType.C));
    }
}
