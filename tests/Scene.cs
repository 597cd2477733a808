/*
 * Builds and drives the shared test scene. Build resets the engine loop and the static bot list
 * and seeds Random with 1 so that runs repeat. It then creates the objects that scripts find by
 * name, tag or Instance. Bot and Shooter assemble bots while inactive and activate them last, so
 * their scripts wake fully wired. Run turns seconds into 0.02 s ticks.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds the few objects that a test needs, wired as the scene wires them.</summary>
static class Scene
{
	// A new scene: the main camera, the player at the origin and the GameController that the scripts look up.
	public static GameController Build ()
	{
		EngineLoop.Reset();
		SpawnAnimalBot.Bots.Clear();
		Random.InitState(1);
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		var player = new GameObject("FPSController") { tag = "Player" };
		// The player's default 0.5-radius sphere is what melee triggers and the portal overlap in
		// the engine's overlap step.
		player.AddComponent<SphereCollider>();
		new GameObject("sndDie").AddComponent<AudioSource>();
		new GameObject("InventoryBackpack").AddComponent<InventoryBackpack>();
		var game = new GameObject("GameController").AddComponent<GameController>();
		game.playerController = player.AddComponent<PlayerController>();
		game.playerData = new PlayerData();
		// The win and lose screens start inactive and the joystick starts active, so tests can see
		// each of them switch.
		game.ScreenWin = Inactive("ScreenWin");
		game.ScreenLose = Inactive("ScreenLose");
		game.joystick = new GameObject("Joystick");
		game.lootJournal = new GameObject("LootJournal").AddComponent<LootJournal>();
		// The journal's Text lives on a child object; the tests read it through lootJournal.text.
		new GameObject("Text").AddComponent<Text>().transform.parent = game.lootJournal.transform;
		return game;
	}

	public static GameObject Inactive (string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	public static void Run (float seconds)
	{
		// The loop runs seconds × 50 ticks, rounding any fraction up: Run(0.5f) gives 25 ticks and
		// Run(0.01f) gives 1.
		for (int i = 0; i < seconds * 50f; i++)
			EngineLoop.Tick(0.02f);
	}

	public static int Health => GameController.Instance.playerData.health;

	// An animal bot facing the player, with its melee trigger 0.7 ahead; a prefab stays inactive.
	public static AnimalBotController Bot (Vector3 at, BotAggroType aggro = BotAggroType.Aggressive, bool prefab = false)
	{
		// The bot stays inactive while its parts are added and is switched on last, unless it is a
		// prefab.
		var go = Inactive("AnimalBot");
		go.tag = "Animal";
		go.transform.position = at;
		go.transform.rotation = Quaternion.LookRotation(-at, Vector3.up);
		go.AddComponent<Animator>();
		go.AddComponent<Rigidbody>();
		go.AddComponent<SphereCollider>();
		var trigger = new GameObject("MeleeTrigger").AddComponent<SphereCollider>();
		trigger.transform.parent = go.transform;
		// The trigger is placed 0.7 along the bot's facing and starts disabled. The melee test
		// shows that no harm is done until the swing events run.
		trigger.transform.position = at + go.transform.forward * 0.7f;
		trigger.isTrigger = true;
		trigger.enabled = false;
		trigger.gameObject.AddComponent<BotMeleeTrigger>();
		var bot = go.AddComponent<AnimalBotController>();
		bot.aggroType = aggro;
		bot.damage = 10;
		// Two Meat is the loot that BotTests expects in the backpack and in the journal line.
		bot.lootTypes = new[] { new CraftingIngredient { type = ItemType.Meat, count = 2 } };
		go.SetActive(!prefab);
		return bot;
	}

	public static ShootingBotController Shooter (Vector3 at)
	{
		var go = Inactive("ShootingBot");
		go.transform.position = at;
		go.AddComponent<SphereCollider>();
		go.AddComponent<NavMeshAgent>();
		var bot = go.AddComponent<ShootingBotController>();
		// The shooter has 5 health, four weapons dealing 1 damage each with a mesh object per
		// weapon, and one shared Animator.
		bot.health = 5;
		bot.weapons = go.AddComponent<WeaponController>();
		bot.weapons.damage = new[] { 1, 1, 1, 1 };
		bot.weaponsMesh = Enumerable.Range(0, 4).Select(i => new GameObject("Weapon")).ToArray();
		bot.animator = bot.animatorW = go.AddComponent<Animator>();
		bot.Shaders = new[] { new Material() };
		bot.meshObj = go.AddComponent<SkinnedMeshRenderer>();
		bot.BotRagDoll = Inactive("Ragdoll");
		// The ragdoll has a MaterialChanger and a Renderer so that death can pass on the bot's
		// material, which CombatTests checks.
		bot.BotRagDoll.AddComponent<MaterialChanger>();
		bot.BotRagDoll.AddComponent<Renderer>();
		bot.coin = Inactive("Coin");
		bot.sndDeath = Inactive("sndDeath");
		go.SetActive(true);
		return bot;
	}
}
