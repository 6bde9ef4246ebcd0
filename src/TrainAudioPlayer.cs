using UnityEngine;

/// <summary>
/// Plays the game's one-shot sounds on the AudioSource of its object.
/// </summary>
public class TrainAudioPlayer : MonoBehaviour
{
	public static TrainAudioPlayer Instance;

	private AudioSource audioSource;

	private void Awake()
	{
		Instance = this;
		audioSource = GetComponent<AudioSource>();
	}

	public void PlaySound(AudioClip clip)
	{
		audioSource.PlayOneShot(clip);
	}
}
