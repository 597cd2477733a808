// The host's part, which the engine plays in a real build: builds in code the one scene that a
// scene file would hold (art left out), wires the game's classes through their public fields,
// runs it at 50 frames a second and fires the events that an Attack animation would fire.
// Usage: dotnet run --project example -- [seconds]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	/// <summary>
	/// Make fills this list, and Main switches it on in one pass after all wiring; objects made
	/// with inScene false never enter it and stay inactive.
	/// </summary>
	static readonly List<GameObject> roots = new List<GameObject>();

	// Scene objects wake together once the scene is whole; a prefab or a hidden screen stays inactive.
	static GameObject Make (string name, Vector3 at, Transform parent = null, bool inScene = true)
	{
		var go = new GameObject(name);
		// Starting inactive holds back Awake and OnEnable until activation, so scripts first see
		// their public fields already set; a child keeps its own active flag and wakes along with
		// its root.
		if (parent == null)
			go.SetActive(false);
		if (parent == null && inScene)
			roots.Add(go);
		go.transform.parent = parent;
		go.transform.position = at;
		return go;
	}

	/// <summary>
	/// The length in samples is seconds times the 44100 Hz rate, so Clip("die", 2f) holds 88200
	/// mono samples and reports a length of 2 seconds.
	/// </summary>
	static AudioClip Clip (string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

	static void Main (string[] args)
	{
		// The optional first argument is read with the invariant culture, so 12.5 means twelve and
		// a half seconds in any locale; text that is not a number throws before any scene is
		// built.
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 20f;

		var cam = Make("Main Camera", new Vector3(0f, 1.6f, 0f));
		// Camera.main finds the camera by this tag.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();

		var player = Make("FPSController", Vector3.zero);
		player.tag = "Player";
		var playerController = player.AddComponent<PlayerController>();
		// Fire indexes damage by currentWeaponId, so four entries cover weapon ids 0 to 3.
		player.AddComponent<WeaponController>().damage = new[] { 5, 5, 5, 5 };
		player.AddComponent<SphereCollider>();
		Make("sndDie", Vector3.zero).AddComponent<AudioSource>().clip = Clip("die", 2f);

		var journal = Make("LootJournal", Vector3.zero).AddComponent<LootJournal>();
		Make("Text", Vector3.zero, journal.transform).AddComponent<Text>();
		Make("InventoryBackpack", Vector3.zero).AddComponent<InventoryBackpack>();
		var raptor = Make("SpaceRaptor", new Vector3(0f, 10f, 40f));
		raptor.AddComponent<AnimateSpaceRaptor>();

		var game = Make("GameController", Vector3.zero).AddComponent<GameController>();
		game.playerController = playerController;
		game.playerData = new PlayerData { gameState = GameState.Play };
		// Made with inScene false, the two screens stay inactive unless game code switches them
		// on; the final report reads their activeSelf.
		game.ScreenWin = Make("ScreenWin", Vector3.zero, null, false);
		game.ScreenLose = Make("ScreenLose", Vector3.zero, null, false);
		game.joystick = Make("Joystick", Vector3.zero);
		game.historyTransforms = new[] { Make("Sign", new Vector3(30f, 0f, 5f)).transform, Make("Newspaper", new Vector3(-20f, 0f, 30f)).transform };
		game.raptorTransform = raptor.transform;
		game.lootJournal = journal;

		// The animal is a prefab: inactive and outside roots, so it never runs itself and only the
		// clones made by SpawnAnimalBot act.
		var animal = Make("AnimalBot", Vector3.zero, null, false);
		animal.tag = "Animal";
		animal.AddComponent<Animator>();
		animal.AddComponent<Rigidbody>();
		animal.AddComponent<SphereCollider>();
		var bot = animal.AddComponent<AnimalBotController>();
		bot.aggroType = BotAggroType.Aggressive;
		bot.moveSpeed = 4f;
		bot.damage = 10;
		bot.lootTypes = new[] { new CraftingIngredient { type = ItemType.Meat, count = 2 }, new CraftingIngredient { type = ItemType.Bone, count = 1 } };
		// Children made under the inactive prefab keep their own active flag, so they come out
		// active in every clone; only the trigger collider itself starts disabled.
		var trigger = Make("MeleeTrigger", new Vector3(0f, 0f, 0.7f), animal.transform).AddComponent<SphereCollider>();
		trigger.isTrigger = true;
		trigger.enabled = false;
		trigger.gameObject.AddComponent<BotMeleeTrigger>();
		var bar = Make("HPBar", new Vector3(0f, 1.5f, 0f), animal.transform).AddComponent<BotHPBar>();
		bar.gameObject.AddComponent<Renderer>();
		bar.redBar = Make("Red", bar.transform.position, bar.transform).transform;
		bar.whiteBar = Make("White", bar.transform.position, bar.transform).transform;

		// At Start this spawner instantiates count copies of the prefab at its own position and
		// records each one in SpawnAnimalBot.Bots, so two bots appear at z 20.
		var spawn = Make("SpawnAnimalBot", new Vector3(0f, 0f, 20f)).AddComponent<SpawnAnimalBot>();
		spawn.botPrefab = animal;
		spawn.count = 2;

		var shooter = Make("ShootingBot", new Vector3(-10f, 0f, 15f)).AddComponent<ShootingBotController>();
		shooter.health = 20;
		shooter.gameObject.AddComponent<SphereCollider>();
		shooter.gameObject.AddComponent<NavMeshAgent>().speed = 2f;
		shooter.weapons = shooter.gameObject.AddComponent<WeaponController>();
		shooter.weapons.damage = new[] { 1, 2, 3, 4 };
		// One child per weapon, in the same order as the damage array, all placed at the bot.
		shooter.weaponsMesh = new[] { "Pistol", "Rifle", "Shotgun", "Bazooka" }.Select(n => Make(n, shooter.transform.position, shooter.transform)).ToArray();
		shooter.animator = shooter.gameObject.AddComponent<Animator>();
		shooter.animatorW = shooter.weaponsMesh[0].AddComponent<Animator>();
		shooter.Shaders = new[] { new Material { name = "Camo" }, new Material { name = "Desert" } };
		shooter.meshObj = Make("Body", shooter.transform.position, shooter.transform).AddComponent<SkinnedMeshRenderer>();
		shooter.BotRagDoll = Make("BotRagDoll", Vector3.zero, null, false);
		shooter.BotRagDoll.AddComponent<MaterialChanger>();
		Make("Body", Vector3.zero, shooter.BotRagDoll.transform).AddComponent<SkinnedMeshRenderer>();
		shooter.coin = Make("Coin", Vector3.zero, null, false);
		shooter.sndDeath = Make("sndDeath", Vector3.zero, null, false);
		shooter.sndDeath.AddComponent<AudioSource>();

		var portal = Make("Portal", new Vector3(0f, 0f, -40f)).AddComponent<Portal>();
		portal.playerController = playerController;
		var portalTrigger = portal.gameObject.AddComponent<SphereCollider>();
		portalTrigger.isTrigger = true;
		portalTrigger.radius = 2f;

		var music = Make("SoundTrack", Vector3.zero).AddComponent<SoundTrack>();
		music.gameObject.AddComponent<AudioSource>();
		music.soundtrackClips = new[] { Clip("theme", 8f), Clip("battle", 6f) };

		// This sends Awake and OnEnable to every scene script in the order of roots; Start waits
		// for the first Tick.
		foreach (var go in roots)
			go.SetActive(true);
		var arrow = PointingArrow.Instance;

		var swinging = new List<AnimalBotController>();
		// Fifty frames of 0.02 seconds make one second, so the default 20 seconds runs 1000
		// frames.
		for (int frame = 0; frame < seconds * 50f; frame++)
		{
			EngineLoop.Tick(0.02f);
			// An Attack clip of one second: its swing begins at its start and ends a frame later.
			swinging.ForEach(b => b.MeleeSwingEnd());
			swinging.Clear();
			// Tick has already raised frameCount, so this test first passes on frame 50 and then
			// every 50 frames; a destroyed bot compares equal to null and is skipped, and an
			// Animator with no State set reads 0, which is Idle.
			if (Time.frameCount % 50 == 0)
				swinging.AddRange(SpawnAnimalBot.Bots.Where(b => b != null && b.GetComponent<Animator>().GetInteger("State") == (int)BotAnimationState.Attack));
			swinging.ForEach(b => b.MeleeSwingBegin());
		}

		Console.WriteLine("Player health: " + game.playerData.health + "/" + game.playerData.healthMax);
		Console.WriteLine("Win screen shows: " + game.ScreenWin.activeSelf + ", lose screen shows: " + game.ScreenLose.activeSelf);
		foreach (var b in SpawnAnimalBot.Bots)
			Console.WriteLine(b.name + ": " + b.state + ", health " + b.healthCurrent + "/" + b.healthMax);
		// A destroyed controller converts to false, so this shows whether the shooting bot was
		// removed.
		Console.WriteLine("Shooting bot: " + (shooter ? "stands" : "gone"));
		Console.WriteLine("Arrow points at: " + arrow.tar.name);
		Console.WriteLine("Inventory: " + string.Join(", ", InventoryBackpack.Instance.itemsDictionary.Select(p => p.Key + " x" + p.Value)));
	}
}
