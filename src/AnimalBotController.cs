/*
 * Per-frame behaviour of a spawned creature. While the game is in Play, Update measures the
 * distance to the player and to the spawn point. It picks a BotState from those distances, the
 * current health and aggroType, then runs that state's movement or attack routine. Animation
 * changes go through ChangeState, which sends State, Speed and Randomizer to the Animator and
 * ignores every request once Death is set. GetHit lowers health; at zero the next Update runs
 * Death once to hand out loot, then DelayedDestroy removes the object after a timer. Every
 * self-destroy also removes the bot from SpawnAnimalBot.Bots.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using UnityEngine;

public class AnimalBotController : MonoBehaviour
{
	/// <summary>
	/// Multiplier passed to Move while running, fleeing, chasing and returning; walking uses
	/// walkSpeedModifier instead.
	/// </summary>
	private const float runSpeedModifier = 1.0f;

	[NonSerialized]
	public bool isMelee = true; // fight type

	[NonSerialized]
	public Collider meleeTrigger; // for melee-swing hit trigger

	[NonSerialized]
	public float maxDistanceFromMeleeTrigger = 0.4f; // bot begin swing when close to meleeTrigger

	[NonSerialized]
	public float distanceToRangedAttack = 15f; // bot try to attack from this distance

	[NonSerialized]
	public float rangedAttackPrecision = 0.5f; // error-factor

	[NonSerialized]
	public bool pickLootIntoInventory = true; // auto pick all or let player check it

	/// <summary>
	/// Compared with currentDistance in StatesCloseToSP to choose between the far-from-player and
	/// close-to-player rule tables.
	/// </summary>
	[NonSerialized]
	public float distanceToFollow = 60f; // is bottom of AggroSphere

	/// <summary>
	/// Enforced only when parentSpawnPoint is set; beyond it UpdateState forces Returning.
	/// </summary>
	[NonSerialized]
	public float activeDistanceFromSP = 70f; // bot can't be further than this distance from its SpawnPoint

	/// <summary>
	/// Cleared by Death, so Death runs only once and later frames go to DelayedDestroy.
	/// </summary>
	[SerializeField]
	private bool isAlive = true;

	[NonSerialized]
	public Renderer meshRenderer; // bot's body

	[NonSerialized]
	public Material[] materials;
	/// <summary>
	/// Must be a valid index into materials when isRandomMaterial is false, since Awake uses it
	/// directly.
	/// </summary>
	[NonSerialized]
	public int materialNumber;
	[NonSerialized]
	public bool isRandomMaterial;

	[NonSerialized]
	public CraftingIngredient[] lootTypes;
	[NonSerialized]
	public bool isRandomLoot;

	[NonSerialized]
	public GameObject lootPrefab;

	[NonSerialized]
	public float moveSpeed = 1.0f; // bot's move speed (melee, ranged)

	[NonSerialized]
	public float walkSpeedModifier = 0.5f;

	/// <summary>
	/// If left at zero or below, Awake sets it to 1.1 times the main camera's far clip plane, e.g.
	/// 1000 gives 1100.
	/// </summary>
	[NonSerialized]
	public float distanceToRemoveBot; // bot will be destroyed if the player far enough

	[NonSerialized]
	public float currentDistance;

	[NonSerialized]
	public float currentDistanceFromSP;

	[NonSerialized]
	public int healthMax = 10;
	/// <summary>
	/// Reset to healthMax in Awake and clamped to [0, healthMax] by GetHit; BotHPBar reads it to
	/// size the bar.
	/// </summary>
	public int healthCurrent;

	[NonSerialized]
	public int damage = 1;

	[NonSerialized]
	public float attackInterval = 1.0f;
	/// <summary>
	/// Starts at 0, so the first cooldown ends on the next AttackCooldown call; after that each
	/// cooldown lasts attackInterval seconds.
	/// </summary>
	private float attackTimer;

	[NonSerialized]
	public Transform spine; // fix aim at Player for ranged attack


	// animation stuff
	[SerializeField]
	private BotAnimationState animationState;
	private float _speedAnimParam = 0.5f;
	private float _turnSpeed;
	private Animator _animator;
	/// <summary>
	/// For states ordered at or below Run, Speed is the state's integer value halved, e.g. a value
	/// of 1 gives 0.5. Later states keep the last computed value.
	/// </summary>
	private float speedAnimParam {

		get
		{
			if (animationState <= BotAnimationState.Run)
				_speedAnimParam = (int)animationState / 2.0f;
			return _speedAnimParam;
		}
	}

	/// <summary>
	/// Counted down by DelayedDestroy only after death; the object is destroyed once it drops below
	/// zero.
	/// </summary>
	private float _deadTimer = 10.0f; // max time in animationState.Death
	/// <summary>
	/// Shared scratch rotation whose x and z stay 0, so every rotation built from it is yaw-only
	/// and drops any pitch or roll.
	/// </summary>
	private Vector3 _trfRotationEuler = Vector3.zero;
	private Quaternion _trfRotation = Quaternion.identity;


	// SFX
	[NonSerialized]
	public AudioClip soundAttack;

	[NonSerialized]
	public AudioClip soundGetHit;

	[NonSerialized]
	public AudioClip soundDeath;


	/// <summary>
	/// When null, currentDistanceFromSP falls back to the player distance and Returning is never
	/// chosen.
	/// </summary>
	public SpawnAnimalBot parentSpawnPoint;

	[NonSerialized]
	public BotAggroType aggroType = BotAggroType.Strong;
	[NonSerialized]
	public BotState state = BotState.Wandering;

	/// <summary>
	/// Cleared by MeleeSwingBegin and PerformRangedAttack; restored by MeleeSwingEnd or by
	/// AttackCooldown.
	/// </summary>
	private bool canAttack = true;

	/// <summary>
	/// When it reaches zero, RandomizeState draws a new duration between half and all of
	/// wanderingRandomTime, i.e. 7.5 to 15 s.
	/// </summary>
	private float wanderingTimer; // minimum BotState.Wandering time
	private float wanderingRandomTime = 15f; // max BotState.Wandering time


	/// <summary>
	/// Read once in Start, so later changes do not alter the SlowRepeat interval.
	/// </summary>
	[NonSerialized]
	public float slowRepeatRate = 1.0f; // bot's raycasting time rate


	private void Awake ()
	{
		// Searches this object and its children, taking the first collider marked as trigger.
		if (isMelee && meleeTrigger == null)
		{
			var colliders = GetComponentsInChildren<Collider>();
			meleeTrigger = colliders.FirstOrDefault(c => c.isTrigger == true);
			if (meleeTrigger == null)
				Debug.LogError("meleeTrigger is not set");
		}

		if (distanceToRemoveBot <= 0f)
			distanceToRemoveBot = Camera.main.farClipPlane * 1.1f;

		// Picks a random slot when isRandomMaterial is set, otherwise the configured
		// materialNumber.
		if (meshRenderer != null && materials.Length > 0)
		{
			if (isRandomMaterial)
				materialNumber = UnityEngine.Random.Range(0, materials.Length);
			meshRenderer.material = materials[materialNumber];
		}

		if (spine == null) // for ranged attack only
			spine = transform;

		healthCurrent = healthMax;
		_animator = GetComponent<Animator>();
	}

	private void Start ()
	{
		// First call comes after one interval, then it repeats every slowRepeatRate seconds.
		InvokeRepeating("SlowRepeat", slowRepeatRate, slowRepeatRate);
	}

	private void SlowRepeat ()
	{
		// Skipped while time is paused or after death.
		if (isAlive && Time.timeScale > 0.0f)
		{
			// Probe starts 0.25 ahead and 0.25 up and reaches 1 unit forward.
			var ray = new Ray(transform.position + transform.forward * 0.25f + transform.up * 0.25f, transform.forward);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 1.0f))
			{
				Debug.DrawLine(ray.origin, hit.point, new Color(0.0f, 1.0f, 1.0f), 0.1f);
				// The squared vertical part of the normal is under 0.35 when the surface is
				// steeper than about 54°. A steep non-player hit turns the bot 180° around its
				// vertical axis.
				if (hit.collider.tag != "Player" && Vector3.Project(hit.normal, Vector3.up).sqrMagnitude < 0.35f)
				{
					_trfRotationEuler.y = transform.rotation.eulerAngles.y + 180f;
					transform.rotation = Quaternion.Euler(_trfRotationEuler);
				}
			}
		}
	}

	private void OnEnable ()
	{
		// Each enable starts in Walk; ChangeState skips this if the state is already Walk.
		ChangeState(BotAnimationState.Walk);
	}

	private void ChangeState (BotAnimationState st)
	{
		// Repeating the current state does nothing, and Death is final.
		if (animationState == st || animationState == BotAnimationState.Death)
			return;

		// CheckIfExists destroys a bot that has no Animator; the return stops the Animator calls
		// that follow.
		CheckIfExists();
		if (_animator == null)
			return;

		animationState = st;
		_animator.SetInteger("State", (int)animationState);
		// Read after animationState is updated so the getter uses the new state.
		_animator.SetFloat("Speed", speedAnimParam);
		_animator.SetFloat("Randomizer", UnityEngine.Random.Range(0f, 1f));
	}

	private void CheckIfExists ()
	{
		if (_animator == null)
		{
			if (SpawnAnimalBot.Bots.Contains(this))
				SpawnAnimalBot.Bots.Remove(this);
			UnityEngine.Object.Destroy(gameObject);
			return;
		}
	}

	private void UpdateCurrentDistance ()
	{
		currentDistance = Vector3.Distance(GameController.Instance.playerController.transform.position, transform.position);
	}

	private void UpdateCurrentDistanceFromSP ()
	{
		// Without a spawn point the player distance stands in, so the spawn-point check in
		// UpdateState never fires.
		if (parentSpawnPoint)
			currentDistanceFromSP = Vector3.Distance(parentSpawnPoint.transform.position, transform.position);
		else
			currentDistanceFromSP = currentDistance;
	}

	private void StatesFarFromSP ()
	{
		state = BotState.Returning;
	}

	private void StatesCloseToSP ()
	{
		if (currentDistance > distanceToFollow)
			StatesCloseToSP_FarFromPlayer();
		else
			StatesCloseToSP_CloseToPlayer();
	}

	private void StatesCloseToSP_FarFromPlayer ()
	{
		// At full health the bot wanders. When injured, Flee and Weak wander while Strong and
		// Aggressive chase even from beyond distanceToFollow.
		if (healthCurrent >= healthMax)
			state = BotState.Wandering;
		else
		{
			switch (aggroType)
			{
				case BotAggroType.Flee:
				case BotAggroType.Weak:
					state = BotState.Wandering;
					break;
				case BotAggroType.Strong:
				case BotAggroType.Aggressive:
					state = BotState.Chasing;
					break;
			}
		}
	}

	private void StatesCloseToSP_CloseToPlayer ()
	{
		// At full health only Flee runs off and only Aggressive chases. When injured, Flee and
		// Weak flee while Strong and Aggressive chase. An aggroType not listed leaves state
		// unchanged.
		if (healthCurrent >= healthMax)
		{
			switch (aggroType)
			{
				case BotAggroType.Flee:
					state = BotState.Fleeing;
					break;
				case BotAggroType.Weak:
				case BotAggroType.Strong:
					state = BotState.Wandering;
					break;
				case BotAggroType.Aggressive:
					state = BotState.Chasing;
					break;
			}
		}
		else
		{
			switch (aggroType)
			{
				case BotAggroType.Flee:
				case BotAggroType.Weak:
					state = BotState.Fleeing;
					break;
				case BotAggroType.Strong:
				case BotAggroType.Aggressive:
					state = BotState.Chasing;
					break;
			}
		}
	}

	private void UpdateState ()
	{
		// Re-evaluated every frame, so Returning ends as soon as the bot is back within
		// activeDistanceFromSP.
		if (currentDistanceFromSP > activeDistanceFromSP && parentSpawnPoint != null)
			StatesFarFromSP();
		else
			StatesCloseToSP();
	}

	private void RandomizeState ()
	{
		if (wanderingTimer <= 0f)
		{
			wanderingTimer = UnityEngine.Random.Range(wanderingRandomTime / 2f, wanderingRandomTime);
			// The integer overload excludes 3, giving 0, 1 or 2 with equal chance.
			switch (UnityEngine.Random.Range(0, 3)) // idle, walk or run
			{
				case 0:
					ChangeState(BotAnimationState.Idle);
					break;
				case 1:
					// Turn rate in degrees per second; Idle keeps the old rate, but Wandering
					// rotates only while walking or running.
					_turnSpeed = UnityEngine.Random.Range(-65f, 65f);
					ChangeState(BotAnimationState.Walk);
					break;
				case 2:
					_turnSpeed = UnityEngine.Random.Range(-65f, 65f);
					ChangeState(BotAnimationState.Run);
					break;
			}
		}
		else
			wanderingTimer -= Time.deltaTime;
	}

	private void Move (float modifier)
	{
		// Moves the transform directly, not the physics body; e.g. moveSpeed 1 with
		// walkSpeedModifier 0.5 covers 0.5 units per second.
		transform.position += transform.forward * moveSpeed * modifier * Time.deltaTime;
	}

	private void RotateWandering ()
	{
		transform.rotation = Quaternion.Euler(new Vector3(0f, transform.rotation.eulerAngles.y + _turnSpeed * Time.deltaTime,  0f));
	}

	private void RotateToPlayer (float angle)
	{
		// Faces the player, then adds angle to the yaw; 180 turns the bot to face away.
		transform.rotation = Quaternion.LookRotation(GameController.Instance.playerController.transform.position - transform.position, Vector3.up);
		_trfRotationEuler.y = transform.rotation.eulerAngles.y + angle;
		transform.rotation = Quaternion.Euler(_trfRotationEuler);
	}

	private void CheckIsFarFromPlayer ()
	{
		// Unlike the early return in Update, this runs for bots with or without a spawn point.
		if (currentDistance > distanceToRemoveBot)
		{
			if (SpawnAnimalBot.Bots.Contains(this))
				SpawnAnimalBot.Bots.Remove(this);
			Destroy(gameObject);
		}
	}

	private void Fleeing ()
	{
		RotateToPlayer(180f);
		ChangeState(BotAnimationState.Run);
		Move(runSpeedModifier);
	}

	private void Wandering ()
	{
		RandomizeState();
		// Idle leaves the bot in place.
		if (animationState == BotAnimationState.Walk)
		{
			Move(walkSpeedModifier);
			RotateWandering();
		}
		else if (animationState == BotAnimationState.Run)
		{
			Move(runSpeedModifier);
			RotateWandering();
		}
	}

	private bool CheckIfMoveForAttack ()
	{
		// Returns true while the bot must still close in. Melee measures from the trigger's
		// position with a 0.4 default; ranged measures from the bot against
		// distanceToRangedAttack.
		if (isMelee)
		{
			var distanceFromMeleeTrigger = Vector3.Distance(GameController.Instance.playerController.transform.position, meleeTrigger.transform.position);
			if (distanceFromMeleeTrigger > maxDistanceFromMeleeTrigger)
				return true;
		}
		else if (currentDistance > distanceToRangedAttack)
			return true;

		return false;
	}

	public void DamageThePlayer ()
	{
		// The integer overload excludes its max, so damage 5 removes 2 to 5 and damage 1 removes 0
		// or 1.
		GameController.Instance.playerData.ChangeHealth(-(UnityEngine.Random.Range(damage / 2, damage + 1))); // remove damage
	}


	private void Attack ()
	{
		// Only switches the animation; damage comes from MeleeSwingBegin, the melee trigger or
		// PerformRangedAttack.
		if (canAttack)
			ChangeState(BotAnimationState.Attack);
		else
			ChangeState(BotAnimationState.Idle);
	}

	private void AttackCooldown ()
	{
		if (!canAttack)
		{
			if (attackTimer <= 0f)
			{
				attackTimer = attackInterval;
				canAttack = true;
			}
			else
				attackTimer -= Time.deltaTime;
		}
	}

	private void Chasing ()
	{
		RotateToPlayer(0f);
		AttackCooldown();

		// Keeps running toward the player until in range, then attacks in place.
		if (CheckIfMoveForAttack())
		{
			ChangeState(BotAnimationState.Run);
			Move(runSpeedModifier);
			return;
		}

		Attack();
	}

	private void Returning ()
	{
		// Requires parentSpawnPoint; UpdateState chooses Returning only when it is set.
		transform.rotation = Quaternion.LookRotation(parentSpawnPoint.transform.position - transform.position, Vector3.up);
		_trfRotationEuler.y = transform.rotation.eulerAngles.y;
		transform.rotation = Quaternion.Euler(_trfRotationEuler);
		Move(runSpeedModifier);
	}

	private void Update ()
	{
		// Outside Play everything freezes, including the death timer.
		if (GameController.Instance.playerData.gameState == GameState.Play)
		{
			if (isAlive && healthCurrent > 0)
			{
				CheckIfExists();
				UpdateCurrentDistance();
				// A bot without a spawn point that is beyond distanceToRemoveBot does nothing this
				// frame. Bots with a spawn point go on and are destroyed by CheckIsFarFromPlayer.
				if (currentDistance > distanceToRemoveBot &&
				    parentSpawnPoint == null)
					return;
				UpdateCurrentDistanceFromSP();
				UpdateState();

				switch (state)
				{
					case BotState.Fleeing:
						Fleeing();
						break;
					case BotState.Wandering:
						Wandering();
						break;
					case BotState.Chasing:
						Chasing();
						break;
					case BotState.Returning:
						Returning();
						break;
				}
				CheckIsFarFromPlayer();
			}
			else if (isAlive)
				Death();
			else
				DelayedDestroy();
		}
	}

	private void Death ()
	{
		isAlive = false;

		if (pickLootIntoInventory)
		{
			// Each loot entry is kept independently with a 50% chance.
			if (isRandomLoot)
			{
				foreach (var t in lootTypes)
				{
					if (UnityEngine.Random.value > 0.5f)
						GameController.Instance.LootTheItem(t.type, t.count);
				}
			}
			else
			{
				foreach (var t in lootTypes)
				{
					GameController.Instance.LootTheItem(t.type, t.count);
				}
			}
		}
		else
		{
			if (isRandomLoot)
			{
				if (lootPrefab != null)
				{
					var lootGo = Instantiate(lootPrefab, transform.position, transform.rotation);
					var li = lootGo.GetComponent<LootItem>();
					var rl = new List<CraftingIngredient>();
					foreach (var t in lootTypes)
					{
						if (UnityEngine.Random.value > 0.5f)
							rl.Add(t);
					}
					li.whatToLoot = rl.ToArray();
				}
				else
					Debug.LogError("lootPrefab == null");
			}
			else
			{
				if (lootPrefab != null)
				{
					var lootGo = Instantiate(lootPrefab, transform.position, transform.rotation);
					var li = lootGo.GetComponent<LootItem>();
					li.whatToLoot = lootTypes;
				}
				else
					Debug.LogError("lootPrefab == null");
			}
		}

		// Stops physics from moving the corpse.
		GetComponent<Rigidbody>().isKinematic = true;

		PlayAudioClip(soundDeath);
		// Set last; after this ChangeState rejects every request.
		ChangeState(BotAnimationState.Death);
	}

	public void GetHit (int dmg)
	{
		healthCurrent -= dmg;
		// E.g. health 3 and dmg 5 gives -2, clamped to 0; a negative dmg heals no higher than
		// healthMax.
		healthCurrent = Mathf.Clamp(healthCurrent, 0, healthMax);

		PlayAudioClip(soundGetHit);
		ChangeState(BotAnimationState.GetHit);
	}

	private void DelayedDestroy ()
	{
		_deadTimer -= Time.deltaTime;
		// Also removes the bot from SpawnAnimalBot.Bots before destroying it.
		if (_deadTimer < 0f)
		{
			if (SpawnAnimalBot.Bots.Contains(this))
				SpawnAnimalBot.Bots.Remove(this);
			Destroy(gameObject);
		}
	}

	private void OnTriggerEnter (Collider col)
	{
		// A botBorder trigger flips the bot 180° in yaw and zeroes pitch and roll.
		if (col.tag == "botBorder")
		{
			_trfRotation = transform.rotation;
			transform.rotation = Quaternion.Euler(new Vector3(0, _trfRotation.eulerAngles.y + 180f, 0));
		}
	}


	// Debug
	public void SetAlive (bool on)
	{
		// Setting false while health remains sends Update straight to DelayedDestroy, skipping
		// Death and loot.
		isAlive = on;
	}

	private void PlayAudioClip (AudioClip clip)
	{
		// The clip plays at the bot's position without using an AudioSource on the bot.
		if (clip != null)
			AudioSource.PlayClipAtPoint(clip, transform.position);
	}


	// animation events
	public void MeleeSwingBegin ()
	{
		// Enables the melee trigger for the swing; BotMeleeTrigger disables it again when it
		// damages the player.
		canAttack = false;
		meleeTrigger.enabled = true;

		PlayAudioClip(soundAttack);
	}

	public void MeleeSwingEnd ()
	{
		meleeTrigger.enabled = false;
		// Re-enables attacking without waiting for AttackCooldown.
		canAttack = true;
	}

	public void PerformRangedAttack ()
	{
		canAttack = false;

		// Each axis is offset by up to ±rangedAttackPrecision, e.g. ±0.5. The offset moves only
		// the ray origin, while the direction still aims from the unshifted chest point.
		var xError = UnityEngine.Random.Range(-1.0f, 1.0f) * rangedAttackPrecision;
		var yError = UnityEngine.Random.Range(-1.0f, 1.0f) * rangedAttackPrecision;
		var zError = UnityEngine.Random.Range(-1.0f, 1.0f) * rangedAttackPrecision;
		var errorFactor = new Vector3(xError, yError, zError);

		var ray = new Ray(transform.position + transform.forward * 0.25f + transform.up + errorFactor,
		                  GameController.Instance.playerController.transform.position - (transform.position + transform.up));

		RaycastHit hit;
		// The first collider within distanceToRangedAttack must be tagged Player, so any obstacle
		// blocks the shot.
		if (Physics.Raycast(ray, out hit, distanceToRangedAttack))
		{
			Debug.DrawLine(ray.origin, hit.point, new Color(1.0f, 1.0f, 0.0f), 0.1f);
			if (hit.collider.tag == "Player")
			{
				DamageThePlayer();
			}
		}
	}
}
