/*
 * Checks the game-over scene's timed reveal and buttons, sharing, banner and interstitial ads, the
 * leaderboard, AppsFlyer set-up and MonoSingleton, mostly by capturing with Logged what the
 * services print. Over puts the score in the static field before loading GameOver inside Logged,
 * because submit and ad messages are expected during that load.
 */
using UnityEngine;
using Xunit;

public class ServiceTests : Play {
	/// <summary>
	/// Two singleton types: one is added to an object by hand, the other made on first use of
	/// Instance.
	/// </summary>
	class Made : Analytics.MonoSingleton<Made> {}
	class Found : Analytics.MonoSingleton<Found> {}

	static string Over (int score) {
		GameManager.score = score;
		return Logged (() => Open ("GameOver"));
	}

	[Fact]
	public void GameOverRevealsItsStagesWithSoundsAndSubmitsTheScore () {
		PlayerPrefs.SetInt ("High_Score", 5);
		PlayerPrefs.SetInt ("Star", 7);
		// A score of 3 is submitted even though the saved high score is 5.
		Assert.Contains ("Game services: score 3 submitted to HighScores", Over (3));
		AudioSource sound = Find<AudioSource> ("GameOver");
		// The reveal runs in stages at about 0.1, 0.6 and 1.2 s, the clip going from Title to
		// Score to Buttons.
		string screen = Run ("wait 0.1");
		Assert.Contains ("GameOverText: Game Over", screen);
		Assert.DoesNotContain ("HighScore", screen);
		Assert.Equal ("Title", sound.clip.name);
		screen = Run ("wait 0.5");
		Assert.Contains ("Score: Score : 3\nHighScore: HighScore : 5", screen);
		Assert.DoesNotContain ("[Retry]", screen);
		Assert.Equal ("Score", sound.clip.name);
		screen = Run ("wait 0.6");
		Assert.Contains ("Stars: 7\n[Retry]\n[Share]\n[Home]\n[WatchVideo]", screen);
		Assert.Equal ("Buttons", sound.clip.name);
	}

	[Theory]
	[InlineData ("click Retry", "GameScene")]
	[InlineData ("click Home", "MainMenu")]
	[InlineData ("key Escape", "MainMenu")]
	[InlineData ("click WatchVideo", "AdmobScene")]
	public void GameOverButtonsOpenTheirScenes (string command, string scene) {
		Over (0);
		// The 1.2 s wait lets the buttons appear.
		Run ("wait 1.2", command);
		Assert.Equal (scene, Scene);
	}

	[Fact]
	public void ShareSendsTheScoreAndTheScreenshot () {
		// Set beforehand so the shared message carries its 1080 by 1920 size.
		ScreenShot.shot = new Texture2D (1080, 1920);
		Over (4);
		Run ("wait 1.2");
		Assert.Contains ("Share: Share: Hey , I Got 4Score. What's yours? with an image of 1080x1920", Logged (() => Run ("click Share")));
	}

	[Fact]
	public void BannerIsShownWhenAdsAreOnHiddenOnGameOverAndDestroyed () {
		string log = Logged (() => Open ("MainMenu"));
		int id = Banner_Ad.bannerid;
		Assert.Contains ("Ads: banner " + id + " created", log);
		Assert.Contains ("Ads: banner " + id + " shown", Logged (() => Run ("wait 0.1")));
		Assert.Contains ("Ads: banner " + id + " shown", Logged (() => { Open ("GameScene"); Run ("wait 0.1"); }));
		Assert.Contains ("Ads: banner " + id + " hidden", Over (0));
		Open ("AdmobScene");
		Banner_Ad.instance.Destroy ();
		Assert.False (UM_AdManager.IsBannerLoaded (Banner_Ad.bannerid));

		// With NoAds set, neither scene is expected to log any ad message.
		PlayerPrefs.SetInt ("NoAds", 1);
		Assert.DoesNotContain ("Ads:", Logged (() => { Open ("MainMenu"); Over (0); }));
	}

	[Fact]
	public void InterstitialPlaysOnPlaysOneFiveAndNine () {
		// countPlay is static, so it is reset; the ad is expected when play % 4 is 1, that is on
		// plays 1, 5 and 9.
		InterstitialsAd.countPlay = 0;
		for (int play = 1; play <= 9; play++) {
			string log = Over (0);
			Assert.Equal (play % 4 == 1, log.Contains ("Ads: interstitial shown and closed\nInterstitial Ad was closed\nAds: interstitial handlers reset"));
		}
	}

	[Fact]
	public void LeaderboardConnectsOnStartAndItsButtonOpensTheBoard () {
		Assert.Contains ("Game services: player connected", Logged (() => Open ("MainMenu")));
		Assert.Contains ("Game services: leaderboard HighScores shown", Logged (() => Run ("wait 2.1", "click Leaderboard")));
	}

	[Fact]
	public void AppsFlyerIsSetUpAtStart () {
		Assert.Contains ("AppsFlyer: init YOUR_APPSFLYER_APP_ID", Logged (() => Open ("MainMenu")));
	}

	[Fact]
	public void MonoSingletonIsOnePerTypeKeptAcrossScenesAndNullOnceDestroyed () {
		Open ("MainMenu");
		Found found = new GameObject ("Found").AddComponent<Found> ();
		Assert.Same (found, Found.Instance);
		Made made = Made.Instance;
		Assert.Same (made, Made.Instance);
		Assert.NotSame (made.gameObject, found.gameObject);
		Open ("Shop");
		Assert.Same (made, Made.Instance);
		Assert.True (made);
		Object.Destroy (made.gameObject);
		Host.Frame ();
		// Checked after a frame, once the destroy has run.
		Assert.Null (Made.Instance);
	}
}
