using System.Collections.Generic;
using UnityEngine;

public class SpawnAnimalBot : MonoBehaviour
{
	// The bots alive; a bot takes itself out when it goes.
	public static List<AnimalBotController> Bots = new List<AnimalBotController>();

	public GameObject botPrefab;
	public int count = 1;

	private void Start ()
	{
		for (int i = 0; i < count; i++)
		{
			var bot = Instantiate(botPrefab, transform.position, transform.rotation).GetComponent<AnimalBotController>();
			bot.parentSpawnPoint = this;
			Bots.Add(bot);
		}
	}
}
