using UnityEngine;

/// <summary>
/// One screen under a MenuManager. Opening activates its object, so its scripts rebuild in OnEnable,
/// and sets the Animator bool IsOpen.
/// </summary>
public class Menu : MonoBehaviour {

	public bool IsOpen {
		get { return gameObject.activeSelf; }
		set {
			if (value)
				gameObject.SetActive(true);
			Animator animator = GetComponent<Animator>();
			if (animator != null)
				animator.SetBool("IsOpen", value);
			if (!value)
				gameObject.SetActive(false);
		}
	}
}
