/*
 * Drives one enemy. Initialize places it, instantiates the look prefab picked by ID as a child,
 * stores its attack stats and health, and finds four named limit markers inside the look. Restart
 * restores health and the turn countdown. NextTurn steps the countdown. Die, Hit and Laugh fire
 * animator triggers, while separate Play methods emit sounds and particles.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {
	public GameObject[] enemyLooks;
	public GameObject enemyObject;
	public byte ID;
	public byte turn;
	public byte attackStr;
	public byte attackNum;
	public byte colorID;
	public float pos;
	public float posOut;
	public int health;
	private int startHealth;
	public byte counter;
	public Animator enemyAnimator;
	public GameObject enemyHitParticles;
	public GameObject enemyKilledParticles;
	private Transform topLimit;
	private Transform bottomLimit;
	private Transform leftLimit;
	private Transform rightLimit;

	public void Initialize(byte enemyID, int enemyHealth, byte enemyTurn, byte strength, byte number, byte color, float positionIN, float positionOUT) {
		transform.localPosition = new Vector3(positionIN, 0f, 0f);
		ID = enemyID;
		// ID indexes enemyLooks directly, so it must be below that array's length.
		enemyObject = Instantiate(enemyLooks[ID]);
		enemyObject.SetActive(true);
		enemyObject.transform.SetParent(transform);
		enemyObject.transform.localPosition = Vector3.zero;
		// The Animator must be on the look's first child, and GetChild(0) throws if the look has
		// no children.
		enemyAnimator = enemyObject.transform.GetChild(0).GetComponent<Animator>();
		turn = enemyTurn;
		counter = enemyTurn;
		attackStr = strength;
		attackNum = number;
		colorID = color;
		pos = positionIN;
		posOut = positionOUT;

		health = enemyHealth;
		// This is kept so that Restart can bring health back to the starting value.
		startHealth = health;

		// Only direct children of the look are scanned; a limit marker that is missing stays null
		// and Hit then cannot compute its spawn point.
		for (int i = 0; i < enemyObject.transform.childCount; i++) {
			Transform t = enemyObject.transform.GetChild(i);
			switch (t.gameObject.name) {
				case "TopLimit":
					topLimit = t;
					break;
				case "BottomLimit":
					bottomLimit = t;
					break;
				case "LeftLimit":
					leftLimit = t;
					break;
				case "RightLimit":
					rightLimit = t;
					break;
			}
		}
	}

	public void Restart() {
		enemyObject.SetActive(true);
		counter = turn;
		health = startHealth;
	}

	public void Die() {
		enemyAnimator.SetTrigger("Die");
		AudioCenter.instance.PlaySFX(24);
	}

	public void PlayKilledParticles() {
		GameObject obj = Instantiate(enemyKilledParticles);
		obj.AddComponent<ParticleSystemAutoDestroy>();
		obj.transform.position = transform.position;
	}


	public void PlayDieSound() {
		AudioCenter.instance.PlaySFX(9);
	}

	public void NextTurn() {
		// Enemies with ID 1 or 2 never count down.
		if (ID != 1 && ID != 2) {
			// Example with turn 3: the counter starts at 3 and goes 2, 1, 0; the next call refills
			// it to 3 and decrements it to 2, so it then cycles 2, 1, 0.
			if (counter <= 0) {
				counter = turn;
			}
			counter--;
		}
	}

	public void Hit() {
		enemyAnimator.SetTrigger("Hit");
		GameObject part = Instantiate(enemyHitParticles);
		part.AddComponent<ParticleSystemAutoDestroy>();
		// The hit particles appear at a random point inside the rectangle spanned by the limit
		// markers, at the depth of the bottom marker.
		Vector3 pos = new Vector3 (Random.Range(leftLimit.position.x, rightLimit.position.x), Random.Range(bottomLimit.position.y, topLimit.position.y), bottomLimit.position.z);
		part.transform.position = pos;
	}

	public void PlayHitSound() {
		AudioCenter.instance.PlaySFX(8, 0.8f, 1.2f);
	}

	public void Laugh() {
		enemyAnimator.SetTrigger("Attack");
	}

	public void PlayLaughSound() {
		// The second argument falls as ID rises: ID 3 gives 1.0 and ID 13 gives 0.9.
		AudioCenter.instance.PlaySFX(10, (103 - ID) / 100f);
	}
}
