using UnityEngine;

public class AudioPlayer : MonoBehaviour
{
	public static AudioPlayer instance;

	/// <summary>
	/// One clip for each SoundEffects value, in the enum's order.
	/// </summary>
	[SerializeField] private AudioClip[] clips;
	private AudioSource audioSource;

	void Awake()
	{
		instance = this;
		audioSource = GetComponent<AudioSource>();
	}

	public void PlaySound(SoundEffects effect)
	{
		// Plays only while the Sound setting is on.
		if (GameData.Sound == 1)
		{
			audioSource.PlayOneShot(clips[(int)effect]);
		}
	}
}
