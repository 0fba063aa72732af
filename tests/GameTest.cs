using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the player afresh, on a data folder of its own.</summary>
public abstract class GameTest : IDisposable
{
	static bool registered;
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "gametest_" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Host.Reset();
		Application.persistentDataPath = dataPath;
		UnityEngine.Random.InitState(7);
		if (!registered) { Scenes.Register(); registered = true; }
	}

	public void Dispose()
	{
		Host.Reset();
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}

	protected static T Make<T>(string name = "Test") where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>Builds objects as a scene file holds them, so fields are set before Awake.</summary>
	protected static T Build<T>(Action<T> setup) where T : Component
	{
		T component = null;
		Host.Build(() => { component = new GameObject(typeof(T).Name).AddComponent<T>(); setup(component); });
		return component;
	}

	protected static GameObject Prefab(string path)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
		go.name = path;
		return go;
	}
}
