/*
 * Runs the custom-mode game picker. Start builds one button per entry in Data.settings.games under
 * gamePool. Update moves a highlight across the buttons as a grid five wide, and A appends the
 * highlighted game to a queue, which OnBtnPlay hands to Data.inst.StartGameMode. Back hides this
 * panel and shows ModeSelectManager's top panel, whose Update takes input only while that panel is
 * active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CustomModeManager : MonoBehaviour
{
    public RectTransform gamePool;
    public GameObject gamePanelPre;
    public RectTransform selectedGamePanel;
    public Image[] gameBtns;
    /// <summary>
    /// Index into both gameBtns and Data.settings.games; the two stay aligned because Start builds
    /// the buttons in list order.
    /// </summary>
    public int currSelection;
    public List<GameType> selectedGames;

    [Header("Info Panel")]
    public Image bigIcon;
    public Text descriptionT;
    public Text gameNameT;






    void Start()
    {
        gameBtns = new Image[Data.settings.games.Count];
        for (int i = 0; i < Data.settings.games.Count; i++)
        {
            Game game = Data.settings.games[i];
            gameBtns[i] = AlviriaUI.instUI(gamePanelPre, gamePool, game.NAME).GetComponent<Image>();
            gameBtns[i].sprite = game.ICON;
        }
        selectedGames = new List<GameType>();
    }

    void Update()
    {
        if (InputManager.GetKeyDown(InputType.Left))
        {
            currSelection = CommonList.Loop.Down(gameBtns.Length, currSelection);
            Reflash();
        }
        else if (InputManager.GetKeyDown(InputType.Right))
        {
            currSelection = CommonList.Loop.Up(gameBtns.Length, currSelection);
            Reflash();
        }
        if (InputManager.GetKeyDown(InputType.Up))
        {
            // 5 is the row width of the grid, so Up and Down step a whole row.
            currSelection = CommonList.Loop.UpLine(gameBtns.Length, currSelection, 5);
            Reflash();
        }
        else if (InputManager.GetKeyDown(InputType.Down))
        {
            currSelection = CommonList.Loop.DownLine(gameBtns.Length, currSelection, 5);
            Reflash();
        }
        else if (InputManager.GetKeyDown(InputType.A))
        {
            Debug.Log(currSelection);
            // The list index is cast straight to GameType, so games must be listed in GameType
            // order; the same game can be queued more than once.
            selectedGames.Add((GameType)currSelection);
            // The clone copies the button as it is now, including its current highlight color.
            GameObject game = Instantiate(gameBtns[currSelection].gameObject);
            game.transform.SetParent(selectedGamePanel);
        }
        // This is a separate if, so Back is handled even in a frame that also moved or queued.
        if (InputManager.GetKeyDown(InputType.B))
        {
            gameObject.SetActive(false);
            ModeSelectManager.inst.topPanel.SetActive(true);
        }
    }
    /// <summary>
    /// Dims every button to half alpha, then gives the selection full alpha and fills the info
    /// panel from the same games entry; Start never calls it, so nothing is highlighted until the
    /// first move.
    /// </summary>
    void Reflash()
    {
        foreach (Image img in gameBtns)
            img.color = new Color(1, 1, 1, .5f);
        gameBtns[currSelection].color = new Color(1, 1, 1, 1);
        bigIcon.sprite = Data.settings.games[currSelection].ICON;
        descriptionT.text = Data.settings.games[currSelection].DESCRIPTION;
        gameNameT.text = Data.settings.games[currSelection].NAME;
    }

    public void OnBtnPlay()
    {
        Data.inst.StartGameMode(GameMode.Custom, selectedGames);
    }
}
