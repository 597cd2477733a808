/// <summary>
/// Two match kinds: TurnBased is 0 and RealTime is 1, by declaration order.
/// </summary>
public enum GK_MatchType {
	TurnBased,
	RealTime
}
