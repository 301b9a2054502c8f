/*
 * Holds shared tuning values and player tag helpers. The length and speed limits feed Player's
 * clamps, and the times are in seconds where they are used with Time.time or WaitForSeconds. Tags
 * maps each of the four player tags to the index that GameManager and FeedbackChangeGame use in
 * their per-player arrays.
 */
using UnityEngine;

public class Constantes
{
	public const int MIN_LENGTH = 0;
	public const int MAX_LENGTH = 10;
	public const int DELTA_LENGTH = 2;

	/// <summary>
	/// Speed is a delay in fixed steps between moves, so the slowest value, 21, is the largest and
	/// the fastest, 1, is the smallest.
	/// </summary>
	public const int MIN_SPEED = 21;
	public const int MAX_SPEED = 1;
	public const int DELTA_SPEED = 2;

	public const int TIME_CHANGE_GAME = 3;
	public const int TIME_GAMEPLAY = 60;
	public const int TIME_BETWEEN_HOME_MOVEMENT = 10;
    public class Tron{
		public static Color BG_COLOR = new Color(41f / 255f, 41f / 255f, 41f / 255f);
    }
    public class PillaPilla{
		public static Color BG_COLOR = new Color(214f / 255f, 213f / 255f, 213f / 255f);
    }
	public class Points{
		public static int POINTS_LOST_HIT = -5;
		public static int POINTS_WIN_HIT = 5;
		public static int POINTS_WIN_MYHOME = 2;
		public static int POINTS_WIN_OTHERHOME = 1;	
    }

	public struct Tags
	{
		public const string BLUE_PLAYER = "BluePlayer";
		public const string RED_PLAYER = "RedPlayer";
		public const string GREEN_PLAYER = "GreenPlayer";
		public const string YELLOW_PLAYER = "YellowPlayer";
		public const int INT_BLUE_PLAYER = 0;
		public const int INT_RED_PLAYER = 1;
		public const int INT_GREEN_PLAYER = 2;
		public const int INT_YELLOW_PLAYER = 3;

		/// <summary>
		/// Unknown tags give -1, which callers check before indexing; IntToTag gives "Unknown" for
		/// any other index.
		/// </summary>
		public static int TagToInt(string tag)
		{
			switch (tag) {
			case RED_PLAYER:
				return INT_RED_PLAYER;
			case BLUE_PLAYER:
				return INT_BLUE_PLAYER;
			case GREEN_PLAYER:
				return INT_GREEN_PLAYER;
			case YELLOW_PLAYER:
				return INT_YELLOW_PLAYER;
			}
			return -1;
		}

		public static string IntToTag(int tagIndex)
		{
			switch (tagIndex) {
			case INT_RED_PLAYER:
				return RED_PLAYER;
			case INT_BLUE_PLAYER:
				return BLUE_PLAYER;
			case INT_GREEN_PLAYER:
				return GREEN_PLAYER;
			case INT_YELLOW_PLAYER:
				return YELLOW_PLAYER;
			}
			return "Unknown";
		}
	}
}
