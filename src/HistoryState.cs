/// <summary>
/// History states numbered 0 to 7 in declaration order, Intro through Win.
/// </summary>
public enum HistoryState
{
	Intro,
	Born,
	Sign,
	Newspaper,
	Radio,
	AntiRad,
	AirTank,
	Win
}
