/*
 * Plays whole quests through the example scene with a Game, tapping named buttons and waiting for
 * MainScene states. The helpers read the emcee's text, the last vocal clip, coin totals and stars
 * shown under a path. Carriers are the floating UnderSeaCandidate objects. TapOne picks a carrier
 * only once it has been seen for a frame and nothing covers its answer, and it never taps the same
 * carrier twice. Saved progress is seeded through QuestManager and PlayerPrefs before the title is
 * left, and checked again after a restart.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Quest selection, round map, round intro, play, pause, round success and failure, quest
/// victory; all from the title through the example's scene.
/// </summary>
public class QuestTests {

	static string State { get { return MainScene.CurrentState(); } }

	static MatchingGameController Controller { get { return Game.Find<MatchingGameController>(); } }

	static bool Shown(string path) { return GameObject.Find(path) != null; }

	static int Stars(string path) {
		// Counts the "Star(Clone)" transforms under the path; the root itself is included in the
		// search but never matches the name.
		return GameObject.Find(path).GetComponentsInChildren<Transform>().Count(t => t.name == "Star(Clone)");
	}

	static string Said() { return Emcee.GetInstance().rig.text.text; }

	static string Vocal() { return Audio.GetInstance().vocals.lastPlayed.name; }

	static int Coins() { return Store.Instance.GetSillyCoins(); }

	static void ToMap(Game game, string quest) {
		game.Tap("StartButton");
		game.WaitFor("Main");
		game.Tap("Quest_" + quest);
		game.WaitFor("RoundSelection");
	}

	static void Play(Game game, int round) {
		game.Tap("Round_" + round);
		game.WaitFor("Gameplay");
	}

	/// <summary>
	/// Plays Canyon's first round until its first carrier floats past.
	/// </summary>
	static void PlayUntilACarrierFloats(Game game) {
		ToMap(game, "Canyon");
		Play(game, 1);
		while(Carriers().Count == 0) PlayerLoop.Frame();
	}

	static List<UnderSeaCandidate> Carriers() {
		return Object.FindObjectsOfType(typeof(UnderSeaCandidate)).Cast<UnderSeaCandidate>().ToList();
	}

	static bool IsCoin(UnderSeaCandidate c) { return c.GetComponentInChildren<CoinScript>() != null; }

	static bool IsRight(UnderSeaCandidate c) {
		// A carrier is right when it holds no coin and its tags include the current challenge's
		// name.
		return !IsCoin(c) && c.GetComponentInChildren<CandidateMetadata>().tags.Contains(Controller.GetCurrentChallenge().challengeName);
	}

	static GameObject Answer(UnderSeaCandidate c) { return c.GetComponentInChildren<Candidate>().gameObject; }

	/// <summary>
	/// This is static and never cleared, so no carrier is tapped twice across all the tests in the
	/// class.
	/// </summary>
	static readonly HashSet<UnderSeaCandidate> tapped = new HashSet<UnderSeaCandidate>();

	/// <summary>
	/// Waits for a floating carrier that matches, with no other in front of it, taps it and returns
	/// it. A player sees a carrier from the frame after it spawned.
	/// </summary>
	static UnderSeaCandidate TapOne(System.Func<UnderSeaCandidate, bool> match) {
		List<UnderSeaCandidate> seen = new List<UnderSeaCandidate>();
		// The loop gives up after 20 s of frame time, or as soon as play leaves Gameplay, and then
		// returns null.
		for(float t = 0; t < 20 && State == "Gameplay"; t += PlayerLoop.frameTime) {
			// Only carriers from the previous frame's list count, and only when Program.Under
			// finds this answer as the topmost object at its spot.
			UnderSeaCandidate c = seen.FirstOrDefault(x => x != null && !tapped.Contains(x) && match(x)
				&& Program.Under(Answer(x)) == Answer(x));
			if(c != null) {
				tapped.Add(c);
				Program.Tap(Answer(c));
				return c;
			}
			seen = Carriers();
			PlayerLoop.Frame();
		}
		return null;
	}

	/// <summary>
	/// Taps right answers until the round is won.
	/// </summary>
	static void Win(Game game) {
		// Right answers are tapped until TapOne returns null, that is, until the round has left
		// Gameplay.
		while(TapOne(IsRight) != null) {}
		game.WaitFor("RoundSuccess");
		while(!Shown("ContinueButton")) PlayerLoop.Frame();
		PlayerLoop.Frame();
	}

	[Fact]
	public void QuestSelectionShowsOpenAndLockedQuestsWithStars() {
		using(Game game = new Game()) {
			// Rounds 0, 1 and 2 get 2, 3 and 2 stars, and the quest is expected to show 2.
			for(int r = 0; r < 3; r++) QuestManager.UpdateRoundStars("Canyon", r, 2 + r % 2);
			game.Tap("StartButton");
			game.WaitFor("Main");
			Assert.True(Shown("Quest_Canyon/Open") && Shown("Quest_Tappy/Open"));
			foreach(string q in new[] {"Topside", "Kelp", "Wreck"}) {
				Assert.True(Shown("Quest_" + q + "/Locked") && !Shown("Quest_" + q + "/Open"));
			}
			Assert.Equal(2, Stars("Quest_Canyon/Stars"));
			game.Tap("Quest_Topside");
			// Topside is locked, so a second later the state is still Main.
			PlayerLoop.Run(1);
			Assert.Equal("Main", State);
		}
	}

	[Fact]
	public void RoundMapShowsRoundsWithStarsAndAOneRoundQuestSkipsIt() {
		using(Game game = new Game()) {
			// QuestManager counts rounds from 0 while buttons count from 1: index 0 is Round_1.
			QuestManager.UpdateRoundStars("Canyon", 0, 3);
			ToMap(game, "Canyon");
			Assert.True(Shown("Round_1/Open") && Shown("Round_2/Locked") && Shown("Round_3/Locked"));
			// The locked round's art is tinted grey through its mesh colours.
			Assert.Equal(Color.grey, GameObject.Find("Round_2/Art").GetComponent<MeshFilter>().mesh.colors[0]);
			Assert.Equal(3, Stars("Round_1/Stars"));
			game.Tap("Round_2");
			PlayerLoop.Run(1);
			Assert.Equal("RoundSelection", State);
			game.Tap("BackButton");
			game.WaitFor("Main");
			game.Tap("Quest_Tappy");
			// Tappy has one round, so it goes straight from the quest to Gameplay.
			game.WaitFor("Gameplay");
			Assert.Equal("Tappy", Controller.GetCurrentQuestName());
			game.Tap("PauseButton");
			game.Tap("AbortButton");
			game.WaitFor("Main");
		}
	}

	[Fact]
	public void RoundIntroShowsTheSceneAndTheEmceeNamesRoundAndChallenge() {
		using(Game game = new Game()) {
			ToMap(game, "Canyon");
			game.Tap("Round_1");
			List<string> said = new List<string>();
			// Waits up to 10 s for the emcee to say "Red", collecting everything said during the
			// intro while the scene and speech bubble are up.
			for(float t = 0; t < 10 && Said() != "Red"; t += PlayerLoop.frameTime) {
				PlayerLoop.Frame();
				if(State == "RoundIntro" && Shown("CanyonScene(Clone)") && Shown("Rig/SpeechBubble")) said.Add(Said());
			}
			Assert.Contains("Red Rocks", said);
			Assert.Equal("Gameplay", State);
			Assert.Equal("find_the", Vocal());
		}
	}

	[Fact]
	public void PlayAnswersRightAndWrongWithHintsCoinsAndScore() {
		using(Game game = new Game()) {
			PlayUntilACarrierFloats(game);
			Vector3 first = Carriers()[0].transform.position;
			// The first carrier is expected within 0.2 units of a spawner.
			Assert.Contains(Object.FindObjectsOfType(typeof(Spawner)), s => Vector3.Distance(((Spawner) s).transform.position, first) < 0.2f);
			PlayerLoop.Run(2);
			Assert.InRange(Carriers().Count, 4, 5);
			// Right answers float away unanswered: a hint after hintAfter (2); a coin now and then.
			for(float t = 0; t < 20 && !(Shown("Hint(Clone)") && Carriers().Any(IsCoin)); t += 0.1f) PlayerLoop.Run(0.1f);
			Assert.True(Shown("Hint(Clone)"), "hint");
			int coins = Coins();
			TapOne(IsCoin);
			Assert.Equal(coins + 1, Coins());
			TapOne(c => !IsRight(c) && !IsCoin(c));
			PlayerLoop.Run(0.6f);
			Assert.StartsWith("wrong", Vocal());
			// The first mistake lights the first failure socket.
			Assert.True(GameObject.Find("FailureSocket1").GetComponent<FailureSocket>().showing, "X");
			UnderSeaCandidate right = TapOne(IsRight);
			// A right answer first plays the tapped candidate's own audio; 0.6 s later comes a
			// "kudos" clip.
			Assert.Equal(right.GetComponentInChildren<CandidateMetadata>().asset.audio.name, Vocal());
			PlayerLoop.Run(0.6f);
			Assert.StartsWith("kudos", Vocal());
			Assert.Equal("1", GameObject.Find("Score").GetComponent<TextMesh>().text);
			// The success clip carries it along MoveTo to the first success socket.
			Assert.Equal(GameObject.Find("Socket1").transform.position + new Vector3(0, 0, 0.1f), right.secondaryMotion.GetComponent<MoveTo>().endPosition);
			Win(game);
		}
	}

	/// <summary>
	/// Wins the round's first challenge and aborts in the second; returns both challenges' names.
	/// </summary>
	static string[] FirstTwoChallenges(Game game, int round) {
		Play(game, round);
		string first = Controller.GetCurrentChallenge().challengeName;
		// Two right answers are expected to finish the first challenge, after which 3 s bring the
		// second in.
		TapOne(IsRight);
		TapOne(IsRight);
		PlayerLoop.Run(3);
		string second = Controller.GetCurrentChallenge().challengeName;
		// The emcee is expected to announce the new challenge's value.
		Assert.Equal(Controller.GetCurrentChallenge().challengeValue, Said());
		game.Tap("PauseButton");
		game.Tap("AbortButton");
		game.WaitFor("RoundSelection");
		return new[] {first, second};
	}

	[Fact]
	public void ChallengesFollowInTurnAndRandomOnesAvoidTheLastDraw() {
		using(Game game = new Game()) {
			QuestManager.UnlockAllQuestsAndRounds();
			ToMap(game, "Canyon");
			// Round 2 runs its challenges in a fixed order.
			Assert.Equal(new[] {"circle", "square"}, FirstTwoChallenges(game, 2));
			string[] drawn = FirstTwoChallenges(game, 3);
			Assert.Equal(3, Controller.GetCurrentChallenge().candidateSpeed);
			// Round 3 draws at random, yet a replay's draws share nothing with the previous
			// play's.
			Assert.Empty(drawn.Intersect(FirstTwoChallenges(game, 3)));
		}
	}

	[Fact]
	public void PauseStopsPlayResumeGoesOnAbortReturnsToTheMap() {
		using(Game game = new Game()) {
			PlayUntilACarrierFloats(game);
			game.Tap("PauseButton");
			Assert.True(Shown("InGameMenu(Clone)") && Controller.IsPaused());
			List<UnderSeaCandidate> carriers = Carriers();
			float y = carriers[0].transform.position.y;
			// While paused for 1 s, no carrier spawns and the first one does not move.
			PlayerLoop.Run(1);
			Assert.Equal(carriers.Count, Carriers().Count);
			Assert.Equal(y, carriers[0].transform.position.y);
			game.Tap("ResumeButton");
			PlayerLoop.Run(1);
			Assert.False(Shown("InGameMenu(Clone)") || Controller.IsPaused());
			// After resuming, the carrier has risen.
			Assert.True(carriers[0].transform.position.y > y);
			game.Tap("PauseButton");
			game.Tap("AbortButton");
			game.WaitFor("RoundSelection");
			// The characters left with the abort and enter again for the next round, whose bubbles
			// come once its challenge begins, and count.
			List<KeyValuePair<string, float>> events = GA.API.Design.events;
			int begun = events.Count(e => e.Key == "Challenge begin");
			game.Tap("Round_1");
			bool entering = false;
			// Frames run until a new "Challenge begin" event; until then the emcee must be seen
			// entering and no carrier may float.
			while(events.Count(e => e.Key == "Challenge begin") == begun) {
				PlayerLoop.Frame();
				entering |= Emcee.GetInstance().rootMotionAnimator.GetBool("Entering");
				Assert.Empty(Carriers());
			}
			Assert.True(entering);
			TapOne(IsRight);
			// The new round's score starts again, so one right answer shows "1".
			Assert.Equal("1", GameObject.Find("Score").GetComponent<TextMesh>().text);
		}
	}

	[Fact]
	public void RoundSuccessPaysCoinsSavesStarsAndUnlocksTheNextRound() {
		using(Game game = new Game()) {
			ToMap(game, "Canyon");
			Play(game, 1);
			int coins = Coins();
			// One mistake first, so the win below costs a star.
			TapOne(c => !IsRight(c) && !IsCoin(c));
			Win(game);
			Assert.Empty(Carriers());
			while(Game.Find<RoundSuccessScript>().rewarding) PlayerLoop.Frame();
			// 2 right answers, 1 mistake: 2 stars worth 5 + 10.
			Assert.Equal(coins + 2 + 15, Coins());
			Assert.Equal(Coins().ToString(), GameObject.Find("totalBooty").GetComponent<TextMesh>().text);
			Assert.Equal(2, QuestManager.GetNumRoundStars("Canyon", 0));
			Assert.True(QuestManager.IsUnlocked("Canyon", 1));
			game.Tap("MapButton");
			game.WaitFor("RoundSelection");
			Assert.True(Shown("Round_2/Open"));
			// Round_1 is replayed here so that the Replay and Continue buttons can be checked
			// next.
			Play(game, 1);
			Win(game);
			game.Tap("ReplayButton");
			game.WaitFor("Gameplay");
			Assert.Equal("Red Rocks", Controller.GetCurrentRound().roundName);
			Win(game);
			game.Tap("ContinueButton");
			game.WaitFor("Gameplay");
			// Continue goes on to the next round, Shapes.
			Assert.Equal("Shapes", Controller.GetCurrentRound().roundName);
		}
	}

	[Fact]
	public void TooManyMistakesFailTheRound() {
		using(Game game = new Game()) {
			ToMap(game, "Canyon");
			Play(game, 1);
			// Three wrong answers end the round.
			for(int i = 0; i < 3; i++) TapOne(c => !IsRight(c) && !IsCoin(c));
			game.WaitFor("RoundFailure");
			// The 3 s gives the failure screen time to show its continue button.
			PlayerLoop.Run(3);
			game.Tap("ContinueButton");
			game.WaitFor("RoundSelection");
			Assert.True(Shown("Round_2/Locked"));
			// A failed round saves no stars and leaves the next round locked.
			Assert.Equal(0, QuestManager.GetNumRoundStars("Canyon", 0));
		}
	}

	[Fact]
	public void QuestVictoryAwardsANewTreasureUnlocksTheNextQuestAndIsKept() {
		using(Game game = new Game()) {
			List<Candidate> all = CandidateManager.Instance.GetCandidates();
			// Every candidate except the first is saved as an owned treasure, so the only new one
			// left to award is all[0].
			for(int i = 1; i < all.Count; i++) PlayerPrefs.SetString("Treasure[" + (i - 1) + "].name", all[i].name);
			for(int r = 0; r < 2; r++) {
				// UnlockNextRound with indices 0 and 1 opens Round_2 and Round_3, and both earlier
				// rounds get 3 stars.
				QuestManager.UnlockNextRound("Canyon", r);
				QuestManager.UpdateRoundStars("Canyon", r, 3);
			}
			ToMap(game, "Canyon");
			Play(game, 3);
			Win(game);
			game.Tap("ContinueButton");
			game.WaitFor("QuestVictory");
			Assert.True(QuestManager.IsUnlocked("Topside"));
			game.WaitFor("QuestFinale");
			Assert.Equal(all[0].name, TreasureDao.Instance.GetAllTreasureNames().Last());
			Assert.True(Shown("CanyonFinale(Clone)"));
			game.WaitFor("Main");
			Assert.Equal(3, Stars("Quest_Canyon/Stars"));
			int coins = Coins();
			// After the restart, the unlocked quest, its stars and the coin total must all come
			// back from saved data.
			game.Restart();
			game.WaitFor("Title");
			game.Tap("StartButton");
			game.WaitFor("Main");
			Assert.True(Shown("Quest_Topside/Open"));
			Assert.Equal(3, Stars("Quest_Canyon/Stars"));
			Assert.Equal(coins, Coins());
		}
	}
}
