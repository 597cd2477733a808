/// <summary>
/// Idle, Walk and Run are 0, 1 and 2, so that half the value is the Animator's speed.
/// </summary>
public enum BotAnimationState
{
	Idle,
	Walk,
	Run,
	Attack,
	GetHit,
	Death
}
