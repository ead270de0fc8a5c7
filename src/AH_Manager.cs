/*
 * Holds a score for each of four players starting from a default, subtracts penalties reported by
 * level segments and shows player 1's score in a text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class AH_Manager : MonoBehaviour
{
    public float _defaultScore;

    public float[] _playerScores;

    private int _numberOfPlayers = 4;

    [SerializeField] private Text debugText;

    public void Report(int playerID, float cost)
    {
        // IDs are 1-based; e.g. default 100 and a 10-point break by player 2 leaves slot 1 at 90.
        // IDs outside 1 to 4 throw.
        _playerScores[playerID - 1] -= cost;
        UpdateScores();
    }

    public void UpdateScores()
    {
        debugText.text = "Score: " + _playerScores[0];
    }

	private void Start ()
    {
        _playerScores = new float[_numberOfPlayers];
        _playerScores[0] = _playerScores[1] = _playerScores[2] = _playerScores[3] = _defaultScore;
        UpdateScores();
    }
}
