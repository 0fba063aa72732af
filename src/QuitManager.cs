using UnityEngine;

/// <summary>
/// Whether quitting is allowed; off while a level loads. Kept across scenes.
/// </summary>
public class QuitManager : MonoBehaviour {

	public static bool quitEnabled = true;

	void Awake() {
		name = GetType().ToString();
		DontDestroyOnLoad(gameObject);
	}
}
