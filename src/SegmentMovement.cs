using UnityEngine;

/// <summary>
/// One segment of a ring. GameManager sets its arc, offset, radius and direction; it turns about the centre.
/// </summary>
public class SegmentMovement : MonoBehaviour {
	public int angle;
	public int offset;
	public int dir;
	public int speed;
	public float rad;

	void Update () {
		// speed is in degrees per second; dir 1 turns anticlockwise and -1 clockwise.
		transform.Rotate (0, 0, dir * speed * Time.deltaTime);
	}
}
