/// <summary>
/// Item classes: Weapon, Food and Clothes take 0 to 2, while Others jumps to 100.
/// </summary>
public enum ItemClass
{
	Weapon,
	Food,
	Clothes,
	Others = 100
}
