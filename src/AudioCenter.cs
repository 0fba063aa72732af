using UnityEngine;

/// <summary>
/// Plays sound effects by index on its AudioSource; it sits on the SoundManager prefab.
/// </summary>
public class AudioCenter : MonoBehaviour {

	public static AudioCenter instance;
	public AudioClip[] soundEffects;
	private AudioSource sfxSource;

	void Awake() {
		instance = this;
		sfxSource = GetComponent<AudioSource>();
	}

	public void PlaySFX(int index) {
		PlaySFX(index, 1f);
	}

	/// <summary>
	/// A negative index plays nothing.
	/// </summary>
	public void PlaySFX(int index, float pitch) {
		if (index < 0)
			return;
		sfxSource.pitch = pitch;
		sfxSource.PlayOneShot(soundEffects[index]);
	}

	public void PlaySFX(int index, float minPitch, float maxPitch) {
		PlaySFX(index, Random.Range(minPitch, maxPitch));
	}
}
