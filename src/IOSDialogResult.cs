/// <summary>
/// Dialog results where YES is 0, so NO through DECLINED run 1 to 4.
/// </summary>
public enum IOSDialogResult
{
	YES = 0,
	NO,
	RATED,
	REMIND,
	DECLINED
}
