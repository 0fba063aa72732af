/*
 * Destroys its game object once the attached particle system is no longer alive, or on the first
 * Update if there is none.
 */
using UnityEngine;

public class ParticleSystemAutoDestroy : MonoBehaviour {
	private ParticleSystem ps;

	public void Start() {
		ps = GetComponent<ParticleSystem>();
	}

	public void Update() {
		if (ps) {
			if (!ps.IsAlive ()) {
				Destroy (gameObject);
			}
		} else
			Destroy (gameObject);
	}
}
