/*
 * Plays the game scene frame by frame and checks rings, scoring, game over, stars, background and
 * touch effect through GameManager's fields, transforms and screen text. The helpers predict where
 * each segment and the player will be a moment later, so a test can wait until a tap is sure to
 * cross a gap or hit a segment.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play {
	GameManager gm;

	public GameTests () {
		Open ("GameScene");
		gm = GameManager.instance;
	}

	static float Angle (Vector3 p) { return (float)(Math.Atan2 (p.y, p.x) * 180 / Math.PI); }

	SegmentMovement Seg (int i) { return gm.segmentList [i].GetComponent<SegmentMovement> (); }

	// Degrees from where segment i starts to the given angle, s seconds on.
	float Into (int i, float angle, float s) {
		SegmentMovement m = Seg (i);
		float start = 360 - m.offset - m.angle + m.transform.localEulerAngles.z + m.dir * m.speed * s;
		return ((angle - start) % 360 + 360) % 360;
	}

	// Where the player will be s seconds on.
	float PlayerAt (float s) {
		SegmentMovement outer = Seg (gm.segmentList.Count - 1);
		return Angle (Find<Transform> ("Player").position) + outer.dir * outer.speed * s;
	}

	// True when, while the player crosses into the next ring in, it meets only a gap (or only a segment).
	bool Lands (bool onSegment) {
		// Samples from 0.05 s to about 0.17 s against segments 6 to 8, the ring just inside the
		// player's; a gap needs 6 degrees of margin on both sides, a hit 6 degrees inside one
		// segment.
		for (float s = 0.05f; s < 0.18f; s += 0.02f) {
			bool clear = Enumerable.Range (6, 3).All (i => Into (i, PlayerAt (s), s) > Seg (i).angle + 6 && Into (i, PlayerAt (s), s) < 354);
			bool hit = Enumerable.Range (6, 3).Any (i => Into (i, PlayerAt (s), s) > 6 && Into (i, PlayerAt (s), s) < Seg (i).angle - 6);
			if (onSegment ? !hit : !clear)
				return false;
		}
		return true;
	}

	void WaitFor (Func<bool> ready) {
		// Steps at most 1200 frames before failing.
		for (int i = 0; !ready (); i++) {
			Assert.True (i < 1200, "never ready");
			Host.Frame ();
		}
	}

	string Score () {
		WaitFor (() => !gm.exploding && Lands (false));
		return Run ("tap", "wait 0.5");
	}

	[Fact]
	public void RingsTurnWithGapsAndThePlayerWaitsInTheOuterGap () {
		Run ("wait 0.2");
		// Four rings of three segments: direction alternates per ring, radii run 0.2, 0.8, 1.4 and
		// 2, and only the outer two rings have edge points.
		Assert.Equal (12, gm.segmentList.Count);
		for (int i = 0; i < 12; i++) {
			Assert.Equal (i / 3 % 2 == 0 ? 1 : -1, Seg (i).dir);
			Assert.Equal (0.2f + i / 3 * 0.6f, Seg (i).rad, 4);
			Assert.Equal (i >= 6, gm.segmentList [i].GetComponent<EdgeCollider2D> ().points.Length > 0);
		}
		Assert.Equal (0, gm.segmentList [0].GetComponent<MeshRenderer> ().material.GetColor ("_BaseCol").a);
		Assert.True (Seg (0).transform.localEulerAngles.z > 15);
		LineRenderer[] lines = UnityEngine.Object.FindObjectsOfType (typeof(LineRenderer)).Cast<LineRenderer> ().ToArray ();
		Assert.Equal (new[] { 121, 121, 121 }, lines.Select (l => l.positionCount));
		float player = PlayerAt (0);
		Assert.Equal (2.2f, ((Vector2)Find<Transform> ("Player").position).magnitude, 4);
		// The player is more than 3 degrees past each outer segment's end, so it sits in a gap.
		Assert.True (Enumerable.Range (9, 3).All (i => Into (i, player, 0) > Seg (i).angle + 3));
	}

	/// <summary>
	/// Smallest angle between a and b, 0 to 180: for 350 and 10, 340 becomes 880, then 160, then
	/// -20, giving 20.
	/// </summary>
	static float Apart (float a, float b) { return Math.Abs (((a - b) % 360 + 540) % 360 - 180); }

	[Fact]
	public void ATapThroughAGapScoresAndTheRingsStepOutward () {
		GameObject outer = gm.segmentList [11];
		int speed = Seg (8).speed;
		Assert.Contains ("Score: 1", Score ());
		// Scoring moves the old outermost segment into the innermost ring at index 2, while every
		// ring keeps its radius.
		Assert.Same (outer, gm.segmentList [2]);
		Assert.Equal (new[] { 0.2f, 0.8f, 1.4f, 2f }, Enumerable.Range (0, 4).Select (r => (float)Math.Round (Seg (3 * r).rad, 4)));
		Assert.Equal (110, Seg (2).speed);
		Assert.Equal (2.2f, ((Vector2)Find<Transform> ("Player").position).magnitude, 4);
		Run ("wait 1");
		Assert.True (Enumerable.Range (9, 3).All (i => Into (i, PlayerAt (0), 0) > Seg (i).angle + 3), "the player turns with its new ring");
		// Star 0 is expected at radius 1, then 1.6 after the next score, and gone after the third
		// with none collected.
		Assert.Equal (1f, ((Vector2)Find<Transform> ("0").position).magnitude, 4);
		Assert.Contains ("Score: 2", Score ());
		Assert.Equal (1.6f, ((Vector2)Find<Transform> ("0").position).magnitude, 4);
		Assert.Contains ("Score: 3", Score ());
		Assert.Null (Host.Objects.FirstOrDefault (go => go.name == "0"));
		Assert.Equal (0, gm.starCount);
		Assert.Equal (1f, ((Vector2)Find<Transform> ("1").position).magnitude, 4);
	}

	[Fact]
	public void ATapOntoASegmentEndsTheGame () {
		// Cleared so the later NotNull proves this game over took a new shot.
		ScreenShot.shot = null;
		Score ();
		Transform star = Find<Transform> ("0");
		WaitFor (() => !gm.exploding && Lands (true));
		Run ("tap", "wait 0.3");
		Assert.True (gm.gameOver);
		Vector3 player = Find<Transform> ("Player").position;
		Assert.NotNull (ScreenShot.shot);
		string screen = Run ("wait 2");
		Assert.Equal (player, Find<Transform> ("Player").position);
		Vector3 still = star.position;
		Assert.DoesNotContain ("Score:", screen);
		Assert.True (Camera.main.GetComponent<CameraShader> ().isFade);
		Assert.Equal (1, PlayerPrefs.GetInt ("High_Score"));
		Run ("wait 0.5");
		Assert.Equal (still, star.position);
		Run ("wait 0.5");
		// 0.3 + 2 + 0.5 + 0.5 = 3.3 s after the fatal tap the scene is expected to be GameOver.
		Assert.Equal ("GameOver", Scene);
	}

	[Fact]
	public void AStarReachedFliesToTheCounterAndIntoTheBank () {
		PlayerPrefs.SetInt ("Star", 4);
		Score ();
		Score ();
		Transform star = Find<Transform> ("0");
		// Waits until, 0.13 s ahead, the player and the star, which turns with segment 8's ring,
		// are within 2 degrees.
		WaitFor (() => !gm.exploding && Apart (PlayerAt (0.13f), Angle (star.position) + Seg (8).dir * Seg (8).speed * 0.13f) < 2);
		string screen = Run ("tap", "wait 1");
		// A destroyed object converts to false.
		Assert.False (star);
		Assert.Equal (1, gm.starCount);
		Assert.Equal (5, PlayerPrefs.GetInt ("Star"));
		Assert.Contains ("Stars: 5", screen);
	}

	[Fact]
	public void TheCameraBackgroundDriftsToItsColours () {
		Color start = Camera.main.backgroundColor;
		Color target = Camera.main.GetComponent<CameraBG> ().colArray [0];
		Run ("wait 2");
		// After 2 s the red channel should be 8% to 12% of the way to the first colour.
		Assert.InRange (Camera.main.backgroundColor.r, start.r + (target.r - start.r) * 0.08f, start.r + (target.r - start.r) * 0.12f);
	}

	[Fact]
	public void ATapOrSpacePopsTheTouchEffect () {
		Assert.DoesNotContain ("TouchFx", Run ("wait 0.2"));
		Assert.Contains ("TouchFx: Touch", Run ("tap"));
		Assert.DoesNotContain ("TouchFx", Run ("wait 0.5"));
		Assert.Contains ("TouchFx: Touch", Run ("key Space"));
	}
}
