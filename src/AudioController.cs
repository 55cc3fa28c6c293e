/*
 * On wake, sets the volume of each AudioSource in the scene from the Mute preference: 0 gives
 * volume 1, and 1 gives silence.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {
	AudioSource[] audSources;

	public void Awake() {
		audSources = new AudioSource[FindObjectsOfType(typeof(AudioSource)).Length];
		for (int i = 0; i < audSources.Length; i++) {
			audSources[i] = (AudioSource) FindObjectsOfType(typeof(AudioSource))[i];
			audSources [i].volume = 1 - PlayerPrefs.GetInt("Mute");
		}
	}
}
