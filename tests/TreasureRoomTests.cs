using UnityEngine;
using Xunit;

/// <summary>
/// The treasure room shows the saved treasures, the new one at its spawn point; drag, pinch and
/// twist; kept across runs.
/// </summary>
public class TreasureRoomTests {

	static void EnterRoom(Game game) {
		game.Tap("TreasureRoomButton");
		game.WaitFor("TreasureRoom");
	}

	static Touch Finger(TouchPhase phase, Vector2 at, Vector2 from) {
		return new Touch { phase = phase, position = at, deltaPosition = at - from };
	}

	[Fact]
	public void TheNewTreasureArrivesAndIsDraggedPinchedTwistedAndKept() {
		using(Game game = new Game()) {
			game.Tap("StartButton");
			game.WaitFor("Main");
			// The quest victory's grant; its chest throws the shown object away.
			GameObject award = TreasureRoom.GrantAwardObject();
			string name = award.name;
			Object.Destroy(award);
			EnterRoom(game);

			Transform t = GameObject.Find(name).transform;
			Assert.Equal(new Vector3(0, 1, 0), t.position);
			Assert.NotNull(t.GetComponent<Animation>().GetClip("treasure_arrive"));
			Texture2D tex = (Texture2D) t.Find(name + "(Clone)").renderer.material.mainTexture;
			Assert.Equal(207 / 255f, tex.GetPixel(0, 0).g, 3);
			Assert.Equal(0, PlayerPrefs.GetInt("Treasure[0].new"));

			game.Run("drag", name, "608", "416");
			Assert.Equal(new Vector3(3, 1, 0), t.position);
			Assert.Equal(3f, PlayerPrefs.GetFloat("Treasure[0].position.x"));

			// Two fingers on it spread to twice their distance and turn a quarter counter-clockwise.
			Vector2 c = Camera.main.WorldToScreenPoint(t.position), a = new Vector2(-32, 0), b = new Vector2(0, -64);
			Input.SetTouches(Finger(TouchPhase.Began, c + a, c + a), Finger(TouchPhase.Began, c - a, c - a));
			PlayerLoop.Frame();
			Input.SetTouches(Finger(TouchPhase.Moved, c + b, c + a), Finger(TouchPhase.Moved, c - b, c - a));
			PlayerLoop.Frame();
			Input.SetTouches(Finger(TouchPhase.Ended, c + b, c + b), Finger(TouchPhase.Ended, c - b, c - b));
			PlayerLoop.Frame();
			// A finger on empty space selects nothing.
			Input.SetTouches(Finger(TouchPhase.Began, Vector2.zero, Vector2.zero));
			PlayerLoop.Frame();
			Input.SetTouches(Finger(TouchPhase.Ended, Vector2.zero, Vector2.zero));
			PlayerLoop.Frame();
			Input.SetTouches();
			Assert.Equal(new Vector3(2, 2, 1), t.localScale);
			Assert.Equal(90f, t.localEulerAngles.z, 2);

			game.Tap("ExitButton");
			game.WaitFor("Main");
			game.Restart();
			game.WaitFor("Title");
			game.Tap("StartButton");
			game.WaitFor("Main");
			EnterRoom(game);
			t = GameObject.Find(name).transform;
			Assert.Equal(new Vector3(3, 1, 0), t.position);
			Assert.Equal(new Vector3(2, 2, 1), t.localScale);
			Assert.Equal(90f, t.localEulerAngles.z, 2);
			Assert.Null(t.GetComponent<Animation>());
		}
	}
}
