/*
 * On Player contact, turns off the bot's melee trigger and damages the player once.
 */
using UnityEngine;

public class BotMeleeTrigger : MonoBehaviour 
{
	public AnimalBotController bot;

	private void Start ()
	{
		if (bot == null)
			bot = GetComponentInParent<AnimalBotController>();
	}

	public void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player")
		{
			bot.meleeTrigger.enabled = false;
			bot.DamageThePlayer();
		}
	}
}
