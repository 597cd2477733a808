/*
 * Plays random soundtrack clips one after another. Looping is turned off, and every slowRepeatRate
 * seconds CheckIsPlaying starts a new random clip if nothing is playing, so a gap of up to that
 * interval can follow each clip.
 */
using UnityEngine;

public class SoundTrack : MonoBehaviour {
    public AudioClip[] soundtrackClips;
    public float slowRepeatRate = 5f;
    public AudioSource audioSource;

	// Use this for initialization
	void Start () {
	    if (audioSource == null) {
            audioSource = GetComponent<AudioSource>();
        }
        audioSource.loop = false;
        
        InvokeRepeating("CheckIsPlaying", slowRepeatRate, slowRepeatRate);
    }

	void PlayRandomClip () {
        // The integer Random.Range excludes its upper bound, so any index from 0 to Length-1 can
        // be picked, repeats included.
        int rand = Random.Range(0, soundtrackClips.Length);
        audioSource.clip = soundtrackClips[rand];

        audioSource.Play();
    }

    void CheckIsPlaying() {
        if (!audioSource.isPlaying) {
            PlayRandomClip();
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
