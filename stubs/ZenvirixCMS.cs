// Stand-in for the ZenvirixCMS ad and cross-promotion plug-in: no network, each action is logged.
using UnityEngine;

public class ZenvirixCMS : MonoBehaviour
{
	public static ZenvirixCMS Instance;

	void Awake()
	{
		Instance = this;
		name = GetType().ToString();
		DontDestroyOnLoad(gameObject);
	}

	public void StartCMSAction(string actionName) { Debug.Log("ZenvirixCMS action " + actionName); }
}
