/// <summary>
/// Weapon types starting at 1, so Gun through FishingRod run 1 to 5.
/// </summary>
public enum WeaponType
{
	Gun = 1,
	Grenade,
	Melee,
	Bow,
	FishingRod
}
