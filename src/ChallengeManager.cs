/*
 * Runs the current challenge from the Challenges XML resource, at the index saved in the Challenge
 * preference. Awake parses the list, or removes the challenge UI once all are done. Start resolves
 * the GameManager field named by the challenge type; after 0.2 s ChallengesType slides the box in
 * and chooses how progress is checked. Each check writes progress into challengeText and calls
 * Completed, which advances the saved index so the next load picks the following challenge.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Reflection;

public class ChallengeManager : MonoBehaviour {
	string xmlPath;
	SLData slData;
	TextAsset challengeXml;
	int curChallenge;
	string dataType;
	int dataVal;
	public GameObject challengeBox;
	public Text ChNoText;
	public Text chBoxText;
	FieldInfo managerDataType;
	int tarScore;
	int scoreInterval = 4;
	public Text challengeText;

	void Awake () {
		challengeXml = (TextAsset)Resources.Load ("Challenges");
		slData = SLData.LoadText (challengeXml.text);

		PlayerPrefs.SetInt ("Challenges", 0);
		// An index equal to the count means every challenge is finished (e.g. 5 of 5), so the box,
		// texts, target image and this object are destroyed and no fields are set.
		if (PlayerPrefs.GetInt ("Challenge") == slData.challenges.Length) {
			Destroy (challengeBox);
			Destroy (challengeText.gameObject);
			Destroy (gameObject);
			Destroy (tarScoreImg);
			return;
		}

		curChallenge = PlayerPrefs.GetInt ("Challenge");
		dataType = slData.challenges [curChallenge]._dataType;
		dataVal = slData.challenges [curChallenge]._dataValue;
	}

	void Start () {
		System.Type type = typeof(GameManager);
		// For the score and starCount checks, GameManager needs a public int field with exactly
		// the type's name, read by reflection in CheckPoints.
		managerDataType = type.GetField (dataType);
		Invoke ("ChallengesType", .2f);
	}

	IEnumerator CheckPoints () {
		for (;;) {
			int points = (int) managerDataType.GetValue(GameManager.instance);
			challengeText.text = points.ToString() + "/" + dataVal.ToString ();
			if (points >= dataVal) {
				Completed ();
				yield break;
			}
			yield return new WaitForEndOfFrame ();
		}
	}

	void Completed () {
		challengeText.text = "Done!";
		PlayerPrefs.DeleteKey ("TimesPlayed");
		// Deleting TimesPlayed restarts the play counter for whichever challenge comes next.
		PlayerPrefs.SetInt ("Challenge", PlayerPrefs.GetInt("Challenge") + 1);
	}
	void ChallengesType () {
		StartCoroutine (BoxFade (1));
		ChNoText.text = "Challenge " + (PlayerPrefs.GetInt("Challenge") + 1).ToString ();
		switch (dataType) {
		case "score":
			chBoxText.text = "Score " + dataVal.ToString () + " Points in a single Game";
			StartCoroutine ("CheckPoints");
			break;
		case "starCount":
			chBoxText.text = "Get " + dataVal.ToString () + " Stars in a single Game";
			StartCoroutine ("CheckPoints");
			break;
		case "UnlockPlayers":
			chBoxText.text = "Unlock " + dataVal.ToString () + " Characters";
			CheckUnlockItems ();
			break;
		case "UnlockThemes":
			chBoxText.text = "Unlock " + dataVal.ToString () + " Themes";
			CheckUnlockItems ();
			break;
		case "TimesPlayed":
			chBoxText.text = "Play " + dataVal.ToString () + " Times";
			OneTimeCheck ();
			break;
		case "scoreTime":
			// Integer division rounds dataVal down to a multiple of 5: 30 s gives 6 * 4 = 24
			// points, and so does 32 s.
			tarScore = ((dataVal / 5) * scoreInterval);
			chBoxText.text = "Get " + tarScore.ToString () + " Score in " + dataVal.ToString() + " Seconds";
			StartCoroutine (CheckScoreTime ());
			break;
		}
	}

	void OneTimeCheck () {
		int val = PlayerPrefs.GetInt (dataType);
		challengeText.text = val.ToString() + "/" + dataVal.ToString ();
		// Checked once when the box appears, and only an exact match completes.
		if (val == dataVal) {
			Completed ();
		}
	}

	void CheckUnlockItems () {
		int val = PlayerPrefs.GetInt (dataType);
		challengeText.text = val.ToString() + "/" + dataVal.ToString ();
		if (val == dataVal || val > dataVal) {
			Completed ();
		}
	}

	IEnumerator CheckScoreTime () {
		bool checkTimeOut = false;
		for (;;) {
			float remTime = dataVal - Time.timeSinceLevelLoad;
			// Shows the points still needed and the seconds left, e.g. target 24, score 10 and
			// 12.4 s left give 14-12.
			challengeText.text = (tarScore - GameManager.score).ToString() + "-" + Mathf.RoundToInt (remTime).ToString ();
			if (GameManager.score >= tarScore && !checkTimeOut) {
				Completed ();
				yield break;
			}
			if (remTime < 0) {
				if (GameManager.score >= tarScore && !checkTimeOut) {
					Completed ();
					yield break;
				}
				challengeText.text = "TimeOut!";
				// After a timeout the flag blocks completion, and TimeOut! replaces the progress
				// text every frame from then on.
				checkTimeOut = true;
			}
			yield return new WaitForEndOfFrame ();
		}
	}
	public AnimationCurve boxCurve;
	public GameObject tarScoreImg;
	/// <summary>
	/// With dir 1 the box slides from 100 units above its resting y down to it in 0.5 s, since
	/// progress changes by 2 per second. It holds for 1.5 s, then a dir -1 run slides it back and
	/// hides it.
	/// </summary>
	IEnumerator BoxFade (int dir) {
		float progress = (dir == 1) ? 0: 1;
		int acc = 2;
		RectTransform boxTransform = challengeBox.GetComponent<RectTransform> ();
		float min = boxTransform.anchoredPosition.y + 100;
		float max = boxTransform.anchoredPosition.y;
		challengeBox.SetActive (true);
		for (;;) {
			progress += dir * acc * Time.deltaTime;
			float curveValue = boxCurve.Evaluate (progress);
			boxTransform.anchoredPosition = new Vector3 (
				boxTransform.anchoredPosition.x,
				Mathf.Lerp (min, max, curveValue));
			if (progress < 0 || progress > 1) {
				break;
			}
			yield return new WaitForEndOfFrame ();
		}
		if (dir == -1) {
			challengeBox.SetActive (false);
		} else {
			yield return new WaitForSeconds (1.5f);
			StartCoroutine(BoxFade (-1));
		}
	}
}
