/*
 * Declares the Slinky namespace enums for control scheme and movement direction.
 */
using UnityEngine;
using Slinky;

namespace Slinky
{
	public enum ControlScheme
	{
		KEYBOARD,
		X360,
	};
	
	public enum MovementDirection
	{
		RIGHT,
		FORWARD,
	};
}
