// Stand-in for the game engine's input, screen, saved settings (PlayerPrefs) and Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum KeyCode { None, Space, Escape }
	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	// Keys and touches of this frame, fed by the host.
	public static class Input {
		static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		static List<Touch> touches = new List<Touch> ();
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int index) { return touches [index]; }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key); }

		public static void Press (KeyCode key) { keys.Add (key); }
		public static void AddTouch (Touch touch) { touches.Add (touch); }
		internal static void Clear () {
			keys.Clear ();
			touches.Clear ();
		}
	}

	public static class Screen {
		/// <summary>
		/// Always 1080 by 1920 here, unlike Unity, which reports the real screen or window size.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	// Kept in a text file in the working directory, one "key=value" a line, so progress lasts between runs.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs {
			get {
				if (prefs == null)
					prefs = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).Where (p => p.Length == 2)
						.ToDictionary (p => p [0].Trim (), p => int.Parse (p [1])) : new Dictionary<string, int> ();
				return prefs;
			}
		}
		public static int GetInt (string key) {
			int value;
			Prefs.TryGetValue (key, out value);
			return value;
		}
		/// <summary>
		/// Each change rewrites the file at once, unlike Unity, which writes its saved settings to
		/// disk on PlayerPrefs.Save or when the application quits.
		/// </summary>
		public static void SetInt (string key, int value) { Prefs [key] = value; Save (); }
		public static void DeleteKey (string key) { Prefs.Remove (key); Save (); }
		public static void DeleteAll () { Prefs.Clear (); Save (); }
		static void Save () { File.WriteAllLines (file, Prefs.Select (p => p.Key + "=" + p.Value)); }
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	// Reads the Resources folder copied beside the program; prefabs are the ones the host registered.
	public static class Resources {
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		static string Root { get { return Path.Combine (AppContext.BaseDirectory, "Resources"); } }

		public static Object Load (string path) {
			if (prefabs.ContainsKey (path))
				return prefabs [path];
			string xml = Path.Combine (Root, path + ".xml");
			return File.Exists (xml) ? new TextAsset { name = Path.GetFileName (path), text = File.ReadAllText (xml) } : null;
		}

		/// <summary>
		/// The type argument is ignored and each .png becomes a blank Sprite, unlike Unity, which
		/// returns the folder's assets of the requested type.
		/// </summary>
		public static Object[] LoadAll (string path, Type type) {
			string dir = Path.Combine (Root, path);
			if (!Directory.Exists (dir))
				return new Object[0];
			return Directory.GetFiles (dir, "*.png").Select (Path.GetFileNameWithoutExtension).OrderBy (n => n, StringComparer.Ordinal)
				.Select (n => new Sprite (n)).ToArray ();
		}
	}
}
