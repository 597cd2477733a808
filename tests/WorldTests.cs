/*
 * Checks scene scripts: the win portal, the pointing arrow, the drifting raptor, the loot journal,
 * the soundtrack, the URL buttons and the intro camera. Each test builds a fresh scene, adds the
 * one script it checks with just the fields that script reads, and ticks the engine loop in 0.02 s
 * steps before asserting.
 */
using UnityEngine;
using Xunit;

public class WorldTests
{
	[Fact]
	public void PortalMakesOnlyThePlayerWin ()
	{
		var game = Scene.Build();
		var portal = new GameObject("Portal").AddComponent<Portal>();
		portal.playerController = game.playerController;
		var trigger = portal.gameObject.AddComponent<SphereCollider>();
		trigger.isTrigger = true;
		portal.transform.position = new Vector3(0f, 0f, 10f);
		// The crate overlaps the portal trigger but must not make the player win; only moving the
		// player onto the portal does.
		new GameObject("Crate").AddComponent<SphereCollider>().transform.position = portal.transform.position;
		EngineLoop.Tick(0.02f);
		Assert.False(game.ScreenWin.activeSelf);

		game.playerController.transform.position = portal.transform.position;
		EngineLoop.Tick(0.02f);
		Assert.True(game.ScreenWin.activeSelf);
		Assert.False(game.joystick.activeSelf);
		Assert.Equal(0f, Time.timeScale);
	}

	[Theory]
	[InlineData(false, 1f)]
	[InlineData(true, -1f)]
	public void ArrowPointsLevelAtTheStoryTargetThenAtTheRaptor (bool cageDetailsHeld, float x)
	{
		var game = Scene.Build();
		// The player is at the origin, the sign is at +x and the raptor at -x. The arrow's forward
		// x should be 1 toward the sign, or -1 toward the raptor once a CageDetails item is held.
		// A forward y of 0 means the height differences (5 and 3) are flattened away.
		game.historyTransforms = new[] { new GameObject("Sign").transform };
		game.historyTransforms[0].position = new Vector3(10f, 5f, 0f);
		game.raptorTransform = new GameObject("Raptor").transform;
		game.raptorTransform.position = new Vector3(-10f, 3f, 0f);
		if (cageDetailsHeld)
			InventoryBackpack.Instance.itemsDictionary[ItemType.CageDetails] = 1;

		var arrow = PointingArrow.Instance;
		Assert.Same(Camera.main.transform, arrow.transform.parent);
		EngineLoop.Tick(0.02f);
		Assert.Equal(x, arrow.transform.forward.x, 4);
		Assert.Equal(0f, arrow.transform.forward.y, 4);
	}

	[Fact]
	public void RaptorDriftsNearItsStart ()
	{
		Scene.Build();
		var raptor = new GameObject("Raptor").AddComponent<AnimateSpaceRaptor>();
		raptor.multRandom = 2f;
		var start = new Vector3(0f, 10f, 40f);
		raptor.transform.position = start;
		float farthest = 0f;
		// 500 ticks make 10 seconds. Over that time the raptor must move away from its start by at
		// least 0.1 but never by more than 2.
		for (int i = 0; i < 500; i++)
		{
			EngineLoop.Tick(0.02f);
			farthest = System.Math.Max(farthest, Vector3.Distance(start, raptor.transform.position));
		}
		Assert.InRange(farthest, 0.1f, 2f);
	}

	[Fact]
	public void JournalShowsALootLineUntilItExpires ()
	{
		var game = Scene.Build();
		EngineLoop.Tick(0.02f);
		InventoryBackpack.Instance.itemsDictionary[ItemType.Wood] = 2;
		// Looting 3 Wood on top of 2 leaves 5. The journal line is still showing after 3 s and is
		// gone by 4 s, together with its stored messages.
		game.LootTheItem(ItemType.Wood, 3);
		Assert.Equal(5, InventoryBackpack.Instance.itemsDictionary[ItemType.Wood]);
		Assert.Contains("Wood x3", game.lootJournal.text.text);
		Assert.True(game.lootJournal.gameObject.activeSelf);
		Scene.Run(3f);
		Assert.True(game.lootJournal.gameObject.activeSelf);
		Scene.Run(1f);
		Assert.False(game.lootJournal.gameObject.activeSelf);
		Assert.Empty(game.lootJournal.messages);
	}

	[Fact]
	public void SoundTrackPlaysOneClipAfterAnother ()
	{
		Scene.Build();
		var music = new GameObject("SoundTrack").AddComponent<SoundTrack>();
		var source = music.gameObject.AddComponent<AudioSource>();
		music.slowRepeatRate = 1f;
		// Each clip is 66150 samples at 44100 Hz, so it lasts 1.5 s.
		music.soundtrackClips = new[] { AudioClip.Create("a", 66150, 1, 44100, false), AudioClip.Create("b", 66150, 1, 44100, false) };
		Scene.Run(1.1f);
		Assert.True(source.isPlaying);
		Assert.Contains(source.clip, music.soundtrackClips);
		Scene.Run(2.5f); // the first clip ended at 2.5 s
		Assert.True(source.isPlaying);
	}

	[Fact]
	public void UrlButtonsShowWhileAMenuIsOpen ()
	{
		Scene.Build();
		var urls = new GameObject("Urls").AddComponent<ShowHideUrls>();
		urls.menu = new[] { Scene.Inactive("Main"), Scene.Inactive("Settings") };
		// The buttons start active, so the first tick must hide them while both menus are closed.
		// Opening either menu shows them again.
		urls.btn1 = new GameObject("Url1");
		urls.btn2 = new GameObject("Url2");
		EngineLoop.Tick(0.02f);
		Assert.False(urls.btn1.activeSelf || urls.btn2.activeSelf);
		urls.menu[1].SetActive(true);
		EngineLoop.Tick(0.02f);
		Assert.True(urls.btn1.activeSelf && urls.btn2.activeSelf);
	}

	[Fact]
	public void FinishCameraRemovesTheIntro ()
	{
		Scene.Build();
		var cam = Camera.main.gameObject;
		cam.AddComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
		cam.AddComponent<Animator>();
		var intro = cam.AddComponent<PlayIntro>();
		// The tick before FinishCamera lets the intro start, and the tick after lets the destroys
		// take effect: the blur, the Animator and the intro itself must all be gone.
		EngineLoop.Tick(0.02f);
		intro.FinishCamera(); // the intro animation's last event
		EngineLoop.Tick(0.02f);
		Assert.Null(cam.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>());
		Assert.Null(cam.GetComponent<Animator>());
		Assert.Null(cam.GetComponent<PlayIntro>());
	}
}
