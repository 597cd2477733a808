/// <summary>
/// Purchase states with explicit values 0 to 3, with Purchased as 0.
/// </summary>
public enum InAppPurchaseState
{
	Purchased = 0,
	Failed = 1,
	Deferred = 2,
	Restored = 3
}
