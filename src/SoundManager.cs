using UnityEngine;

/// <summary>
/// The sound settings, kept across scenes; its prefab also carries the AudioCenter.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static float MusicVolume = 1f;

	void Awake() {
		name = GetType().ToString();
		DontDestroyOnLoad(gameObject);
	}
}
