using UnityEngine;

/// <summary>
/// The level's short sounds.
/// </summary>
public class SoundsScript : MonoBehaviour {

	public AudioClip[] clips;

	private AudioSource audioSource;

	void Awake () {
		audioSource = GetComponent<AudioSource>();
	}

	public void PLayButton (int i) {
		audioSource.PlayOneShot(clips[i]);
	}
}
