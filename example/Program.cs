// Starts the game as the Unity player would: loads IntroScene (or the scene named as argument),
// runs frames, fires the intro clip's StartLevel event, and prints what the map shows.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Register();
		string scene = args.Length > 0 ? args[0] : "IntroScene";
		SceneManager.LoadScene(scene);
		if (scene != "IntroScene")
		{
			Host.Frames(10);
			Console.WriteLine("Scene " + Application.loadedLevelName + " is running.");
			foreach (string manager in new[] { "GlobalVariables", "ProfileManager", "QuitManager", "SoundManager", "LanguageManager" })
				Console.WriteLine(manager + (GameObject.Find(manager) != null ? " is up" : " is missing"));
			return 0;
		}

		IntroTemp intro = GameObject.Find("TransitionCanvas").GetComponent<IntroTemp>();
		// The intro's transition clip fires StartLevel once it plays.
		if (!Host.RunUntil(() => intro.transition.GetComponent<Animator>().GetBool("Start"))) return 1;
		intro.gameObject.SendMessage("StartLevel");
		if (!Host.RunUntil(() => Application.loadedLevelName == "MapScene")) return 1;
		Host.Seconds(3);

		MapScript map = GameObject.Find("Map").GetComponent<MapScript>();
		Console.WriteLine();
		Console.WriteLine("The map shows:");
		foreach (LevelScript level in map.levels)
			if (level.objectFromPool != null)
				Console.WriteLine("  level " + level.objectFromPool.levelText.text + ", stars " + level.starsNumber + (level.isBonus ? ", bonus" : ""));
		Console.WriteLine("  coins " + ProfileManager.evo1 + ", diamonds " + ProfileManager.evo2 + ", energy " + ProfileManager.curAP + "/" + ProfileManager.maxAP);
		Console.WriteLine("  language " + LanguageManager.chosenLanguage + ", play button \"" + map.allTexts[0].text + "\"");
		GameObject greeting = GameObject.Find("IntroScreenMap");
		if (greeting != null)
			Console.WriteLine("  greeting \"" + greeting.GetComponent<IntroScreenMap>().hiText.text + "\"");
		return 0;
	}
}
