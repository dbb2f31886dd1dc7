using UnityEngine;

public enum GameMode{
	Normal,
	// Home's Start sets Challenge and GameScore saves records in Normal: they are one mode.
	Challenge = Normal,
	Easy,
	FreeLow,
	FreeHigh,
	FreeStyle
}

public enum GameStatus{
	Running,
	Pause,
	GameOver
}

public enum DockSide{
	Top,
	Bottom
}

/// <summary>
/// Clockwise, so DirectionHelper turns by adding quarter turns.
/// </summary>
public enum Direction{
	Up,
	Right,
	Down,
	Left
}
