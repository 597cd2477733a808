/// <summary>
/// Six participant statuses numbered 0 to 5, from Unknown through Done.
/// </summary>
public enum GK_TurnBasedParticipantStatus {
	Unknown,
	Invited,
	Declined,
	Matching,
	Active,
	Done
}
