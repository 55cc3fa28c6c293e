using UnityEngine;

/// <summary>
/// On the game scene's camera: takes the screen at game over, for the share button of the game over screen.
/// </summary>
public class ScreenShot : MonoBehaviour {
	public static Texture2D shot;
	bool taken;

	void Update () {
		if (GameManager.instance.gameOver && !taken) {
			taken = true;
			shot = ScreenCapture.CaptureScreenshotAsTexture ();
		}
	}
}
