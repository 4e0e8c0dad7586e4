using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as a player starts it: the example's splash and main scene on a fresh save, driven
/// through the example's commands. Script errors that the engine logs fail the test.
/// </summary>
public class Game : IDisposable {

	public readonly List<string> errors = new List<string>();

	public Game() {
		PlayerPrefs.filePath = Path.Combine(Path.GetTempPath(), "game-tests-prefs.json");
		PlayerPrefs.DeleteAll();
		Application.RegisterLogCallback((condition, stack, type) => {
			if(type == LogType.Exception || type == LogType.Error) errors.Add(condition + " " + stack);
		});
		Restart();
		WaitFor("Title");
	}

	/// <summary>
	/// Quits and starts again on the same save, at the splash.
	/// </summary>
	public void Restart() {
		PlayerLoop.Reset();
		MainScene.Start();
	}

	public string Run(params string[] words) {
		return Program.Run(words);
	}

	public void Tap(string name) {
		Assert.StartsWith("tapped", Run("tap", name));
	}

	/// <summary>
	/// Runs frames until the app state is the given one and its handler has activated.
	/// </summary>
	public void WaitFor(string state, float seconds = 30) {
		for(float t = 0; t < seconds; t += PlayerLoop.frameTime) {
			PlayerLoop.Frame();
			if(MainScene.CurrentState() == state && Handler(state).IsActive()) {
				PlayerLoop.Run(1);
				return;
			}
		}
		Assert.Fail("state " + MainScene.CurrentState() + " instead of " + state + "\n" + string.Join("\n", errors));
	}

	public static ApplicationStateHandler Handler(string state) {
		return GameObject.Find(state + "Handler").GetComponent<ApplicationStateHandler>();
	}

	public static T Find<T>() where T : UnityEngine.Object {
		return (T) UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	public void Dispose() {
		Application.RegisterLogCallback(null);
		PlayerLoop.Reset();
		Assert.Empty(errors);
	}
}
