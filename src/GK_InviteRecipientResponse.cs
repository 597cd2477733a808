/// <summary>
/// Six invite recipient responses, numbered 0 through 5 in order, with Accepted as 0.
/// </summary>
public enum GK_InviteRecipientResponse {
	Accepted,
	Declined,
	Failed,
	Incompatible,
	UnableToConnect,
	NoAnswer
}
