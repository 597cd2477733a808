/*
 * Explodes a thrown or fired object, either after a delay or on collision when it is a bullet. An
 * explosion spawns an effect and a sound, damages each object tagged Player or Animal inside the
 * radius, and destroys this object. Without reactive force, a ConstantForce is switched off once
 * the body starts moving sideways.
 */
using System;
using UnityEngine;
using System.Collections;

public class WGranade : MonoBehaviour
{
	public GameObject postEffect;
	
	public bool hasReactiveForce = true;
	public bool explodesAfterDelay = true;
	
	public float delay;
	public float radius = 5f;
	public float energy;
	public bool isBullet;
	
	public GameObject explSnd;
	
	public bool byPlayer;
	
	public float horizontalVelocitySqr;
	
	private void Start()
	{
		if (!hasReactiveForce)
		{
			StartCoroutine(DisableForce());
		}
		if (explodesAfterDelay)
		{
			StartCoroutine(Action());
		}
	}
	
	private IEnumerator DisableForce()
	{
		Rigidbody rb = GetComponent<Rigidbody>();
		if (rb != null)
		{
			// The loop waits physics steps while horizontal speed is about zero and ends on the
			// first step it is not, so the force is disabled once sideways motion begins.
			do
			{
				horizontalVelocitySqr = Vector3.ProjectOnPlane(rb.velocity, Vector3.up).sqrMagnitude;
				yield return new WaitForFixedUpdate();
			} while (Mathf.Approximately(horizontalVelocitySqr, 0f));
		}
		ConstantForce f = GetComponent<ConstantForce>();
		if (f != null)
			f.enabled = false;
	}
	
	private IEnumerator Action()
	{
		yield return new WaitForSeconds(delay);
		Explosion();
	}
	
	private void Explosion()
	{
		Instantiate(postEffect, transform.position, Quaternion.Euler(Vector3.zero));

		Instantiate(explSnd, transform.position, Quaternion.Euler(Vector3.zero));
		
		GameObject[] go = GameObject.FindGameObjectsWithTag("Player");
		foreach (GameObject g in go)
		{
			float distance = Vector3.Distance(transform.position, g.transform.position);
			if (distance < radius)
			{
				// Damage falls off linearly and is truncated: radius 5, distance 2 and energy 10
				// give (5 - 2) * 10 = 30.
				int damage = (int) ((radius - distance) * energy);
				g.GetComponent<PlayerController>().GetHit(damage);
			}
		}
		
		go = GameObject.FindGameObjectsWithTag("Animal");
		foreach (GameObject g in go)
		{
			float distance = Vector3.Distance(transform.position, g.transform.position);
			if (distance < radius)
			{
				int damage = (int) ((radius - distance) * energy);
				g.GetComponent<AnimalBotController>().GetHit(damage);
			}
		}
		
		// Destroying the object also stops the delay coroutine, so the explosion happens once per
		// frame at most.
		Destroy(gameObject);
	}
	
	void OnCollisionEnter(Collision coll)
	{
		if (isBullet)
		{
			// Bullets explode on any collision, whatever explodesAfterDelay says.
			Explosion();
		}
	}
}
