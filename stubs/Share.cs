// Stand-in for the share sheet: it logs what would be shared.
using UnityEngine;

public static class UM_ShareUtility {
	public static void ShareMedia (string caption, string message, Texture2D texture) {
		Debug.Log ("Share: " + caption + ":" + message + " with an image of " + texture.width + "x" + texture.height);
	}
}
