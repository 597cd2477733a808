/*
 * Handles what happens to the player: a hit plays a sound at the player's position and lowers
 * health through the shared GameController, and Win or Lose freezes the game, shows the end screen
 * and stops control. Death runs Lose after playing its own sound.
 */
using UnityEngine;


public class PlayerController : MonoBehaviour
{
	public AudioClip getHitSndClip;

	public bool isActive;

	private void Start ()
	{
		isActive = true;
	}

	public void GetHit(int damage)
	{
		// play sound
		AudioSource.PlayClipAtPoint(getHitSndClip, transform.position);
		
		// Damage is passed as a negative change, so ChangeHealth receives -30 for a hit of 30.
		GameController.Instance.playerData.ChangeHealth(-damage);
	}
	
	
	public void Death()
	{
		isActive = false;
		Debug.LogWarning("YOU DIE!");
		GameObject.Find("sndDie").GetComponent<AudioSource>().Play();
		SendMessage("StopController");
		Lose();
	}
	
	public void Win()
	{
		isActive = false;
		Debug.LogWarning("YOU WIN!");
		GameController.Instance.ScreenWin.SetActive(true);
		GameController.Instance.HideJOY();
		// A time scale of zero freezes physics and scaled time until something restores it.
		Time.timeScale = 0;
		SendMessage("StopController");
	}
	
	public void Lose()
	{
		isActive = false;
		Debug.LogWarning("YOU LOSE!");
		GameController.Instance.ScreenLose.SetActive(true);
		GameController.Instance.HideJOY();
		Time.timeScale = 0;
		SendMessage("StopController");
	}
}
