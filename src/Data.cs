/*
 * Persistent singleton that carries match state across scenes: it keeps cumulative scores for four
 * players and the input device of each, and chooses each scene from the game mode and a round
 * counter. StartGameMode resets the counter and loads the first scene, and StartNextGame advances
 * it. Other scripts reach it through the static inst and settings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Dont change any things
/// </summary>
public class Data : MonoBehaviour
{
    public static Data inst;
    public GameMode gameMode = GameMode.testing;
    public bool isTesting = true;


    /// <summary>
    /// Static copy of settingsInst, assigned in Awake, so static helpers such as GetGame can read
    /// it without an instance.
    /// </summary>
    public static Settings settings;
    [SerializeField]
    Settings settingsInst;

    public int[] scores;
    public int[] playerInputDeviceIDs;

    public InputManager inputManager;

    public List<GameType> selectedGames;

    public int gameCounter;

    public InputByKeyboard testInput;

    public Team[] playerTeams;

    public static int totoalGameType
    {
        get
        {
            return System.Enum.GetNames(typeof(GameType)).Length;
        }
    }

    void Awake()
    {
        // A later copy, for example from reloading its scene, destroys its own GameObject so inst
        // stays the first one.
        if (inst != null)
        {
            Destroy(this.gameObject);
            return;
        }

        inst = this;
        scores = new int[4];
        settings = settingsInst;

        DontDestroyOnLoad(this);

        if (SceneManager.GetActiveScene().name == "MainMenu")
            playerInputDeviceIDs = new int[] {-1 , -1 , -1 , -1 };
        else
        {
            // Outside the menu, player 0 gets device 0 and the keyboard test input, so a game
            // scene started on its own is playable.
            playerInputDeviceIDs = new int[] { 0, -1, -1, -1 };
            InputManager.inputs[0] = testInput;
        }
        

    }

    public void OnEndGame(int[] scoresForCurrentRound)
    {
        for (int i = 0; i < scores.Length; i++)
        {
            scores[i] += scoresForCurrentRound[i];
        }
        Instantiate(settings.EndGameCanvas.gameObject);
    }

    public bool[] isPlayersPlaying()
    {
        bool[] playersBool = new bool[4];

        for (int i = 0; i < playersBool.Length; i++)
        {
            // -1 marks a slot with no device.
            playersBool[i] = playerInputDeviceIDs[i] != -1;
        }

        return playersBool;
    }

    public void StartNextGame()
    {
        gameCounter++;

        SceneManager.LoadScene(GetSceneName());
    }

    void OnLevelWasLoaded(int level)
    {
        Instantiate(settings.TempInGameCanvas.gameObject);
    }

    public void StartGameMode(GameMode gameMode, List<GameType> selectedGames = null)
    {
        this.gameMode = gameMode;
        this.selectedGames = selectedGames;
        gameCounter = 0;

        SceneManager.LoadScene(GetSceneName());
    }

    public string GetSceneName()
    {
        switch (gameMode)
        {
            case GameMode.Classic:
                return GetGame((GameType)gameCounter).SCENE_NAME;
            case GameMode.Endless:
                // Wraps the counter: with 3 game types, round 4 loads type 1.
                return GetGame((GameType)(gameCounter % totoalGameType)).SCENE_NAME;
            case GameMode.Custom:
                return GetGame(selectedGames[(gameCounter)]).SCENE_NAME;
            case GameMode.Advanture:
                break;
            default:
                break;
        }
        return null;
    }

    /// <summary>
    /// Returns null when no entry matches, and GetSceneName then throws reading SCENE_NAME.
    /// </summary>
    public static Game GetGame(GameType type) { return settings.games.Find(game => game.TYPE  == type); }
}
