using UnityEngine;
using System.Collections;

/// <summary>
/// Turns the player with the outer ring and, on a tap, jumps it one ring inward.
/// </summary>
public class PlayerMovement : MonoBehaviour {

	GameManager gm;
	[HideInInspector]	public float radius;
	float angle;
	int speed;
	int dir;
	bool jumping;
	bool stopped;

	void Start () {
		gm = GameManager.instance;
		// Starts in the outer ring's gap, in step with that ring, as the stars do with the inner one.
		SegmentMovement outerSeg = gm.segmentList [gm.segmentList.Count - 1].GetComponent<SegmentMovement> ();
		angle = gm.playerAngle + outerSeg.transform.localEulerAngles.z;
		speed = outerSeg.speed;
		dir = outerSeg.dir;
		// The centre line of the outer ring.
		radius = gm.initialRadius + (gm.noOfCircle - 1) * (gm.segmentDia + gm.circleGap) + gm.segmentDia / 2;
		gm.playerStartRad = radius;

		// CurrentPlayer 0 keeps the circle; n shows the n-th character sprite.
		if (PlayerPrefs.GetInt ("CurrentPlayer") >= 1) {
			Object[] objs = Resources.LoadAll ("Textures/Characters", typeof(Sprite));
			GetComponent<SpriteRenderer> ().sprite = (Sprite)objs [PlayerPrefs.GetInt ("CurrentPlayer") - 1];
		}
	}

	void Update () {
		if (stopped)
			return;
		angle += dir * speed * Time.deltaTime;
		transform.position = new Vector3 (radius * Mathf.Cos (angle * Mathf.Deg2Rad), radius * Mathf.Sin (angle * Mathf.Deg2Rad), 0);

		bool touched = Input.touchCount >= 1 && Input.GetTouch (0).phase == TouchPhase.Began;
		if ((touched || Input.GetKeyDown (KeyCode.Space)) && !jumping && !gm.exploding && !gm.gameOver) {
			// Space plays the touch effect by itself.
			if (touched)
				TouchFx.instance.StartCoroutine (TouchFx.instance.CreateFX ());
			StartCoroutine (Jump ());
		}
	}

	IEnumerator Jump () {
		jumping = true;
		float startRad = radius;
		float endRad = radius - (gm.segmentDia + gm.circleGap);
		float startTime = Time.time;
		float duration = 0.15f;
		float t;
		do {
			t = Mathf.Clamp01 ((Time.time - startTime) / duration);
			radius = Mathf.Lerp (startRad, endRad, t);
			yield return null;
		} while (t < 1 && !stopped);
		jumping = false;
		if (stopped)
			yield break;
		// Through a gap: the rings step outward and the point counts, so a star is made on every second point.
		gm.Move ();
		GameManager.score++;
	}

	// The new ring's speed; neighbouring rings turn opposite ways.
	public void UpdateSpeed (int newSpeed) {
		speed = newSpeed;
		dir = -dir;
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "Star") {
			StarMovement star = other.GetComponent<StarMovement> ();
			star.StartCoroutine (star.StarDestination ());
		} else if (other.GetComponent<SegmentMovement> () != null) {
			stopped = true;
			// Only one hit counts.
			gm.DisableColliders (2);
			gm.StartCoroutine (gm.GameOver (true));
		}
	}
}
