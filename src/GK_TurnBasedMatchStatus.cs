/// <summary>
/// Turn-based match statuses where Unknown takes 0, so an unset value reads Unknown.
/// </summary>
public enum GK_TurnBasedMatchStatus {
	Unknown,
	Open,
	Ended,
	Matching
}
