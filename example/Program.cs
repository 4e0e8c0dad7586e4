using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: starts at the splash, which loads level "main", then reads typed commands.
/// tap NAME | drag NAME X Y | wait SECONDS | look | quit (end of input quits too).
/// </summary>
public static class Program {

	public static void Main(string[] args) {
		MainScene.Start();
		string line;
		while((line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0) continue;
			if(words[0] == "quit") break;
			try {
				Console.WriteLine(Run(words));
			} catch(Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	/// <summary>
	/// Runs one command and returns what it shows.
	/// </summary>
	public static string Run(params string[] words) {
		switch(words[0]) {
			case "tap":
				return Tap(Named(words[1])) ? "tapped " + words[1] : words[1] + " does not answer taps";
			case "drag":
				Drag(Named(words[1]), new Vector3(Number(words[2]), Number(words[3]), 0));
				return "dragged " + words[1];
			case "wait":
				PlayerLoop.Run(Number(words[1]));
				return "time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture);
			case "look":
				return Look();
		}
		return "commands: tap NAME, drag NAME X Y, wait SECONDS, look, quit";
	}

	static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static GameObject Named(string name) {
		GameObject o = GameObject.Find(name);
		if(o == null) throw new ArgumentException("nothing named " + name + " is shown");
		return o;
	}

	/// <summary>
	/// A click on the object: its OnMouseDown with the mouse button down for that frame (after Start,
	/// before Update, as Unity orders input), then the release on the next frame.
	/// </summary>
	public static bool Tap(GameObject target) {
		bool answers = Answers(target, "OnMouseDown");
		Press(target);
		Release(target);
		return answers;
	}

	/// <summary>
	/// Presses on the object, moves the mouse to the screen point and releases there.
	/// </summary>
	public static void Drag(GameObject target, Vector3 screenPoint) {
		Press(target);
		Input.SetMousePosition(screenPoint);
		PlayerLoop.Frame(() => target.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver));
		Release(target);
	}

	static void Press(GameObject target) {
		if(Camera.main != null) Input.SetMousePosition(Camera.main.WorldToScreenPoint(target.transform.position));
		Input.SetMouseButton(0, true);
		PlayerLoop.Frame(() => target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver));
	}

	static void Release(GameObject target) {
		Input.SetMouseButton(0, false);
		PlayerLoop.Frame(() => { if(target != null) target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver); });
	}

	static bool Answers(GameObject o, string method) {
		return o.GetComponents<MonoBehaviour>().Any(b => b.GetType().GetMethod(method,
			BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) != null);
	}

	/// <summary>
	/// The current app state, the splash's progress, the texts shown and the names that can be tapped.
	/// </summary>
	public static string Look() {
		List<string> lines = new List<string>();
		lines.Add("state: " + MainScene.CurrentState());
		foreach(LevelLoader loader in UnityEngine.Object.FindObjectsOfType(typeof(LevelLoader))) {
			lines.Add("loading: " + Mathf.RoundToInt(loader.guiTexture.pixelInset.width / 2f) + "%");
		}
		foreach(TextMesh text in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh))) {
			if(!string.IsNullOrEmpty(text.text)) lines.Add("text " + text.name + ": " + text.text.Replace("\n", " "));
		}
		IEnumerable<string> tappable = UnityEngine.Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>()
			.Where(c => c.enabled && Answers(c.gameObject, "OnMouseDown")).Select(c => c.name).Distinct();
		lines.Add("tap: " + string.Join(", ", tappable));
		return string.Join(Environment.NewLine, lines);
	}
}
