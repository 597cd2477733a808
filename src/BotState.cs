/// <summary>
/// Movement modes numbered 0 to 3 in declaration order, since no value is given explicitly.
/// </summary>
public enum BotState
{
	Wandering,
	Fleeing,
	Chasing,
	Returning
}
