// Builds the scenes through example/ and plays them with the start's commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class Play {
	/// <summary>
	/// xUnit makes a new instance per test, so each starts from a reset host, an emptied settings
	/// file and seed 7, which makes the random numbers repeat.
	/// </summary>
	protected Play () {
		Host.Reset ();
		PlayerPrefs.DeleteAll ();
		UnityEngine.Random.InitState (7);
		Scenes.Register ();
	}

	protected static void Open (string scene) {
		SceneManager.LoadScene (scene);
		// One frame runs so the new scene has been stepped before the test reads it.
		Host.Frame ();
	}

	protected static string Run (params string[] lines) {
		foreach (string line in lines)
			Program.Run (line);
		return Program.Show ();
	}

	protected static string Scene { get { return SceneManager.GetActiveScene ().name; } }

	protected static T Find<T> (string name) {
		// First throws when no object has that name.
		return Host.Objects.First (go => go.name == name).GetComponent<T> ();
	}

	// What the stand-ins logged while the action ran.
	protected static string Logged (Action action) {
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return log.ToString ();
	}
}
