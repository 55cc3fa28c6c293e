// The start: does the engine's part for the game's scripts. It opens MainMenu, reads one command a
// line from standard input, runs frames and prints the screen after each command.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	static readonly Vector2 centre = new Vector2 (Screen.width / 2f, Screen.height / 2f);

	public static void Main () {
		Scenes.Register ();
		SceneManager.LoadScene ("MainMenu");
		Host.Frame ();
		Print ();
		string line;
		while (!Host.quit && (line = Console.ReadLine ()) != null) {
			if (line.Trim () == "")
				continue;
			Console.WriteLine ("> " + line);
			Run (line);
			if (!Host.quit)
				Print ();
		}
	}

	public static void Wait (float seconds) {
		for (int i = 0; i < Mathf.RoundToInt (seconds * 60) && !Host.quit; i++)
			Host.Frame ();
	}

	public static void Touch (TouchPhase phase, Vector2 position, Vector2 delta) {
		Input.AddTouch (new Touch { phase = phase, position = position, deltaPosition = delta });
		Host.Frame ();
	}

	static GameObject Find (string name) {
		return Host.Objects.FirstOrDefault (go => go.name == name);
	}

	// Runs one command: wait S, tap [NAME], swipe DX, key NAME or click NAME.
	public static void Run (string line) {
		string[] words = line.Trim ().Split (new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words [1].Trim () : "";
		switch (words [0]) {
		case "wait":
			Wait (float.Parse (arg, CultureInfo.InvariantCulture));
			break;
		case "tap":
			Vector2 at = centre;
			if (arg != "") {
				GameObject target = Find (arg);
				if (target == null) {
					Console.WriteLine ("nothing named " + arg);
					return;
				}
				at = Camera.main.WorldToScreenPoint (target.transform.position);
			}
			Touch (TouchPhase.Began, at, new Vector2 ());
			Touch (TouchPhase.Ended, at, new Vector2 ());
			break;
		case "swipe":
			Vector2 step = new Vector2 (float.Parse (arg, CultureInfo.InvariantCulture), 0);
			Vector2 pos = centre;
			Touch (TouchPhase.Began, pos, new Vector2 ());
			for (int i = 0; i < 10; i++)
				Touch (TouchPhase.Moved, pos = pos + step, step);
			Touch (TouchPhase.Ended, pos, new Vector2 ());
			break;
		case "key":
			KeyCode key;
			if (!Enum.TryParse (arg, out key)) {
				Console.WriteLine ("no key " + arg);
				return;
			}
			Input.Press (key);
			Host.Frame ();
			Host.Frame ();
			break;
		case "click":
			GameObject go = Find (arg);
			Button button = go == null ? null : go.GetComponent<Button> ();
			if (button == null || !button.interactable) {
				Console.WriteLine ("no button " + arg + " to click");
				return;
			}
			button.onClick.Invoke ();
			Host.Frame ();
			break;
		default:
			Console.WriteLine ("commands: wait S, tap, tap NAME, swipe DX, key NAME, click NAME");
			break;
		}
	}

	// The scene's name, then each active text, button and sprite.
	public static string Show () {
		string screen = "== " + SceneManager.GetActiveScene ().name + "\n";
		foreach (GameObject go in Host.Objects) {
			Text text = go.GetComponent<Text> ();
			if (text != null && text.enabled)
				screen += go.name + ": " + text.text + "\n";
			Button button = go.GetComponent<Button> ();
			if (button != null)
				screen += "[" + go.name + "]" + (button.interactable ? "" : " (off)") + "\n";
			SpriteRenderer rend = go.GetComponent<SpriteRenderer> ();
			Image image = go.GetComponent<Image> ();
			ParticleSystemRenderer particles = go.GetComponent<ParticleSystemRenderer> ();
			UnityEngine.Object sprite = rend != null && rend.enabled ? rend.sprite : image != null ? image.sprite : particles != null ? particles.sharedMaterial.mainTexture : null;
			if (sprite != null)
				screen += go.name + ": " + sprite.name + "\n";
		}
		return screen;
	}

	static void Print () {
		Console.Write (Show ());
	}
}
