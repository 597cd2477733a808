/// <summary>
/// How a bot meets the player: Flee runs, Weak and Strong leave it alone until hurt, Aggressive attacks.
/// </summary>
public enum BotAggroType
{
	Flee,
	Weak,
	Strong,
	Aggressive
}
