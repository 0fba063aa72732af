// Stand-in for the Facebook Unity SDK (Facebook.Unity.FB): no network; Init succeeds at once and
// ActivateApp only logs.
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init(InitDelegate onInitComplete)
		{
			IsInitialized = true;
			Debug.Log("FB.Init");
			if (onInitComplete != null) onInitComplete();
		}

		public static void ActivateApp() { Debug.Log("FB.ActivateApp"); }
	}
}
