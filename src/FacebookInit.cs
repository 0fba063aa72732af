using Facebook.Unity;
using UnityEngine;

public class FacebookInit : MonoBehaviour {


	void Awake () {
		if (!FB.IsInitialized) {
			// Initialize the Facebook SDK
			FB.Init(this.InitCallback);
		} else {
			// Already initialized, signal an app activation App Event
			FB.ActivateApp();
		}
	}


	private void InitCallback ()
	{
		// The callback also runs when init fails, so the state is checked again.
		if (FB.IsInitialized) {
			// Signal an app activation App Event
			FB.ActivateApp();
		} else {
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}
}
