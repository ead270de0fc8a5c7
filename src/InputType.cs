/*
 * Names the seven inputs: four directions and the buttons A, B and C.
 */
using UnityEngine;

public enum InputType
{
	Up,
	Down,
	Left,
	Right,
	A,
	B,
	C,
}
