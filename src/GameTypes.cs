/// <summary>
/// Shared enums for movement direction, including None, and for the two game modes.
/// </summary>
public enum Direction { None, North, South, East, West }
public enum GameType { PILLA_PILLA, TRON }
