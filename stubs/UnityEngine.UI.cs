// Stand-in for the game engine's UI: texts, images and buttons whose listeners the host wires and runs.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
		public Color color = new Color (1, 1, 1);
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public class ButtonClickedEvent {
			List<UnityAction> listeners = new List<UnityAction> ();
			public void AddListener (UnityAction call) { listeners.Add (call); }
			public void Invoke () {
				foreach (UnityAction call in listeners.ToArray ())
					call ();
			}
		}
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}
}
