using System;

[Serializable]
public class PlayerData
{
	public GameState gameState;

	public int healthMax = 100;
	public int health = 100;

	/// <summary>
	/// Adds amount (negative is damage) within 0 and healthMax; reaching 0 kills the player once.
	/// </summary>
	public void ChangeHealth (int amount)
	{
		var before = health;
		health = UnityEngine.Mathf.Clamp(health + amount, 0, healthMax);

		if (health == 0 && before > 0)
			GameController.Instance.playerController.Death();
	}
}
