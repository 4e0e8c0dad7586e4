/*
 * Starts the Tappy quest, stepping frames until gameplay is active, then checks how the sidekick's
 * body moves under gravity and taps. Bubbles are teleported onto the body or off screen to answer
 * one right and one wrong, the body is pushed to the floor to fail the round, and pause and abort
 * are checked for freezing the body, stopping the camera's follow and resetting scale.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Tappy: the sidekick flies on taps through the bubbles; a Death object fails the round.
/// </summary>
public class TappyTests {

	static Transform Body() { return Sidekick.GetInstance().grossMotionObject.transform; }

	static float CameraX() { return CameraScript.Instance.transform.position.x; }

	static void Play(Game game) {
		game.Tap("StartButton");
		game.WaitFor("Main");
		game.Tap("Quest_Tappy");
		// Frame by frame, to see the sidekick the moment play starts.
		for(int f = 0; !(MainScene.CurrentState() == "Gameplay" && Game.Handler("Gameplay").IsActive()); f++) {
			// 900 frames caps the wait, so a gameplay that never starts fails instead of hanging.
			Assert.True(f < 900);
			PlayerLoop.Frame();
		}
	}

	static void TapScreen() {
		// The button is held for exactly one frame, so each call is one tap.
		Input.SetMouseButton(0, true);
		PlayerLoop.Frame();
		Input.SetMouseButton(0, false);
	}

	[Fact]
	public void SidekickStartsAtTheStartFallsDriftsTiltsAndTapsLiftIt() {
		using(Game game = new Game()) {
			Play(game);
			Vector3 start = GameObject.Find("StartPosition").transform.position;
			Assert.Equal(new Vector2(start.x, start.y), (Vector2)Body().position);
			PlayerLoop.Run(0.5f);
			Vector3 fallen = Body().position;
			// In half a second the body drifts 2.4 to 2.6 units left and drops 0.5 to 0.7, the
			// camera tracks its x, and it tilts between 100 and 180 degrees.
			Assert.InRange(fallen.x - start.x, -2.6f, -2.4f);
			Assert.InRange(fallen.y, start.y - 0.7f, start.y - 0.5f);
			Assert.Equal(fallen.x, CameraX());
			Assert.InRange(Body().rotation.eulerAngles.z, 100f, 180f);
			TapScreen();
			PlayerLoop.Run(0.2f);
			Assert.True(Body().position.y > fallen.y + 0.8f);
			Assert.InRange(Body().rotation.eulerAngles.z, 0f, 80f);
		}
	}

	[Fact]
	public void HittingABubbleAnswersItAndTheFloorFailsTheRound() {
		using(Game game = new Game()) {
			Play(game);
			bool right = false, wrong = false;
			for(int f = 0; !(right && wrong); f++) {
				Assert.True(f < 900);
				// Tapping whenever the body dips below y 0 keeps it aloft while the bubbles are
				// steered.
				if(Body().position.y < 0) TapScreen(); else PlayerLoop.Frame();
				foreach(UnderSeaCandidate bubble in Object.FindObjectsOfType(typeof(UnderSeaCandidate))) {
					if(bubble.wrappingVisual == null) continue;
					// The one still wanted goes into the sidekick's way, others out of the screen.
					bool isRight = bubble.GetComponentInChildren<CandidateMetadata>().tags.Contains("red");
					bool wanted = isRight ? !right : !wrong;
					bubble.transform.position = wanted ? Body().position : new Vector3(0, 30, 0);
					PlayerLoop.Frame();
					if(!wanted) continue;
					// A hit bubble loses its wrapping visual, which marks it answered.
					Assert.True(bubble.wrappingVisual == null);
					if(isRight) right = true; else wrong = true;
				}
			}
			Assert.Contains("text Score: 1", game.Run("look"));
			Assert.True(GameObject.Find("FailureSocket1").GetComponent<FailureSocket>().showing);
			// Dropping the body to y -2.9 puts it on the floor, which fails the round; after that
			// it no longer moves.
			Body().position = new Vector3(Body().position.x, -2.9f, Body().position.z);
			game.WaitFor("RoundFailure");
			Vector3 dead = Body().position;
			PlayerLoop.Run(3);
			Assert.Equal(dead, Body().position);
			game.Tap("ContinueButton");
			game.WaitFor("Main");
		}
	}

	[Fact]
	public void PauseStopsTheSidekickAndLeavingStopsTheFollowAndResetsItsScale() {
		using(Game game = new Game()) {
			Play(game);
			game.Tap("PauseButton");
			Vector3 paused = Body().position;
			TapScreen();
			PlayerLoop.Run(1);
			Assert.Equal(paused, Body().position);
			Body().localScale = new Vector3(2, 2, 2);
			game.Tap("AbortButton");
			game.WaitFor("Main");
			float x = CameraX();
			// After leaving, the camera stays put while the body moves, and the scale set during
			// play is back to one.
			Body().position += new Vector3(-3, 0, 0);
			PlayerLoop.Run(1);
			Assert.Equal(x, CameraX());
			Assert.Equal(Vector3.one, Body().localScale);
		}
	}
}
