// Stand-in for Unity's scene loading: the host registers a builder per scene name (Host.RegisterScene);
// loading destroys the current scene's objects that were not kept with DontDestroyOnLoad and runs
// the builder. Not Unity: scenes are code here, not engine files.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static string loadedName = "";
		static List<AsyncOperation> loading = new List<AsyncOperation>();

		public static void LoadScene(string name)
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.transform.parent == null && !go.keep) Engine.DestroyNow(go);
			loadedName = name;
			Action build;
			if (builders.TryGetValue(name, out build)) Host.Build(build);
		}

		/// <summary>Progress climbs to 0.9 over frames and waits there while activation is held.</summary>
		public static AsyncOperation LoadSceneAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { sceneName = name };
			loading.Add(op);
			return op;
		}

		internal static void Advance()
		{
			foreach (AsyncOperation op in loading.ToArray())
			{
				if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.15f);
				else if (op.allowSceneActivation)
				{
					loading.Remove(op);
					LoadScene(op.sceneName);
					op.progress = 1f;
					op.isDone = true;
				}
			}
		}

		internal static void Reset()
		{
			loading.Clear();
			loadedName = "";
		}
	}
}
