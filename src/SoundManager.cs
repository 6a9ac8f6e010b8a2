using UnityEngine;

/// <summary>
/// Plays the clip in soundToPlay through the AudioSource on this object.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioClip soundToPlay;

	public void playSound () {
		GetComponent<AudioSource> ().PlayOneShot (soundToPlay);
	}
}
