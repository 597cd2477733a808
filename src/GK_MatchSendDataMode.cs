/// <summary>
/// Chooses delivery guarantees when match data is sent to other players.
/// </summary>
public enum GK_MatchSendDataMode {
	RELIABLE,	// Send data with guaranteed delivery (slower).
	UNRELIABLE	// Send data without guaranteed delivery (faster).
}
