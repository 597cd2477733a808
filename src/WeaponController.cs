/*
 * Casts one ray from the object along its forward axis and deals the current weapon's damage to
 * whatever owns the first hit: a player, an animal bot, or an active shooting bot, whose Death
 * runs once its health reaches zero.
 */
using UnityEngine;

/// <summary>
/// Holds the current weapon and shoots it straight ahead; damage holds each weapon id's damage.
/// </summary>
public class WeaponController : MonoBehaviour
{
	public int currentWeaponId;
	public int[] damage;

	public void ChangeWeaponTo (int id)
	{
		currentWeaponId = id;
	}

	public void ChangeWeaponToZERO ()
	{
		ChangeWeaponTo(0);
	}

	public void Fire ()
	{
		RaycastHit hit;
		if (!Physics.Raycast(new Ray(transform.position, transform.forward), out hit))
			return;

		// currentWeaponId must be a valid index into damage, or this throws.
		var dmg = damage[currentWeaponId];

		var player = hit.transform.GetComponentInParent<PlayerController>();
		if (player != null)
			player.GetHit(dmg);

		var animal = hit.transform.GetComponentInParent<AnimalBotController>();
		if (animal != null)
			animal.GetHit(dmg);

		var bot = hit.transform.GetComponentInParent<ShootingBotController>();
		if (bot != null && bot.isActive)
		{
			bot.health -= dmg;
			if (bot.health <= 0)
				bot.Death();
		}
	}
}
