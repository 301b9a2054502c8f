/*
 * Converts a Direction to a unit grid step and to its opposite, which Player uses to move the head
 * and to refuse turning straight back.
 */
using UnityEngine;

static class DirectionExtension
{
	public static Vector2 ToVector2(this Direction lhs)
	{
		switch(lhs)
		{
		    case Direction.East:
				return Vector2.right;
			case Direction.North:
				return Vector2.up;
			case Direction.West:
				return Vector2.left;
			case Direction.South:
				return Vector2.down;
		    case Direction.None:
				return Vector2.zero;
		}
		return Vector2.zero;
	}
	/// <summary>
	/// None and any other value fall through to North.
	/// </summary>
	public static Direction reverseDirection(this Direction lhs)
	{
		switch(lhs)
		{
		    case Direction.East:
				return Direction.West;
			case Direction.North:
				return Direction.South;
			case Direction.West:
				return Direction.East;
			case Direction.South:
				return Direction.North;
		}
		return Direction.North;
	}
}
