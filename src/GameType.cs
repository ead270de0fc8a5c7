/*
 * Lists the six game types, numbered 0 to 5 in declaration order.
 */
using UnityEngine;

public enum GameType
{
	Arcade,
	ArtHeist,
	NaughtsNCross,
	Soccer,
	Playground,
	Escalator,
}
