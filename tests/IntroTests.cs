/*
 * Drives the intro scene through to the map. It waits for the transition animator to start, checks
 * the loading bar and text, and sends StartLevel. It then checks the map greeting's timed reveal,
 * the music volume and which root objects exist. A final reload with previousScene set to
 * GameScene shows the greeting is not created again when the map is entered from a game.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class IntroTests : GameTest
{
	[Fact]
	public void IntroLoadsTheMapWhereTheGreetingShowsAndTheMusicPlaysAtFullVolume()
	{
		SceneManager.LoadScene("IntroScene");
		IntroTemp intro = GameObject.Find("TransitionCanvas").GetComponent<IntroTemp>();
		Assert.True(FB.IsInitialized);
		Assert.True(Host.RunUntil(() => intro.transition.GetComponent<Animator>().GetBool("Start")));
		Assert.Equal(1f, intro.fillBar.fillAmount);
		Assert.Equal("Loading...", intro.allTexts[0].text);
		// A second after the bar is full the scene is still the intro, so the move to the map
		// waits for StartLevel.
		Host.Seconds(1);
		Assert.Equal("IntroScene", Application.loadedLevelName);

		intro.gameObject.SendMessage("StartLevel");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MapScene"));
		IntroScreenMap greeting = GameObject.Find("IntroScreenMap").GetComponent<IntroScreenMap>();
		Assert.Equal("Hi! Welcome to the workshop.", greeting.hiText.text);
		// girlHolder is still hidden at two seconds and shown by three, so the reveal falls
		// between them.
		Host.Seconds(2);
		Assert.False(greeting.girlHolder.activeSelf);
		Host.Seconds(1);
		Assert.True(greeting.girlHolder.activeSelf);
		Assert.Equal(1f, GameObject.Find("MusicMap").GetComponent<AudioSource>().volume);
		Assert.Null(GameObject.Find("Intro"));
		Assert.NotNull(GameObject.Find("Map"));

		ProfileManager.previousScene = "GameScene";
		SceneManager.LoadScene("MapScene");
		Host.Frame();
		Assert.Null(GameObject.Find("IntroScreenMap"));
	}
}
