/*
 * Cycles the main camera's background from its starting colour toward each colour in colArray in
 * turn.
 */
using UnityEngine;
using System.Collections;

public class CameraBG : MonoBehaviour {

	Color startCol;
	Color endCol;
	public Color[] colArray;

	void Start () {
		startCol = Camera.main.backgroundColor;
		endCol = colArray [0];
		StartCoroutine ("ColChange");
	}

	IEnumerator ColChange () {
		int i = 0;
		float loop = i;
		int colIter = 0;
		float duration = 100f;
		for (;;) {
			i++;
			// i rises every 0.2 s, and PingPong over 60 moves loop 0→60→0. The blend peaks at
			// 60/100 = 0.6, and each colour lasts 120 steps (24 s), switching when loop returns to
			// 0.
			loop = Mathf.PingPong (i, duration * 0.6f);
			if ((int)loop == 0) {
				colIter ++;
				colIter %= colArray.Length;
				endCol = colArray [colIter];
			}
			Camera.main.backgroundColor = Color.Lerp (startCol, endCol, loop / (duration));
			yield return new WaitForSeconds (.2f);
		}
	}
}
