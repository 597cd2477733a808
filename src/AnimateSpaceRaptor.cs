/*
 * Makes an object hover around its starting point. Every slowUpdateRate seconds a new random
 * target within multRandom of the start is picked, and each frame the position eases toward it at
 * a rate set by multLerp.
 */
using UnityEngine;

public class AnimateSpaceRaptor : MonoBehaviour
{
	private Vector3 startPosition;
	private Vector3 nextPosition;

	public float multLerp    = 1.0f;
	public float multRandom  = 1.0f;
	public float slowUpdateRate = 1.0f;

	private void Start ()
	{
		startPosition = transform.position;
		nextPosition = startPosition;
		InvokeRepeating("SlowUpdate", slowUpdateRate, slowUpdateRate);
	}

	private void Update ()
	{
		transform.position = Vector3.Lerp(transform.position, nextPosition, Time.deltaTime * multLerp);
	}

	private void SlowUpdate ()
	{
		nextPosition = startPosition + Random.insideUnitSphere * multRandom;
	}
}
