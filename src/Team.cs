/*
 * Lists teams with explicit values: Left is 0, NoTeam is 1 and Right is 2.
 */
using UnityEngine;

public enum Team
{
	Left,
	Right = 2,
	NoTeam = 1,
}
