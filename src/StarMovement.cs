using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the star around a circle of radius 'radius' at 'angle' degrees, hops it outward one ring,
/// and flies it to the star counter once it is collected.
/// </summary>
public class StarMovement : MonoBehaviour {

	GameManager gm;

	float radius;
	float angle;											
	float starSpeed;
	int dir;
	float startRad;
	float endRad;
	Material starMat;

	bool isMoving;											//Checks if the star is already moving to new segment
	Color starCol;
	bool isStarSlow;
	public AnimationCurve starDestCurve;
	float progress;
	float acc;
	bool died;
	AudioSource audSrc;

	void Awake() {
		gm = GameManager.instance;
		// The start angle is offset by the first segment's rotation so the star begins in step
		// with that ring.
		angle = gm.starAngle + gm.segmentList [0].transform.localEulerAngles.z;
		dir = 1;								
		starSpeed = gm.segmentList [0].GetComponent<SegmentMovement> ().speed;		//Star initial speed
		starMat = GetComponent<MeshRenderer> ().material;
		starCol = starMat.GetColor ("_BaseCol");		
		// Puts the star on the ring's center line: inner radius plus half the ring width.
		radius = gm.initialRadius + gm.segmentDia/2;									//Initilizes radius = segment radius ( + half the segment diameter)
	}

	void Start() {
		audSrc = GetComponent<AudioSource> ();
		// Mute 1 gives volume 0; Mute 0 gives volume 1.
		audSrc.volume = 1 - PlayerPrefs.GetInt ("Mute");
	}

	void Update() {					
		
		if (!died) {
			if (GameManager.instance.gameOver && !isStarSlow) {							//On game over , star slows down to a stop
				StartCoroutine (StarSlowDown ());
			}
			// During a hop MoveStar sets the position itself. The angle keeps advancing, so the
			// orbit resumes where it would have been.
			if (!isMoving) {															//If star is moving , it cant rotate at the same time
				StarRotation ();
			}
			angle += dir * starSpeed * Time.deltaTime;									//Star angle is caluclated
		}
	}

	//Sphere rotation
	void StarRotation() {
		transform.position = new Vector3 (radius * Mathf.Cos (angle * Mathf.Deg2Rad), radius * Mathf.Sin (angle * Mathf.Deg2Rad), 0);
	}

	//Moving star from a segment to another through tap
	public IEnumerator MoveStar() {
		if (died)
			yield break;

		// The collider is off for the hop and turned back on only after it ends.
		GetComponent<EdgeCollider2D>().enabled = false;
		isMoving = true;
		float startTime = Time.time;
		startRad = radius;
		float duration = 0.2f;
		transform.localScale = transform.localScale + new Vector3 (0.05f, 0.05f, 0f);

		// One ring outward is the gap plus one ring width.
		endRad = radius + gm.circleGap + gm.segmentDia;											//End rad = next radius which is current radius + circle gap + segdia

		float secondRad = gm.segmentList [gm.noOfSegment].GetComponent<SegmentMovement> ().rad + gm.segmentDia/2;						//second rad = next segment of the parent
		float finalRad = gm.segmentList [gm.segmentList.Count-gm.noOfSegment-1].GetComponent<SegmentMovement> ().rad + gm.segmentDia/2;	//final rad = next second canvas radius 
		yield return new WaitForEndOfFrame ();
		float currentTimer;
		// The timer is clamped to 0.2 s, so the last frame lands exactly on endRad.
		do {
			currentTimer = Time.time - startTime;
			if (currentTimer > duration)
				currentTimer = duration;

			//Star Radius Change
			radius = Mathf.Lerp (startRad, endRad, currentTimer / duration);
			transform.position = new Vector3 (radius * Mathf.Cos (angle * Mathf.Deg2Rad), radius * Mathf.Sin (angle * Mathf.Deg2Rad), 0);
		

			//Star Material Change
			if (radius < secondRad || radius.Equals(secondRad)) {
				starMat.SetColor ("_BaseCol", new Color (starCol.r, starCol.g, starCol.b, Mathf.Lerp (0f, 1f, currentTimer / duration)));
			} else if (Mathf.Pow (radius, 2) > Mathf.Pow(finalRad, 2)) {
				starMat.SetColor ("_BaseCol", new Color (starCol.r, starCol.g, starCol.b, Mathf.Lerp (1f, 0f, currentTimer / duration)));
			}
			yield return new WaitForEndOfFrame ();
		} while((currentTimer/duration) < 1f);

		isMoving = false;												//Star already moved 

		//On alpha check, destroy the star
		Color curCol = starMat.GetColor ("_BaseCol");
		// Alpha is exactly 0 only when the fade-out branch ran on the clamped last frame. A star
		// hopped past the last ring is removed here.
		if (curCol.a.Equals (0f))
			Destroy (gameObject);
		
		GetComponent<EdgeCollider2D>().enabled = true;
	}

	IEnumerator StarSlowDown() {
		if (died)
			yield break;

		// Rounded per-frame decrement of speed/80, at least 1, e.g. speed 160 drops by 2 per frame
		// and stops in about 80 frames.
		int slowDownSpeed = Mathf.Max (1, Mathf.RoundToInt (starSpeed / 80));	//slow down speed  (calculated simply)
		isStarSlow = true;										
		do {
			starSpeed -= slowDownSpeed;
			yield return new WaitForEndOfFrame ();
		} while(starSpeed > 0);									//Star Slowdiown has to be 0
	}

	//Star Movement to star destination and star count update
	public IEnumerator StarDestination() {
		audSrc.Play ();
		GetComponent<EdgeCollider2D> ().enabled = false;
		// Setting died stops Update and makes MoveStar and StarSlowDown return at once.
		died = true;	
		Vector3 startPos = transform.position;
		acc = 2f;
		do {
			// progress runs from 0 to 1 and grows by 2 per second, so the flight takes about
			// 0.5 s while alpha drops from 0.5 to 0.
			progress += acc * Time.deltaTime;
			starMat.SetColor ("_BaseCol", new Color (starCol.r, starCol.g, starCol.b, Mathf.Lerp (0.5f, 0, progress)));		//Material alpha change
			transform.position = Vector3.Lerp (startPos, gm.starRectWorPos, starDestCurve.Evaluate (progress));		//star movement

			yield return new WaitForEndOfFrame ();
		} while(progress < 1f);

		// The count is raised only after the star reaches the counter.
		gm.starCount += 1;
		PlayerPrefs.SetInt ("Star", PlayerPrefs.GetInt ("Star") + 1);								//into the bank
		gm.StarUpdate ();																//update star value
		Destroy (gameObject);
	}
}
