/*
 * Keeps the naughts and crosses board: nine placement zones, row by row, each reporting into its
 * own cell. Three of one fill in a row, column or diagonal wins, nine filled cells without that
 * draw, and either way every zone is wiped and the cells emptied.
 */
using UnityEngine;

public class NC_BoardManager : MonoBehaviour
{
    [SerializeField] NC_PlacementZone[] _zones = new NC_PlacementZone[9];

    BoardPlace[,] _board = new BoardPlace[3, 3];

    void Start()
    {
        for (int i = 0; i < _zones.Length; i++)
        {
            int row = i / 3, column = i % 3;
            _board[row, column] = new BoardPlace(_zones[i], new Vector2(row, column));
            _zones[i].RecieveController(this, new int[] { row, column });
        }
    }

    public void PlacementUpdate(BoardPlace.BoardFill fill, int[] place)
    {
        _board[place[0], place[1]].piece = fill;

        BoardPlace.BoardFill winner = Winner();
        if (winner != BoardPlace.BoardFill.none)
        {
            print(winner + " wins");
        }
        else if (Full())
        {
            print("Draw");
        }
        else
        {
            return;
        }
        WipeBoard();
    }

    BoardPlace.BoardFill Winner()
    {
        for (int i = 0; i < 3; i++)
        {
            if (Same(_board[i, 0].piece, _board[i, 1].piece, _board[i, 2].piece))
                return _board[i, 0].piece;
            if (Same(_board[0, i].piece, _board[1, i].piece, _board[2, i].piece))
                return _board[0, i].piece;
        }
        if (Same(_board[0, 0].piece, _board[1, 1].piece, _board[2, 2].piece) || Same(_board[0, 2].piece, _board[1, 1].piece, _board[2, 0].piece))
            return _board[1, 1].piece;
        return BoardPlace.BoardFill.none;
    }

    static bool Same(BoardPlace.BoardFill a, BoardPlace.BoardFill b, BoardPlace.BoardFill c)
    {
        return a != BoardPlace.BoardFill.none && a == b && b == c;
    }

    bool Full()
    {
        foreach (BoardPlace cell in _board)
        {
            if (cell.piece == BoardPlace.BoardFill.none)
                return false;
        }
        return true;
    }

    void WipeBoard()
    {
        for (int row = 0; row < 3; row++)
        {
            for (int column = 0; column < 3; column++)
            {
                _board[row, column].piece = BoardPlace.BoardFill.none;
                _board[row, column].myRef.Wipe();
            }
        }
    }
}
