/*
 * Health bar for a bot. While its renderer is visible, it scales the red bar to the health
 * fraction and the white bar to the rest, and copies the camera rotation so it faces the view.
 */
using UnityEngine;

public class BotHPBar : MonoBehaviour
{
	public AnimalBotController bot;
	public Transform camTrf;

	public Renderer rend;

	public Transform redBar;
	public Transform whiteBar;

	public float percentage;

	private void Start ()
	{
		if (bot == null)
			bot = GetComponentInParent<AnimalBotController>();

		if (camTrf == null)
			camTrf = Camera.main.transform;

		if (rend == null)
			rend = GetComponentInChildren<Renderer>();
	}

	private void Update ()
	{
		if (rend.isVisible)
		{
			// E.g. 3 of 10 health gives red 0.3 and white 0.7 in x; both bars take the red bar's y
			// and z scale.
			percentage = (float)bot.healthCurrent / bot.healthMax;

			redBar.localScale = new Vector3(percentage, redBar.localScale.y, redBar.localScale.z);
			whiteBar.localScale = new Vector3(1f - percentage, redBar.localScale.y, redBar.localScale.z);

			transform.rotation = camTrf.rotation;
		}
	}
}
