/*
 * Keeps a label in step with ProfileManager.evo2 by polling it every 0.6 seconds while enabled,
 * and spawns particles at the holder when the value falls or rises.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DiamondAmount : MonoBehaviour {

	public Text diamondAmount;
	public Transform diamondParticlesHolder;
	public GameObject diamondGainParticles;
	public GameObject diamondSpentParticles;
	int oldAmount = -1;
	WaitForSeconds updateInterval = new WaitForSeconds (0.6f);

	void OnEnable () {
		diamondAmount.text = ProfileManager.evo2.ToString ();
		// Resetting to -1 makes the first poll after each enable only record the value, so changes
		// made while hidden spawn no particles.
		oldAmount = -1;
		StartCoroutine (ShowDiamonds ());
	}

	void OnDisable(){
		StopAllCoroutines();
	}

	IEnumerator ShowDiamonds(){
		for(;;){
			// Example: a drop from 10 to 7 spawns the spent particles, and a rise from 7 to 12
			// spawns the gain particles.
			if (oldAmount != ProfileManager.evo2 && oldAmount!=-1) {
				if (oldAmount > ProfileManager.evo2)
					CreateParticles (diamondParticlesHolder, diamondSpentParticles);
				else
					CreateParticles (diamondParticlesHolder, diamondGainParticles);
			}
			oldAmount = ProfileManager.evo2;
			diamondAmount.text = oldAmount.ToString ();
			yield return updateInterval;
		}
	}


	void CreateParticles(Transform _position, GameObject _particles){
		if(_position!=null && _particles != null){
			GameObject go = Instantiate (_particles);
			// The added component removes the instance once its particle system is no longer
			// alive.
			go.AddComponent <ParticleSystemAutoDestroy>().enabled = true;
			go.transform.position = _position.position;
		}
	}

}
