/*
 * Plays a short pulse: CreateFX shows the sprite, scales it from its Awake size by the curve, then
 * hides it. The first instance becomes the static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TouchFx : MonoBehaviour {

	public AnimationCurve curve;
	Vector3 startScale;
	public static TouchFx instance;

	void Awake () {
		if (instance == null)
			instance = this;
		GetComponent<SpriteRenderer> ().enabled = false;
		startScale = transform.localScale;
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Space))
			StartCoroutine (CreateFX ());
	}

	//Touch Fx sprite anim
	public IEnumerator CreateFX() {
		GetComponent<SpriteRenderer> ().enabled = true;
		float currentTime = 0;
		// With acc 3 the curve time reaches 1 after about a third of a second.
		float acc = 3f;
		do {
			float scale = curve.Evaluate (currentTime);
			transform.localScale = startScale * scale;

			currentTime += acc * Time.deltaTime;
			yield return new WaitForEndOfFrame ();
		} while(currentTime < 1f);

		GetComponent<SpriteRenderer> ().enabled = false;
	}
}
