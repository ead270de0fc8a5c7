/*
 * Lists the five game modes, numbered 0 to 4 in declaration order.
 */
using UnityEngine;

public enum GameMode
{
	Endless,
	Classic,
	Custom,
	Advanture,
	testing,
}
