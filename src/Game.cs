using System;

using UnityEngine;

/*
 * Defines the games with enum that holds game scenes call
 *and game related data
 */

[Serializable]
public class Game
{
    public GameType TYPE;
    #region Details
    public string NAME;
    public string SCENE_NAME;
    public string DESCRIPTION;
    public Sprite ICON;
    #endregion
}
