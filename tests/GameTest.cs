using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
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

	protected MapScript map;

	/// <summary>Saved level states by level ID from 1; the profile object is up as after the intro.</summary>
	protected void Save(params int[] states)
	{
		if (GameObject.Find("ProfileManager") == null) Prefab("ProfileManager");
		for (int i = 0; i < states.Length; i++) PreviewLabs.PlayerPrefs.SetInt((i + 1).ToString(), states[i]);
		PreviewLabs.PlayerPrefs.SetInt("FirstTime", 0);
	}

	protected static int[] Unlocked(int count)
	{
		int[] states = new int[count];
		for (int i = 0; i < count; i++) states[i] = 2;
		return states;
	}

	/// <summary>Opens the map with the managers up, as after the intro.</summary>
	protected MapScript OpenMap()
	{
		foreach (string manager in new[] { "ProfileManager", "LanguageManager", "SoundManager" })
			if (GameObject.Find(manager) == null) Prefab(manager);
		SceneManager.LoadScene("MapScene");
		Host.Frames(2);
		map = GameObject.Find("Map").GetComponent<MapScript>();
		return map;
	}

	protected GameObject Menu(string name) { return map.menuMgr.transform.FindChild(name).gameObject; }
	protected LevelGraphicScript Graphic(int index) { return map.levels[index].objectFromPool; }

	protected static string Logged(Action action)
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try { action(); } finally { Console.SetOut(console); }
		return log.ToString();
	}
}
