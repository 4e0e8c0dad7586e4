/*
 * Buys and equips through the store's screens with coins given directly, steps through the coin
 * store's grown-ups' check and billing, and checks that purchases outlive a restart until the
 * title's reset clears them. Screens are reached by tapping named objects, and the Tap helper adds
 * one frame so the new screen's Start runs before its text is read.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The store, and the title's reset of the game; all through the example's scene.
/// </summary>
public class StoreTests {

	/// <summary>
	/// Inside the getter Store.Instance binds to the type's static member, since C# resolves a name
	/// that matches both the property and its type that way.
	/// </summary>
	static Store Store { get { return Store.Instance; } }

	static string Text(string path) { return GameObject.Find(path).GetComponent<TextMesh>().text; }

	static bool Shown(string path) { return GameObject.Find(path) != null; }

	static string Title { get { return Text("Background(Clone)/Title"); } }

	/// <summary>
	/// Taps and lets the next screen's Start run.
	/// </summary>
	static void Tap(Game game, string name) {
		game.Tap(name);
		PlayerLoop.Frame();
	}

	static void OpenStore(Game game) {
		game.Tap("StartButton");
		game.WaitFor("Main");
		game.Tap("StoreButton");
		game.WaitFor("Store");
	}

	[Fact]
	public void StoreShowsCategoriesAndCoinsAndBackReturnsAScreen() {
		using(Game game = new Game()) {
			Store.GiveSillyCoins(42);
			OpenStore(game);
			Assert.Equal("Store", Title);
			Assert.Equal("42", Text("Background(Clone)/Coins"));
			// The coin store opens behind its grown-ups' check, whose Cancel goes back.
			string[] screens = {"Dungee/Category(Clone)", "Dungee", "Back", "Squirt/Category(Clone)", "Squirt", "Back",
				"ObjectPacks/Category(Clone)", "Bubble packs", "Back", "MoreCoins", "Coins", "Cancel"};
			// Each triple is the button that opens a screen, that screen's expected title, and the
			// button that leads back to Store.
			for(int i = 0; i < screens.Length; i += 3) {
				Tap(game, screens[i]);
				Assert.Equal(screens[i + 1], Title);
				Tap(game, screens[i + 2]);
				Assert.Equal("Store", Title);
			}
			Tap(game, "Back");
			game.WaitFor("Main");
		}
	}

	[Fact]
	public void BoughtItemsAreEquippedAndWornAndHatAndDoRagExcludeEachOther() {
		using(Game game = new Game()) {
			// 325 coins: the 150 beard leaves 175, Squirt's 100 hat leaves 75, and the second
			// Squirt item takes the last 75.
			Store.GiveSillyCoins(325);
			OpenStore(game);
			Tap(game, "Dungee/Category(Clone)");
			Assert.Equal("Beard", Text("Beard/Item(Clone)/Title"));
			Assert.Equal("A bushy pirate beard for Dungee.", Text("Beard/Item(Clone)/Description"));
			Assert.Equal("150 coins", Text("Beard/Item(Clone)/Price"));
			Tap(game, "Beard/Item(Clone)/Buy");
			Assert.Equal("175", Text("Background(Clone)/Coins"));
			Assert.True(Store.IsEquipped("dungee_beard"));
			Assert.True(Shown("DungeePreview(Clone)/Moustache/Beard(Clone)"));
			Assert.True(Shown("Dungee/Body/MoustacheSocket/Beard(Clone)"));
			Tap(game, "Beard/Item(Clone)/Unequip");
			Assert.False(Shown("Dungee/Body/MoustacheSocket/Beard(Clone)"));
			Tap(game, "Beard/Item(Clone)/Equip");
			Assert.True(Shown("Dungee/Body/MoustacheSocket/Beard(Clone)"));
			Tap(game, "Back");
			Tap(game, "Squirt/Category(Clone)");
			Assert.Equal("100 coins", Text("Hat/Item(Clone)/Price"));
			Tap(game, "Hat/Item(Clone)/Buy");
			// Buying the second Squirt item puts a DoRag in the hat socket and returns the hat to
			// Equip.
			Tap(game, "Beard/Item(Clone)/Buy");
			Assert.Equal(0, Store.GetSillyCoins());
			Assert.True(Shown("Hat/Item(Clone)/Equip"));
			Assert.True(Shown("Squirt/Body/HatSocket/DoRag(Clone)") && !Shown("Squirt/Body/HatSocket/PirateHat(Clone)"));
			// Equipping the hat again swaps the other way: the DoRag's item shows Equip and the
			// preview wears only the hat.
			Tap(game, "Hat/Item(Clone)/Equip");
			Assert.True(Shown("Beard/Item(Clone)/Equip") && Shown("SquirtPreview(Clone)/Hat/PirateHat(Clone)"));
			Assert.False(Shown("SquirtPreview(Clone)/Hat/DoRag(Clone)"));
		}
	}

	[Fact]
	public void ShortCoinsLeadToTheCoinStoreWhereBillingAnswersUnpaid() {
		using(Game game = new Game()) {
			// 20 coins is short of the 150 beard, so the item offers NeedCoins instead of Buy.
			Store.GiveSillyCoins(20);
			OpenStore(game);
			Tap(game, "Dungee/Category(Clone)");
			Tap(game, "Beard/Item(Clone)/NeedCoins");
			Assert.Equal("Coins", Title);
			Assert.False(Shown("MoreCoins"));
			Assert.Equal("Small Coin Pack", Text("Pack3/Item(Clone)/Title"));
			Assert.Equal("$0.99", Text("Pack3/Item(Clone)/Price"));
			// Four Accepts pass the grown-ups' check; a second later the confirmation shows and
			// its cover takes taps meant for the packs.
			for(int i = 0; i < 4; i++) Tap(game, "Accept");
			PlayerLoop.Run(1);
			Assert.True(Shown("Confirmation(Clone)"));
			Assert.StartsWith("the tap lands on Cover", game.Run("tap", "Pack1/Item(Clone)/Buy"));
			Assert.False(Shown("Popup"));
			Tap(game, "Accept");
			PlayerLoop.Run(1);
			Assert.False(Shown("Confirmation(Clone)"));
			// Billing answers unpaid by default, so the buy shows a failure popup behind the store
			// mask and leaves the 20 coins.
			Tap(game, "Pack1/Item(Clone)/Buy");
			Assert.True(Shown("StoreMask/Mask"));
			Assert.Equal("Purchase failed", Text("Popup/Line1"));
			Assert.Equal(20, Store.GetSillyCoins());
			Tap(game, "Popup");
			Assert.False(Shown("StoreMask/Mask") || Shown("Popup"));
			// paysPurchases is static, so the finally restores it even if the tap throws.
			try {
				Billing.paysPurchases = true;
				Tap(game, "Pack1/Item(Clone)/Buy");
			} finally {
				Billing.paysPurchases = false;
			}
			// Pack1 adds 300, 20 + 300 = 320, enough for the beard, which the Dungee screen now
			// offers to buy.
			Assert.Equal("320", Text("Background(Clone)/Coins"));
			Assert.False(Shown("StoreMask/Mask"));
			Tap(game, "Back");
			Assert.Equal("Dungee", Title);
			Assert.True(Shown("Beard/Item(Clone)/Buy"));
		}
	}

	[Fact]
	public void PurchasesSurviveARestartAndResetGameClearsThemAndTheProgress() {
		using(Game game = new Game()) {
			// 200 less the 150 beard leaves the 50 checked after the restart.
			Store.GiveSillyCoins(200);
			Store.BuyItem("dungee_beard");
			Store.Equip("dungee_beard");
			QuestManager.UnlockAllQuestsAndRounds();
			game.Restart();
			game.WaitFor("Title");
			Assert.Equal(50, Store.GetSillyCoins());
			Assert.True(Shown("Dungee/Body/MoustacheSocket/Beard(Clone)"));
			Tap(game, "ResetButton");
			Assert.Equal(0, Store.GetSillyCoins());
			Assert.Equal(0, Store.GetBalance("dungee_beard"));
			Assert.False(Shown("Dungee/Body/MoustacheSocket/Beard(Clone)"));
			// Reset leaves only the first quest open, and Main then lists it.
			Assert.True(QuestManager.IsUnlocked("Canyon"));
			Assert.False(QuestManager.IsUnlocked("Topside"));
			game.Tap("StartButton");
			game.WaitFor("Main");
			Assert.Contains("Open: Canyon", game.Run("look"));
		}
	}

	/// <summary>
	/// Error paths: a buy that throws for short coins still opens the coin store and takes nothing;
	/// a second back while the store closes is ignored.
	/// </summary>
	[Fact]
	public void ShortBuyOpensTheCoinStoreAndTakesNothing() {
		using(Game game = new Game()) {
			Store.GiveSillyCoins(150);
			OpenStore(game);
			Tap(game, "Dungee/Category(Clone)");
			// The beard spends all 150 coins, so the next buy finds none.
			Tap(game, "Beard/Item(Clone)/Buy");
			Tap(game, "Hook/Item(Clone)/Buy");
			Assert.Equal("Coins", Title);
			Assert.Equal(0, Store.GetBalance("dungee_eyePatch"));
			Tap(game, "Cancel");
			Tap(game, "Back");
			// The last Back is a plain tap, waiting for Main while the store closes.
			game.Tap("Back");
			game.WaitFor("Main");
		}
	}
}
