/*
 * Drives an enemy bot with an integer state: 0 walks toward a point near the player, and 1 stands
 * still and fires. State 2 is turned into 1 on the next frame. Start must run first to set the
 * player, the agent and a random weapon index and material. While chasing, the bot checks every
 * tenth frame whether it can see the player, and in state 1 it may drift back to chasing. Death
 * drops a coin, may play a death sound, spawns a ragdoll wearing the bot's material and destroys
 * the bot.
 */
using UnityEngine;
using System;

public class ShootingBotController : MonoBehaviour
{
	public bool isActive = true;

	public int health;
	
	private Transform player;
	/// <summary>
	/// Random offset added to the player's position to form the chase destination.
	/// </summary>
	private Vector3 p_dv;
	private NavMeshAgent agent;
	public int state;
	public WeaponController weapons;
	public GameObject[] weaponsMesh;
	public GameObject  coin;
	public Animation anim;
	public Animator animator;
	public Animator animatorW;
	public GameObject BotRagDoll;
	public GameObject sndDeath;
	public int botID;
	
	public Material[] Shaders;
	public SkinnedMeshRenderer meshObj;

	int weaponIndex;


	private void Start ()
	{
		int choosedMat = UnityEngine.Random.Range(0, Shaders.Length);
		meshObj.material = Shaders[choosedMat];
		
		player = GameObject.Find("FPSController").transform;
		agent = GetComponent<NavMeshAgent>();

		p_dv = Vector3.zero;

		state = 0;

		// The integer form of Random.Range excludes the maximum, so weaponIndex is 0 to 3 and
		// indexes weaponsMesh.
		weaponIndex=UnityEngine.Random.Range(0,4);
	}
	
	private void Update ()
	{
		if (isActive)
		{


			if (state == 0)
			{
				weapons.ChangeWeaponToZERO();
				weaponsMesh[weaponIndex].SetActive(true);
				animator.SetInteger("WeaponType_int",0);
				animator.SetFloat("Speed_f",0.6f);

				animatorW.SetInteger("WeaponType_int",0);

				animator.SetBool("Shoot_b",false);
				animatorW.SetBool("Shoot_b",false);
				animator.Play("Walking");

				if (agent.isActiveAndEnabled)
				{
					agent.Resume();
				}

             
				if (agent.isActiveAndEnabled && agent.isOnNavMesh)
					agent.SetDestination(player.position + p_dv);

				// Sight is checked only within 15 units and once every 10 frames; the ray goes
				// from the bot's pivot straight ahead after it turns toward the player.
				if (Vector3.Distance(transform.position, player.position) < 15f && Time.frameCount  % 10 == 0) 
				{
					transform.LookAt(player.position);

                    // Only the yaw is kept, so a player above or below does not tilt the bot.
                    float yRotation = transform.rotation.eulerAngles.y;
                    transform.rotation = Quaternion.Euler(new Vector3(0, yRotation, 0));

					RaycastHit hit;
					Ray ray = new Ray(transform.position, transform.forward);
					if (Physics.Raycast(ray, out hit))
					{
						if (hit.collider.tag == "Player")
						{
							// State 1 is tested later in this same Update, so the bot stops and
							// may fire in the frame it sees the player.
							state = 1;
						}
					}
				}

				if (Time.frameCount % 80 == 0)
				{
					float r = 3f;
					// Each axis is offset by up to 3 units, so every 80 frames the destination
					// moves somewhere within a 6 by 6 square centred on the player.
					p_dv = new Vector3(UnityEngine.Random.Range(-1f, 1f) * r, 0f, UnityEngine.Random.Range(-1f, 1f) * r);
				}
			}
			if (state == 1)
			{	
				animator.SetFloat("Speed_f",0);

				agent.Stop();

				if (Time.frameCount % 3 == 0) 
				{
					transform.LookAt(player.position);

					var yRotation = transform.rotation.eulerAngles.y;
					transform.rotation = Quaternion.Euler(new Vector3(0, yRotation, 0));
					
					// On frames that are multiples of 3, Range(0, 5) == 1 gives a one in five
					// chance to fire.
					if (UnityEngine.Random.Range(0, 5) == 1)
					{
						weapons.Fire();
						weaponsMesh[weaponIndex].SetActive(false);

						// Maps the weapon id to the animator's WeaponType_int: id 0 to 1, 1 to 2,
						// 2 to 9 and 3 to 4.
						if(weapons.currentWeaponId==0){
							animator.SetInteger("WeaponType_int",1);
							animator.SetBool("Shoot_b",true);
							animatorW.SetInteger("WeaponType_int",1);
							animatorW.SetBool("Shoot_b",true);

						}
						
						if(weapons.currentWeaponId==1){
							animator.SetInteger("WeaponType_int",2);
							animator.SetBool("Shoot_b",true);
							animatorW.SetInteger("WeaponType_int",2);
							animatorW.SetBool("Shoot_b",true);
						}
						
						if(weapons.currentWeaponId==2){
							animator.SetInteger("WeaponType_int",9);
							animator.SetBool("Shoot_b",true);
							animatorW.SetInteger("WeaponType_int",9);
							animatorW.SetBool("Shoot_b",true);
						}
						
						if(weapons.currentWeaponId==3){

							animator.SetInteger("WeaponType_int",4);
							animator.SetBool("Shoot_b",true);
							animatorW.SetInteger("WeaponType_int",4);
							animatorW.SetBool("Shoot_b",true);
						}
						weapons.ChangeWeaponTo(weaponIndex);
					}

					// A one in thirty chance, checked every third frame, returns the bot to
					// chasing.
					if (UnityEngine.Random.Range(0, 30) == 1)
					{
						animator.SetFloat("Speed_f",0.6f); 
						state = 0;
						agent.Resume();
					}
				}
			}
			if (state == 2)
			{
				state = 1;
			}
			
			
			// Bots more than 35 units from the player are removed, checked every 30 frames.
			if (Time.frameCount % 30 == 0 && Vector3.Distance(player.position, transform.position) > 35f)
			{
				Destroy(gameObject);
			}
		}
	}
	
	public void Resume ()
	{
		
	}
	
	public void Death ()
	{
	// Range(0, 5) > 1 holds for 2, 3 and 4, so the sound plays three times in five.
	if (UnityEngine.Random.Range(0, 5) >1)
		{

			Instantiate(sndDeath, transform.position, Quaternion.Euler(Vector3.zero));
			
			Debug.LogError("ddddddddiiiiiiiiiiiiiiiieeee");


		}
		
		isActive = false;
		// Destroy in DeathAction takes effect at the end of the frame, so the animator, agent and
		// ragdoll steps below still run.
		DeathAction();

	animator.SetBool("Death_b",true);

		if (agent.isActiveAndEnabled)
		{
			agent.Stop();
		}

		// The ragdoll faces 180 degrees of yaw with a random tilt of up to 5 degrees on x and z.
		var corpse = Instantiate(BotRagDoll, transform.position, Quaternion.Euler(new Vector3 (UnityEngine.Random.Range(-5f, 5f), 180f, UnityEngine.Random.Range(-5f, 5f))));

		corpse.GetComponent<MaterialChanger>().ChandeMaterial(meshObj.material);
	}
	
	private void DeathAction ()
	{
		Instantiate(coin, transform.position + new Vector3(0f, 0.5f, 0f), Quaternion.Euler(Vector3.zero));
		
		Debug.LogWarning("kill bot");
		
		Debug.LogWarning("delete bot");
		Destroy(gameObject);
	}
}
