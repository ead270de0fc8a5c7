/*
 * Shared configuration asset, created from the Setting menu entry, holding player limits, key
 * layouts, colours, costumes, the game list and canvas prefabs.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Setting", menuName = "Setting")]
public class Settings : ScriptableObject
{
    public int MaxPlayer;

    public KeyBoardInput[] keyBoardInputs;

    public Color[] slinkyColors;

    public Costumes[] costumes;

    public List<Game> games;

    public GameObject TempInGameCanvas;
    public GameObject EndGameCanvas;
}
