/// <summary>
/// Usage types where NotSet is -1, so None is 0 and PlayPhrase is 4.
/// </summary>
public enum ItemUsingType
{
	NotSet = -1,
	None,
	Eat,
	Use,
	Equip,
	PlayPhrase
}
