/*
 * Checks the shooting bot, the player's weapon, grenades and bullets, and the player's own health.
 * Tests build a scene, place shooters and animals through Scene, and advance the loop in 0.02 s
 * ticks. They then assert on health, on objects found by their "(Clone)" names, and on whether
 * destroyed objects still compare as true.
 */
using UnityEngine;
using Xunit;

public class CombatTests
{
	[Fact]
	public void ShootingBotWalksUpAndShootsThePlayer ()
	{
		Scene.Build();
		// The shooter starts 20 away in walking state 0. After one second its z must fall between
		// 15 and 17.5, so it has walked 2.5 to 5 units toward the player.
		var bot = Scene.Shooter(new Vector3(0f, 0f, 20f));
		Scene.Run(1f);
		Assert.Equal(0, bot.state);
		Assert.InRange(bot.transform.position.z, 15f, 17.5f);
		Scene.Run(5f);
		Assert.True(Scene.Health < 100);

		bot.state = 2; // stands, and so stops its agent, then is sent back to walking
		Scene.Run(0.1f);
		bot.state = 0;
		// Moving more than 0.1 within 0.1 s after returning to state 0 shows that the agent was
		// started again.
		var at = bot.transform.position;
		Scene.Run(0.1f);
		Assert.True(Vector3.Distance(at, bot.transform.position) > 0.1f);
	}

	[Fact]
	public void ShootingBotDiesIntoACoinAndARagdollAndGoesWhenFar ()
	{
		Scene.Build();
		var bot = Scene.Shooter(new Vector3(0f, 0f, 5f));
		// This second shooter stands 40 from the player and is expected to disappear within 0.6 s
		// without being hit.
		var far = Scene.Shooter(new Vector3(0f, 0f, 40f));
		EngineLoop.Tick(0.02f);
		bot.Death();
		Assert.NotNull(GameObject.Find("Coin(Clone)"));
		// The ragdoll's Renderer must end up sharing the dying bot's mesh material.
		Assert.Same(bot.meshObj.material, GameObject.Find("Ragdoll(Clone)").GetComponent<Renderer>().material);
		EngineLoop.Tick(0.02f);
		Assert.False(bot);
		Assert.True(far);
		Scene.Run(0.6f);
		Assert.False(far);
	}

	[Fact]
	public void PlayerShotHurtsAnAnimalAndKillsAShootingBot ()
	{
		var game = Scene.Build();
		var weapon = game.playerController.gameObject.AddComponent<WeaponController>();
		// A single damage value of 3 is used. The player faces +z, so the first shot hits the
		// animal at z 5 and takes it from 10 to 7. Moving the animal to x 10 clears the line, and
		// two more shots take the shooter from 5 to 2 and then below zero.
		weapon.damage = new[] { 3 };
		var animal = Scene.Bot(new Vector3(0f, 0f, 5f), BotAggroType.Weak);
		weapon.Fire();
		Assert.Equal(7, animal.healthCurrent);

		animal.transform.position = new Vector3(10f, 0f, 0f);
		var bot = Scene.Shooter(new Vector3(0f, 0f, 5f));
		EngineLoop.Tick(0.02f);
		weapon.Fire();
		Assert.Equal(2, bot.health);
		weapon.Fire();
		EngineLoop.Tick(0.02f);
		Assert.False(bot);
		Assert.NotNull(GameObject.Find("Coin(Clone)"));
	}

	/// <summary>
	/// The grenade is assembled while inactive and activated last, so its delay, energy, blast
	/// effect and sound are all set before it wakes.
	/// </summary>
	static WGranade Grenade (Vector3 at)
	{
		var go = Scene.Inactive("Grenade");
		go.transform.position = at;
		var g = go.AddComponent<WGranade>();
		g.postEffect = Scene.Inactive("Blast");
		g.explSnd = Scene.Inactive("BlastSound");
		g.delay = 1f;
		g.energy = 10f;
		go.SetActive(true);
		return g;
	}

	[Fact]
	public void GrenadeHurtsWhatIsInsideItsRadiusAfterItsDelay ()
	{
		var game = Scene.Build();
		game.playerData.gameState = GameState.Pause; // the animals stand still
		// The player stands 2.3 from the blast, the near bot 4 and the edge bot 5. Nothing happens
		// at 0.9 s. By 1.1 s the player has lost 27 and the near bot 10, while the edge bot is
		// untouched, so the reach is more than 4 and at most 5.
		game.playerController.transform.position = new Vector3(2.3f, 0f, 0f);
		var near = Scene.Bot(new Vector3(0f, 0f, 4f));
		var edge = Scene.Bot(new Vector3(0f, 0f, -5f));
		near.healthMax = near.healthCurrent = edge.healthMax = edge.healthCurrent = 100;
		var grenade = Grenade(Vector3.zero);
		Scene.Run(0.9f);
		Assert.Equal(100, Scene.Health);
		Scene.Run(0.2f);
		Assert.Equal(73, Scene.Health);
		Assert.Equal(90, near.healthCurrent);
		Assert.Equal(100, edge.healthCurrent);
		Assert.NotEqual((int)BotAnimationState.GetHit, edge.GetComponent<Animator>().GetInteger("State"));
		Assert.False(grenade);
	}

	[Fact]
	public void BulletExplodesOnCollisionAndForceStopsOnceItMovesSideways ()
	{
		Scene.Build();
		var bullet = Grenade(new Vector3(0f, 0f, 50f));
		bullet.isBullet = true;
		bullet.explodesAfterDelay = false;
		bullet.gameObject.AddComponent<SphereCollider>();
		// The bullet and the wall both have 0.5 radii and stand 0.5 apart, which is under the
		// summed 1.0. The first overlap step therefore reports a collision and the bullet
		// explodes.
		new GameObject("Wall").AddComponent<SphereCollider>().transform.position = new Vector3(0f, 0f, 50.5f);

		var thrown = Grenade(new Vector3(0f, 0f, -50f));
		thrown.hasReactiveForce = false;
		thrown.explodesAfterDelay = false;
		var body = thrown.gameObject.AddComponent<Rigidbody>();
		// While the thrown body moves straight up its force stays on; a sideways velocity
		// component is what switches it off.
		body.velocity = Vector3.up;
		var force = thrown.gameObject.AddComponent<ConstantForce>();

		Scene.Run(0.1f);
		Assert.False(bullet);
		Assert.NotNull(GameObject.Find("Blast(Clone)"));
		Assert.True(force.enabled);
		body.velocity = new Vector3(1f, 1f, 0f);
		Scene.Run(0.1f);
		Assert.False(force.enabled);
	}

	[Fact]
	public void PlayerLosesHealthAndDiesAtZero ()
	{
		var game = Scene.Build();
		game.playerController.GetHit(30);
		Assert.Equal(70, Scene.Health);
		// A negative hit heals, but only back to 100. A hit of 150 bottoms out at 0 and ends the
		// game: the lose screen shows, the joystick hides and time stops.
		game.playerController.GetHit(-50);
		Assert.Equal(100, Scene.Health);
		Assert.False(game.ScreenLose.activeSelf);

		game.playerController.GetHit(150);
		Assert.Equal(0, Scene.Health);
		Assert.False(game.playerController.isActive);
		Assert.True(game.ScreenLose.activeSelf);
		Assert.False(game.joystick.activeSelf);
		Assert.Equal(0f, Time.timeScale);
	}
}
