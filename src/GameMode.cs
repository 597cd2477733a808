/// <summary>
/// Game modes: Missions starts at 1, so Survival is 2 and 0 names none.
/// </summary>
public enum GameMode
{
	Missions = 1,
	Survival
}
