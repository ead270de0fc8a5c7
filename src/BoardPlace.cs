/*
 * Records one board cell: which piece fills it, the placement zone that reports for it, and its
 * grid coordinate; a new cell always starts empty.
 */
using UnityEngine;

public struct BoardPlace
{

    public enum BoardFill { Naught, Cross, none }

    public BoardPlace(NC_PlacementZone reference, Vector2 gridRef)
    {
        piece = BoardFill.none;
        myRef = reference;
        gridPosition = gridRef;
    }

    public BoardFill piece;
    public NC_PlacementZone myRef;
    private Vector2 gridPosition;

}
