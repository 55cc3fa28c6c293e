/*
 * Tests the shop, tutorial and scene changes through the Play base class. Each test seeds
 * PlayerPrefs, opens a scene, drives it with text commands passed to Run, and checks the returned
 * screen text, object transforms and saved prefs. Prefs must be written before Open, since the
 * assertions depend on the scene reading them when it loads.
 */
using UnityEngine;
using Xunit;

public class ShopTests : Play {
	/// <summary>
	/// Seeds stars and unlock counts, opens the shop, and returns the screen text after a 0.1 s
	/// wait.
	/// </summary>
	static string Shop (int stars, int players, int themes) {
		PlayerPrefs.SetInt ("Star", stars);
		PlayerPrefs.SetInt ("UnlockPlayers", players);
		PlayerPrefs.SetInt ("UnlockThemes", themes);
		Open ("Shop");
		return Run ("wait 0.1");
	}

	/// <summary>
	/// The item row's x position, which swipes and unlock slides move.
	/// </summary>
	static float Row { get { return Find<Transform> ("ItemsParent").position.x; } }

	[Fact]
	public void ListsCharactersOrThemesWithTheirPriceAndUnlockState () {
		string screen = Shop (150, 2, 0);
		foreach (string item in new[] { "item0: Circle", "item1: Character1", "item2: Character2", "item3: Locked", "item6: Locked", "UnlockNow: Locked 150/300", "[UnlockNow] (off)" })
			Assert.Contains (item, screen);
		Assert.Equal (0.3f, Find<Transform> ("item2").localScale.x);
		Assert.Equal (0.5f, Find<Transform> ("item3").localScale.x);
		screen = Run ("click Themes");
		Assert.Contains ("item1: Locked", screen);
		// Across these tests the price goes 100, 200, 300 for 0, 1 and 2 unlocks, so 150 stars
		// enable the theme button but not the character one.
		Assert.Contains ("UnlockNow: Unlock Now 150/100\n[UnlockNow]\n", screen);
	}

	[Fact]
	public void SwipesMoveTheRowWithinBoundsAndATapSelectsAnUnlockedItem () {
		Shop (0, 2, 1);
		Run ("swipe -20");
		// Each swipe of -20 moves the row -3.33. Five swipes would reach -16.65, so the row is
		// clamped at -15, and five swipes back return it to 0.
		Assert.Equal (-3.33f, Row, 2);
		Run ("swipe -20", "swipe -20", "swipe -20", "swipe -20");
		Assert.Equal (-15, Row);
		Run ("swipe 20", "swipe 20", "swipe 20", "swipe 20", "swipe 20");
		Assert.Equal (0, Row);
		// Tapping the locked item3 leaves the selection on item2.
		Run ("tap item2", "tap item3");
		Assert.Equal (2, PlayerPrefs.GetInt ("CurrentPlayer"));
		Assert.Contains ("Particles: Theme1", Run ("click Themes", "tap item1"));
		Assert.Equal (1, PlayerPrefs.GetInt ("CurrentTheme"));
	}

	[Fact]
	public void UnlockSpendsStarsSelectsTheNextItemAndSlidesToIt () {
		Shop (350, 0, 0);
		// The first click spends 100 of the 350 stars. The second click spends nothing.
		Run ("click UnlockNow", "click UnlockNow");
		Assert.Equal (250, PlayerPrefs.GetInt ("Star"));
		Assert.Equal (1, PlayerPrefs.GetInt ("CurrentPlayer"));
		string screen = Run ("wait 1");
		Assert.Equal (-2.5f, Row);
		Assert.Contains ("item1: Character1", screen);
		Assert.Contains ("UnlockNow: Unlock Now 250/200", screen);
		// At 250/200 the third unlock leaves 50 stars and disables the button.
		Assert.Contains ("[UnlockNow] (off)", Run ("click UnlockNow", "wait 1"));
		Assert.Equal (2, PlayerPrefs.GetInt ("UnlockPlayers"));

		Shop (1000, 0, 3);
		// With all three themes unlocked, the button is gone.
		Assert.DoesNotContain ("UnlockNow", Run ("click Themes"));
	}

	[Fact]
	public void BuyingStarsChangesNothingUnlessPaid () {
		Shop (50, 0, 0);
		Assert.Contains ("UnlockNow: Locked 50/100", Run ("click BuyStar"));
		Assert.Equal (50, PlayerPrefs.GetInt ("Star"));
		// Makes the purchase stub report payment, adding 100 stars. The finally block resets it so
		// later tests see an unpaid answer.
		UM_InAppPurchaseManager.answerPaid = true;
		try {
			Assert.Contains ("UnlockNow: Unlock Now 150/100", Run ("click BuyStar"));
		} finally {
			UM_InAppPurchaseManager.answerPaid = false;
		}
	}

	[Theory]
	[InlineData ("Shop", "click Back")]
	[InlineData ("Shop", "key Escape")]
	[InlineData ("Tutorial", "click Back")]
	[InlineData ("Tutorial", "key Escape")]
	public void BackAndEscapeLeaveForTheMenu (string scene, string command) {
		Open (scene);
		Run (command);
		Assert.Equal ("MainMenu", Scene);
	}

	[Fact]
	public void TutorialSwipesMoveOnePageWithinBounds () {
		Open ("Tutorial");
		// A right swipe on the first page stays there. Later, two left swipes from Tutorial1 stop
		// at Tutorial2.
		Assert.Contains ("Page: Tutorial0\nDescription:  Tap To Play the Game", Run ("swipe 20"));
		Assert.Contains ("Page: Tutorial1\nDescription: Collect Stars To Unlock Items", Run ("swipe -20"));
		Assert.Equal (0, Find<Transform> ("TutorialSelectionBg(Clone)").position.x, 4);
		Assert.Contains ("Page: Tutorial2\nDescription: Dont hit the Segment", Run ("swipe -20", "swipe -20"));
		Assert.Contains ("Page: Tutorial1", Run ("swipe 20"));
	}

	[Fact]
	public void TheChosenCharacterAndThemeShowInTheGame () {
		// Set before either scene opens so that both read the selection.
		PlayerPrefs.SetInt ("CurrentPlayer", 3);
		PlayerPrefs.SetInt ("CurrentTheme", 2);
		Open ("MainMenu");
		Assert.Contains ("Particles: Theme2", Run ("wait 0.1"));
		Open ("GameScene");
		string screen = Run ("wait 0.1");
		Assert.Contains ("Player: Character3", screen);
		Assert.Contains ("Sparkles: Theme2", screen);
	}
}
