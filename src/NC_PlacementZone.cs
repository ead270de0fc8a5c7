/*
 * Acts as a board cell zone that accepts a piece only if the piece grants it its lock. It then
 * reports the piece's tag, as a fill value, together with this cell's coordinates to its
 * NC_BoardManager.
 */
using UnityEngine;

public class NC_PlacementZone : Base_PlacementZone
{

    public NC_BoardManager _boardManager;
    private BoardPlace.BoardFill _fillReturn;
    int[] myBoardPlace = new int[2];

    /// <summary>
    /// Must run before Report, which calls through _boardManager; place is stored by reference, so
    /// the caller's array is shared.
    /// </summary>
    public void RecieveController(NC_BoardManager boardControl, int[] place)
    {
        _boardManager = boardControl;
        myBoardPlace = place;
    }

    public override void Report()
    {
        _fillReturn = TagToFill(_currentKey.tag);
        _boardManager.PlacementUpdate(_fillReturn, myBoardPlace);
    }
    public override void WipeCall()
    {
        _fillReturn = BoardPlace.BoardFill.none;
        // A wiped piece frees its room in the spawner, as a dying piece does.
        _currentKey.GetComponent<PlaceableObj>().OnDeath();
    }

    /// <summary>
    /// The key must carry a PlaceableObj; the first zone to ask gets the lock, which also marks the
    /// piece Stable so it stops expiring.
    /// </summary>
    public override bool ValidateKey(GameObject key)
    {
        if (key.GetComponent<PlaceableObj>().GetMyLock(this))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Any tag other than Cross or Naught maps to none.
    /// </summary>
    private BoardPlace.BoardFill TagToFill(string tag)
    {
        if (tag.Equals("Cross"))
        {
            return BoardPlace.BoardFill.Cross;
        }
        else if (tag.Equals("Naught"))
        {
            return BoardPlace.BoardFill.Naught;
        }
        else
        {
            return BoardPlace.BoardFill.none;
        }
    }
}
