/*
 * Saves a challenge index, opens the game scene and checks the challenge box through the screen
 * text, the box's anchored position and the saved index. The index is expected to advance by one
 * when a challenge completes and to stay put when it times out.
 */
using UnityEngine;
using Xunit;

public class ChallengeTests : Play {
	/// <summary>
	/// The index must be saved before Open, because the scene is loaded inside it; the 0.3 s wait
	/// leaves the box part-way through its slide.
	/// </summary>
	static string Start (int challenge) {
		PlayerPrefs.SetInt ("Challenge", challenge);
		Open ("GameScene");
		return Run ("wait 0.3");
	}

	[Fact]
	public void PointsArePolledFromTheGameAndTheBoxSlidesInAndOut () {
		string screen = Start (0);
		Assert.Contains ("ChallengeNo: Challenge 1", screen);
		Assert.Contains ("ChallengeText: Score 2 Points in a single Game", screen);
		Assert.Contains ("ChallengeProgress: 0/2", screen);
		// At 0.3 s the box is still above its place, between 50 and 100; by 0.9 s it rests at 0.
		Assert.InRange (Find<RectTransform> ("ChallengeBox").anchoredPosition.y, 50, 100);
		Run ("wait 0.6");
		Assert.Equal (0, Find<RectTransform> ("ChallengeBox").anchoredPosition.y, 3);
		GameManager.score = 2;
		Assert.Contains ("ChallengeProgress: Done!", Run ("wait 0.1"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Challenge"));
		Assert.DoesNotContain ("ChallengeNo", Run ("wait 2.2"));
	}

	[Fact]
	public void UnlockCountsCompleteAtOrAboveTheTarget () {
		PlayerPrefs.SetInt ("UnlockPlayers", 2);
		// Two unlocked characters already meet the target of one, so challenge 4 completes on load
		// and the index moves to 5.
		string screen = Start (4);
		Assert.Contains ("ChallengeText: Unlock 1 Characters", screen);
		Assert.Contains ("ChallengeProgress: Done!", screen);
		Assert.Equal (5, PlayerPrefs.GetInt ("Challenge"));
	}

	[Fact]
	public void TimesPlayedCountsThisGameAndStartsAgainWhenDone () {
		PlayerPrefs.SetInt ("TimesPlayed", 1);
		// The stored one plus this game makes two, which meets the target, and the counter goes
		// back to 0.
		string screen = Start (1);
		Assert.Contains ("ChallengeText: Play 2 Times", screen);
		Assert.Contains ("ChallengeProgress: Done!", screen);
		Assert.Equal (2, PlayerPrefs.GetInt ("Challenge"));
		Assert.Equal (0, PlayerPrefs.GetInt ("TimesPlayed"));
	}

	[Fact]
	public void ScoreInTimeCompletesInTimeAndTimesOutAfter () {
		string screen = Start (3);
		Assert.Contains ("ChallengeText: Get 4 Score in 5 Seconds", screen);
		Assert.Contains ("ChallengeProgress: 4-5", screen);
		Assert.Contains ("ChallengeProgress: TimeOut!", Run ("wait 5"));
		GameManager.score = 4;
		// A score reached after the five seconds still shows TimeOut and leaves the index at 3.
		Assert.Contains ("ChallengeProgress: TimeOut!", Run ("wait 0.1"));
		Assert.Equal (3, PlayerPrefs.GetInt ("Challenge"));

		Start (3);
		GameManager.score = 4;
		Assert.Contains ("ChallengeProgress: Done!", Run ("wait 0.1"));
		Assert.Equal (4, PlayerPrefs.GetInt ("Challenge"));
	}

	[Fact]
	public void WhenAllAreDoneTheChallengeUiGoesAndTheGamePlays () {
		// Index 6 is past the last challenge, so no challenge or target text is expected.
		string screen = Start (6);
		Assert.DoesNotContain ("Challenge", screen);
		Assert.DoesNotContain ("Target", screen);
		Assert.Contains ("Player: Circle", screen);
		Run ("tap", "wait 1");
		Assert.True (GameManager.instance.gameOver || GameManager.score == 1);
	}
}
