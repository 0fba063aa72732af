using UnityEngine;

/// <summary>
/// Removes its own object when DestroyGameObject is called, for example from an animation event.
/// </summary>
public class DestroySelf : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void DestroyGameObject(){
		Destroy(gameObject);
	}
	
}
