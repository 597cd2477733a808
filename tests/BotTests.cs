/*
 * Checks the animal bot, its spawn point and its health bar. Each test first calls Scene.Build,
 * which clears the static bot list and reseeds Random, then places bots with Scene.Bot. It then
 * advances the engine loop in 0.02 s ticks and asserts on state, health, the Animator's "State"
 * integer, loot and whether objects still exist. The player stands at the origin, so a bot's z
 * coordinate is its distance from the player.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BotTests
{
	/// <summary>
	/// Each row reads as aggro type, whether the bot has lost one health point, its distance from
	/// the player, its distance beyond that to its spawn point, and the state it should pick. For
	/// example, an Aggressive bot chases at 10 but wanders at 65, while a hurt Strong bot still
	/// chases at 65. With a spawn point 80 farther away, the Aggressive bot returns even though the
	/// player is only 10 away.
	/// </summary>
	[Theory]
	[InlineData(BotAggroType.Flee, false, 10f, 0f, BotState.Fleeing)]
	[InlineData(BotAggroType.Weak, false, 10f, 0f, BotState.Wandering)]
	[InlineData(BotAggroType.Strong, false, 10f, 0f, BotState.Wandering)]
	[InlineData(BotAggroType.Aggressive, false, 10f, 0f, BotState.Chasing)]
	[InlineData(BotAggroType.Weak, true, 10f, 0f, BotState.Fleeing)]
	[InlineData(BotAggroType.Strong, true, 10f, 0f, BotState.Chasing)]
	[InlineData(BotAggroType.Aggressive, false, 65f, 0f, BotState.Wandering)]
	[InlineData(BotAggroType.Strong, true, 65f, 0f, BotState.Chasing)]
	[InlineData(BotAggroType.Aggressive, false, 10f, 80f, BotState.Returning)]
	public void BotPicksItsState (BotAggroType aggro, bool hurt, float fromPlayer, float fromSpawn, BotState expected)
	{
		Scene.Build();
		var bot = Scene.Bot(new Vector3(0f, 0f, fromPlayer), aggro);
		if (hurt)
			bot.healthCurrent = bot.healthMax - 1;
		if (fromSpawn > 0f)
		{
			// Count is zeroed so that this spawn point adds no bots of its own during the tick;
			// SpawnPointSpawnsItsBots shows that a count of 3 spawns three.
			bot.parentSpawnPoint = new GameObject("Spawn").AddComponent<SpawnAnimalBot>();
			bot.parentSpawnPoint.count = 0;
			bot.parentSpawnPoint.transform.position = new Vector3(0f, 0f, fromPlayer + fromSpawn);
		}
		EngineLoop.Tick(0.02f);
		Assert.Equal(expected, bot.state);
	}

	[Fact]
	public void ChasingBotRunsToThePlayer ()
	{
		Scene.Build();
		// The bot starts about 10.44 from the player (the square root of 9 + 100) and is turned to
		// face +z, away from the player. After one second it must be 8.5 to 9.7 away, so it has to
		// close roughly 0.7 to 1.9 units.
		var bot = Scene.Bot(new Vector3(3f, 0f, 10f));
		bot.transform.rotation = Quaternion.identity;
		Scene.Run(1f);
		Assert.InRange(Vector3.Distance(bot.transform.position, Vector3.zero), 8.5f, 9.7f);
	}

	[Fact]
	public void MeleeSwingHurtsThePlayerOncePerSwing ()
	{
		Scene.Build();
		// At 1 unit away, the melee trigger 0.7 ahead of the bot lies 0.3 from the player. Half a
		// second of attacking still does no harm without the swing events.
		var bot = Scene.Bot(new Vector3(0f, 0f, 1f));
		Scene.Run(0.5f);
		Assert.Equal(100, Scene.Health);
		Assert.Equal((int)BotAnimationState.Attack, bot.GetComponent<Animator>().GetInteger("State"));

		// The tick between the two calls is when the engine loop's overlap step runs during the
		// swing. A 5 to 10 point loss from the bot's damage of 10 counts as one hit, and the
		// further half second without a new swing must not add another.
		bot.MeleeSwingBegin(); // the Attack animation's events
		EngineLoop.Tick(0.02f);
		bot.MeleeSwingEnd();
		Assert.InRange(Scene.Health, 90, 95);
		var after = Scene.Health;
		Scene.Run(0.5f);
		Assert.Equal(after, Scene.Health);
	}

	[Fact]
	public void RangedAttackReachesOnlyItsDistance ()
	{
		Scene.Build();
		var bot = Scene.Bot(new Vector3(0f, 0f, 10f));
		// The ranged reach lies between 10 and 20: the shot at 10 costs 5 to 10 health, and the
		// shot at 20 costs nothing.
		bot.isMelee = false;
		bot.PerformRangedAttack();
		Assert.InRange(Scene.Health, 90, 95);
		var after = Scene.Health;

		bot.transform.position = new Vector3(0f, 0f, 20f);
		bot.PerformRangedAttack();
		Assert.Equal(after, Scene.Health);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void DeadBotLeavesItsLootAndGoesAfterTenSeconds (bool pickLootIntoInventory)
	{
		var game = Scene.Build();
		EngineLoop.Tick(0.02f);
		var bot = Scene.Bot(new Vector3(0f, 0f, 10f), BotAggroType.Weak);
		bot.pickLootIntoInventory = pickLootIntoInventory;
		// The prefab is named LootBag so that its copy can be found as "LootBag(Clone)".
		bot.lootPrefab = Scene.Inactive("LootBag");
		bot.lootPrefab.AddComponent<LootItem>();
		// The bot did not come from a spawn point, so it is added to the list by hand. The test
		// then expects the removal of the dead bot to empty that list.
		SpawnAnimalBot.Bots.Add(bot);

		// Bots start with 10 health, as the 7 left after a 3-damage shot in CombatTests shows. A
		// negative hit therefore leaves 10, and a hit of 15 bottoms out at 0 rather than going to
		// -5.
		bot.GetHit(-5);
		Assert.Equal(10, bot.healthCurrent);
		bot.GetHit(15);
		Assert.Equal(0, bot.healthCurrent);
		EngineLoop.Tick(0.02f);

		Assert.Equal((int)BotAnimationState.Death, bot.GetComponent<Animator>().GetInteger("State"));
		var bag = GameObject.Find("LootBag(Clone)");
		if (pickLootIntoInventory)
		{
			// The "x2" comes from the two Meat that Scene.Bot puts in lootTypes.
			Assert.Equal(2, InventoryBackpack.Instance.itemsDictionary[ItemType.Meat]);
			Assert.Contains("Meat x2", game.lootJournal.text.text);
			Assert.Null(bag);
		}
		else
		{
			Assert.Empty(InventoryBackpack.Instance.itemsDictionary);
			Assert.Same(bot.lootTypes, bag.GetComponent<LootItem>().whatToLoot);
		}
		// The dead bot must still exist after 9.5 s and be gone by 10.1 s.
		Scene.Run(9.5f);
		Assert.True(bot);
		Scene.Run(0.6f);
		Assert.False(bot);
		Assert.Empty(SpawnAnimalBot.Bots);
	}

	[Fact]
	public void BotWithoutAnAnimatorIsRemovedWhenItWakesOrIsHit ()
	{
		Scene.Build();
		// The bot is built inactive and its Animator is removed, and the tick lets that destroy
		// take effect. The bot is then woken and hit, so it runs with no Animator at all.
		var bot = Scene.Bot(new Vector3(0f, 0f, 10f), BotAggroType.Weak, true);
		Object.Destroy(bot.GetComponent<Animator>());
		EngineLoop.Tick(0.02f);
		SpawnAnimalBot.Bots.Add(bot);
		bot.gameObject.SetActive(true);
		bot.GetHit(3);
		EngineLoop.Tick(0.02f);
		Assert.False(bot);
		Assert.Empty(SpawnAnimalBot.Bots);
	}

	[Fact]
	public void SpawnPointSpawnsItsBots ()
	{
		Scene.Build();
		var spawn = new GameObject("Spawn").AddComponent<SpawnAnimalBot>();
		spawn.transform.position = new Vector3(5f, 0f, 20f);
		spawn.botPrefab = Scene.Bot(Vector3.zero, BotAggroType.Weak, true).gameObject;
		spawn.count = 3;
		EngineLoop.Tick(0.02f);

		// Distinct makes sure the three entries are separate bots. The string compare uses Unity's
		// one-decimal Vector3 format to check that each bot is placed at the spawn point.
		Assert.Equal(3, SpawnAnimalBot.Bots.Distinct().Count());
		Assert.All(SpawnAnimalBot.Bots, b => Assert.True(b.parentSpawnPoint == spawn && b.gameObject.activeInHierarchy));
		Assert.All(SpawnAnimalBot.Bots, b => Assert.Equal("(5.0, 0.0, 20.0)", b.transform.position.ToString()));
	}

	[Fact]
	public void HealthBarShowsTheHealthLeft ()
	{
		Scene.Build();
		var bot = Scene.Bot(new Vector3(0f, 0f, 10f), BotAggroType.Weak);
		// The bar is a child of the bot. A hit of 6 on 10 health leaves 4, so the red part scales
		// to 0.4 and the white part to the lost 0.6.
		var bar = new GameObject("HPBar").AddComponent<BotHPBar>();
		bar.transform.parent = bot.transform;
		bar.gameObject.AddComponent<Renderer>();
		bar.redBar = new GameObject("Red").transform;
		bar.whiteBar = new GameObject("White").transform;
		bot.GetHit(6);
		EngineLoop.Tick(0.02f);
		Assert.Equal(0.4f, bar.redBar.localScale.x, 4);
		Assert.Equal(0.6f, bar.whiteBar.localScale.x, 4);
	}
}
