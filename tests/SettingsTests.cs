/*
 * Drags the title's three volume sliders and checks the volumes on Audio, then restarts to see
 * them restored on the audio source and on the slider thumbs, and taps unlock all. A second test
 * turns lite mode on before starting and visits the store and the treasure room, expecting their
 * lite prefabs and a lite title.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The title's volume sliders, kept across runs, and unlock all; lite mode's scenes.
/// </summary>
public class SettingsTests {

	static float ThumbX(string slider) {
		return GameObject.Find(slider).transform.position.x;
	}

	[Fact]
	public void SlidersSetTheVolumesKeptAcrossRunsAndUnlockAllOpensEverything() {
		using(Game game = new Game()) {
			// Each track spans x 7..11 (screen 736..864); louder lies to the left, as Slider maps it.
			game.Run("drag", "MusicSlider", "768", "480");
			game.Run("drag", "EffectsSlider", "800", "416");
			game.Run("drag", "SpeechSlider", "832", "352");
			Audio audio = Audio.GetInstance();
			Assert.Equal(new[] {0.75f, 0.5f, 0.25f}, new[] {audio.GetBackgroundVolume(), audio.GetEffectsVolume(), audio.GetVocalsVolume()});

			game.Restart();
			game.WaitFor("Title");
			audio = Audio.GetInstance();
			// The stored speech volume is checked on the audio source itself, and the thumbs at 8,
			// 9 and 10 are the drags' x positions traced back.
			Assert.Equal(0.25f, audio.vocals.volume);
			Assert.Equal(new[] {8f, 9f, 10f}, new[] {ThumbX("MusicSlider"), ThumbX("EffectsSlider"), ThumbX("SpeechSlider")});

			game.Tap("UnlockAllButton");
			foreach(string quest in new[] {"Canyon", "Topside", "Kelp", "Wreck", "Tappy"}) {
				Assert.True(QuestManager.IsUnlocked(quest));
				// Every round of each quest must be open, not only the quest.
				Assert.Equal(QuestManager.GetQuestConfig(quest).rounds.Length, QuestManager.GetNumUnlockedRounds(quest));
			}
		}
	}

	[Fact]
	public void LiteModeShowsTheLiteTitleStoreAndTreasureRoom() {
		using(Game game = new Game()) {
			ApplicationConfig.Instance.appModeLite = true;
			game.Tap("StartButton");
			game.WaitFor("Main");
			game.Tap("StoreButton");
			game.WaitFor("Store");
			Assert.NotNull(GameObject.Find("storeLite(Clone)"));
			game.Tap("Back");
			game.WaitFor("Main");
			game.Tap("TreasureRoomButton");
			game.WaitFor("TreasureRoom");
			Assert.NotNull(GameObject.Find("treasureRoomLite(Clone)"));
			game.Tap("ExitButton");
			game.WaitFor("Main");
			game.Tap("BackButton");
			game.WaitFor("Title");
			Assert.Contains("Treasure Quest Lite", game.Run("look"));
		}
	}
}
