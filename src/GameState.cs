/// <summary>
/// Game states numbered 0 to 4, with Play at 0 as the default value.
/// </summary>
public enum GameState
{
	Play,
	Pause,
	Win,
	Lose,
	Tutorial
}
