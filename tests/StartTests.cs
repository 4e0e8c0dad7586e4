/*
 * Restarts into the splash and follows it to the title, then taps Start twice so the second tap
 * meets the fade and still leaves Main and Back working.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The splash's progress bar, then the main scene and the title.
/// </summary>
public class StartTests {

	[Fact]
	public void SplashLoadsTheMainSceneAndTheTitleActivates() {
		using(Game game = new Game()) {
			game.Restart();
			Assert.Equal("Splash", MainScene.CurrentState());
			PlayerLoop.Run(0.5f);
			Assert.Contains("loading: ", game.Run("look"));
			Assert.Null(GameObject.Find("ApplicationController"));
			game.WaitFor("Title");
			Assert.Null(Game.Find<LevelLoader>());
			Assert.Contains("StartButton", game.Run("look"));
		}
	}

	[Fact]
	public void ATapWhileTheScreenFadesLandsOnTheMaskSoNoStaleFlagIsLeft() {
		using(Game game = new Game()) {
			game.Tap("StartButton");
			// The second tap's report must name the fade.
			Assert.Contains("fading", game.Run("tap", "StartButton"));
			game.WaitFor("Main");
			game.Tap("BackButton");
			game.WaitFor("Title");
		}
	}
}
