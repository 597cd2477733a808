/// <summary>
/// Player connection states where Unknown is 0, so an unset field reads Unknown.
/// </summary>
public enum GK_PlayerConnectionState {
	Unknown,
	Connected,
	Disconnected
}
