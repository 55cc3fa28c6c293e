/*
 * Opens the main menu and checks the title's growth, that the buttons appear only after it, and
 * what the buttons and Escape do.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void TitleGrowsThenMenuOpens () {
		Open ("MainMenu");
		Assert.DoesNotContain ("[Play]", Run ("wait 1"));
		// At 1 s the title is about half its final scale of 0.02, and no button is shown yet.
		Assert.InRange (Find<Transform> ("Title").localScale.x, 0.009f, 0.011f);
		string screen = Run ("wait 1.1");
		Assert.Equal (0.02f, Find<Transform> ("Title").localScale.x, 4);
		foreach (string button in new[] { "[Play]", "[Shop]", "[Tutorial]", "[Music]", "[Leaderboard]" })
			Assert.Contains (button, screen);
	}

	[Theory]
	[InlineData ("Play", "GameScene")]
	[InlineData ("Shop", "Shop")]
	[InlineData ("Tutorial", "Tutorial")]
	public void MenuButtonsOpenTheirScenes (string button, string scene) {
		Open ("MainMenu");
		// The 2.1 s wait lets the menu open so the button exists.
		Run ("wait 2.1", "click " + button);
		Assert.Equal (scene, Scene);
	}

	[Fact]
	public void EscapeQuits () {
		Open ("MainMenu");
		Run ("wait 2.1", "key Escape");
		Assert.True (Host.quit);
	}

	[Fact]
	public void MusicFlipsMuteItsIconAndTheVolumes () {
		Open ("MainMenu");
		Assert.Contains ("Music: MusicOff", Run ("wait 2.1", "click Music"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Mute"));
		Assert.Equal (0, Find<AudioSource> ("AudioController").volume);
		Open ("GameScene");
		// The mute saved in PlayerPrefs also silences the game scene.
		Assert.Equal (0, Find<AudioSource> ("AudioController").volume);
		Open ("MainMenu");
		Assert.Contains ("Music: MusicOff", Run ("wait 2.1"));
		Assert.Contains ("Music: MusicOn", Run ("click Music"));
		Assert.Equal (1, Find<AudioSource> ("AudioController").volume);
	}
}
