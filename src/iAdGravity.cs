/// <summary>
/// Gravity values with explicit numbers: TOP is 0 and BOTTOM is 1.
/// </summary>
public enum iAdGravity
{
	TOP = 0,
	BOTTOM = 1,
}
