/*
 * End-of-round screen: on Start it lists each player's cumulative score and the round counter from
 * Data, and shows the next-game button only while the mode has rounds left. Its handlers advance,
 * return to the menu or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndGameManager : MonoBehaviour
{
    public Text textScore;
    public Text textRoundCount;
    public Button btnNextGame;

    // Use this for initialization
    void Start()
    {
        textScore.text = string.Empty;
        for (int i = 0; i < Data.inst.scores.Length; i++)
        {
            textScore.text += "player " + i + " score: " + Data.inst.scores[i] + "\n";
        }
        textRoundCount.text = "Round " + Data.inst.gameCounter;

        switch (Data.inst.gameMode)
        {
            case GameMode.Endless:
                btnNextGame.gameObject.SetActive(true);
                break;
            case GameMode.Custom:
                    // Shown while a later selection exists: with 3 selected games, counter 2 hides
                    // it.
                    btnNextGame.gameObject.SetActive(Data.inst.gameCounter < Data.inst.selectedGames.Count - 1);
                break;
            case GameMode.Classic:
                    btnNextGame.gameObject.SetActive(Data.inst.gameCounter < Data.totoalGameType - 1);
                break;
        }
    }

    public void OnBtnStartNextGame()
    {
        Data.inst.StartNextGame();
    }

    public void OnBtnBackToMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void OnBtnExitGame()
    {
        Application.Quit();
    }
}
