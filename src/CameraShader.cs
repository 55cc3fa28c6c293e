using UnityEngine;
using System.Collections;

public class CameraShader : MonoBehaviour {
	public Material mat;
	float transVal;
	public float acc;
	[HideInInspector]public bool isFade;

	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		// Every rendered frame is drawn through mat.
		Graphics.Blit (source, destination, mat);
	}

	IEnumerator Fade () {
		isFade = true;
		do {
			// acc is the rise of _TransVal per second: with acc 0.5, the fade takes 2 s. transVal is
			// not reset, so re-enabling resumes from its last value.
			transVal += acc * Time.deltaTime;
			transVal = Mathf.Clamp01 (transVal);
			mat.SetFloat ("_TransVal", transVal);
			yield return new WaitForEndOfFrame ();
		} while (transVal < 1);
		isFade = false;
	}

	void OnEnable () {
		StartCoroutine (Fade ());
	}
}
