using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: starts at the splash, which loads level "main", then reads typed commands.
/// tap NAME | drag NAME X Y | wait SECONDS | look | quit (end of input quits too); NAME#n names the
/// n-th shown object of that name. A tap or a press lands on the front-most collider at the named
/// object's screen point.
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
				if(Masked()) return "the screen is fading: the tap lands on the mask";
				return Tap(Named(words[1]), words[1]);
			case "drag":
				if(Masked()) return "the screen is fading: the drag lands on the mask";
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

	/// <summary>
	/// The camera's mask stands in front of everything, so while it shows (a fade, which starts as
	/// soon as the state being left deactivates) it takes the clicks.
	/// </summary>
	static bool Masked() {
		CameraMask mask = (CameraMask) UnityEngine.Object.FindObjectOfType(typeof(CameraMask));
		return mask != null && mask.renderer.material.color.a > 0 || UnityEngine.Object.FindObjectsOfType(
			typeof(ApplicationStateHandler)).Cast<ApplicationStateHandler>().Any(h => h.IsDeactivating());
	}

	static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// An object shown by name or path; NAME#2 is the second shown object of that name.
	/// </summary>
	static GameObject Named(string word) {
		string[] parts = word.Split('#');
		GameObject o = parts.Length == 1 ? GameObject.Find(word) : Shown().Where(t => t.name == parts[0])
			.Select(t => t.gameObject).ElementAtOrDefault(int.Parse(parts[1]) - 1);
		if(o == null) throw new ArgumentException("nothing named " + word + " is shown");
		return o;
	}

	static IEnumerable<Transform> Shown() {
		return UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>();
	}

	/// <summary>
	/// A click at the object's screen point. As in Unity, the front-most collider under the pointer
	/// takes it: its OnMouseDown with the mouse button down for that frame (after Start, before
	/// Update, as Unity orders input), then the release on the next frame. Says what took it.
	/// </summary>
	public static string Tap(GameObject target, string name = null) {
		name = name ?? target.name;
		GameObject taker = Under(target);
		string said = taker != null && taker != target ? "the tap lands on " + taker.name + ", in front of " + name
			: taker != null && Answers(taker, "OnMouseDown") ? "tapped " + name : name + " does not answer taps";
		Press(taker);
		Release(taker);
		return said;
	}

	/// <summary>
	/// Presses on the object, moves the mouse to the screen point and releases there; the object
	/// that took the press hears the drag and the release.
	/// </summary>
	public static void Drag(GameObject target, Vector3 screenPoint) {
		GameObject taker = Under(target);
		Press(taker);
		Input.SetMousePosition(screenPoint);
		Frame(taker, "OnMouseDrag");
		Release(taker);
	}

	/// <summary>
	/// Puts the mouse at the object's screen point; the object of the front-most collider there,
	/// or null.
	/// </summary>
	public static GameObject Under(GameObject target) {
		RaycastHit hit;
		if(Camera.main == null) return null;
		Input.SetMousePosition(Camera.main.WorldToScreenPoint(target.transform.position));
		return Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) ? hit.collider.gameObject : null;
	}

	static void Press(GameObject taker) {
		Input.SetMouseButton(0, true);
		Frame(taker, "OnMouseDown");
	}

	static void Release(GameObject taker) {
		Input.SetMouseButton(0, false);
		Frame(taker, "OnMouseUp");
	}

	/// <summary>
	/// Runs a frame whose mouse event, if a collider took the press, goes to its object.
	/// </summary>
	static void Frame(GameObject taker, string mouseEvent) {
		PlayerLoop.Frame(() => { if(taker != null) taker.SendMessage(mouseEvent, SendMessageOptions.DontRequireReceiver); });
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
		// Names that several shown objects share are told apart as NAME#n, in the order Named counts.
		List<string> tappable = new List<string>();
		foreach(IGrouping<string, Transform> named in Shown().GroupBy(t => t.name)) {
			int n = 0;
			foreach(Transform t in named) {
				n++;
				Collider c = t.GetComponent<Collider>();
				if(c != null && c.enabled && Answers(t.gameObject, "OnMouseDown")) tappable.Add(named.Count() > 1 ? named.Key + "#" + n : named.Key);
			}
		}
		lines.Add("tap: " + string.Join(", ", tappable));
		return string.Join(Environment.NewLine, lines);
	}
}
