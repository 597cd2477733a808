/// <summary>
/// Time windows with explicit values 0 to 2, from TODAY through ALL_TIME.
/// </summary>
public enum GK_TimeSpan {
	TODAY = 0,
	WEEK = 1,
	ALL_TIME = 2
}
