/*
 * Scales this object along the endlessLoopText curve and activates mainmenu when the animation
 * ends.
 */
using UnityEngine;
using System.Collections;

public class EndLessLoopText : MonoBehaviour {
	public AnimationCurve endlessLoopText;
	float progress;
	float curveValue;
	private float acc;
	private float localScale;
	public GameObject mainmenu;
	void Start () {
		 localScale = 0.02f;
		 acc = 0.5f;
		StartCoroutine(EndlessloopCurve());
	}
	
	void Update () {

	}
	IEnumerator EndlessloopCurve()
	{
		do {
			// At acc 0.5 progress reaches 1 after about two seconds of frame time; clamping after
			// Evaluate ends the loop at exactly 1.
			progress += acc * Time.deltaTime;
			curveValue = endlessLoopText.Evaluate (progress);
			progress = Mathf.Clamp01 (progress);
			transform.localScale = curveValue * Vector3.one * localScale;
			yield return new WaitForEndOfFrame();
		} while(progress <1);
		mainmenu.SetActive (true);
	}
}
