/*
 * Runs the game-over screen. It hides the result UI, records each element's editor scale as its
 * full size, then plays a chained pop-in of GameOverText, then ScoreText, then Button, each stage
 * scaling by gameOvrCurve with its own sound. The three coroutines share progress and curveValue,
 * so each stage resets both before starting the next. Start also saves the high score, connects to
 * the game service if not connected, submits GameManager.score to the leaderboard and shows the
 * stored star count.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameOver : MonoBehaviour {

	public Text highScoreTxt;
	public Text scoreTxt;
	public AnimationCurve gameOvrCurve;
	public Text gameOverTxt;
	public GameObject retryBut;
	public GameObject shareBut;
	public GameObject homeBut;
	public GameObject watchVideoBut;
	public Text starText;
	float progress;
	float curveValue;
	Vector3 gameOvrScale;
	Vector3 scoreScale;
	Vector3 butScale;
	private float gameOverAcc;
	private float scoreAcc;
	private float butAcc;
	AudioSource audSrc;
	public AudioClip[] clickSound;
	public string leaderBoardId;
	void Awake()
	{
		Banner_Ad.HideBanner ();
	}
	void Start () 
	{
		if (SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ConnectionSate != UM_ConnectionState.CONNECTED) {
			SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Connect ();
		}

		audSrc = GetComponent<AudioSource> ();
		UIDisable (false);
		// Scales are read after UIDisable; disabling does not change them, so they are the sizes
		// the animations grow to.
		gameOvrScale = gameOverTxt.GetComponent<RectTransform> ().localScale;
		scoreScale = highScoreTxt.GetComponent<RectTransform> ().localScale;
		butScale = retryBut.GetComponent<RectTransform> ().localScale;
		// Writes the high score before displaying it, so a new record shows at once.
		CheckScore ();
		gameOverAcc = 2;
		scoreAcc = 2;
		butAcc = 2;
		StartCoroutine (GameOverText ());
		LeaderBoardScoreSubmission ();
		starText.text = PlayerPrefs.GetInt ("Star").ToString ();

	}
	void Update () {
		ExitGame ();
	}
	public void Retry()
	{
		SceneManager.LoadScene ("GameScene");
	}
	public void Share()
	{
		UM_ShareUtility.ShareMedia ("Share", " Hey , I Got " + GameManager.score.ToString() + "Score. What's yours?" , ScreenShot.shot);
	}
	public void Mainmenu()
	{
		SceneManager.LoadScene ("MainMenu");
	}
	public void CheckScore()
	{
		if (GameManager.score > PlayerPrefs.GetInt ("High_Score")) {
			PlayerPrefs.SetInt ("High_Score", GameManager.score);
		}
		scoreTxt.text = "Score : " + GameManager.score;
		HighScore ();
	}
	public void HighScore()
	{
		highScoreTxt.text = "HighScore : " + PlayerPrefs.GetInt("High_Score");
	}
	IEnumerator GameOverText()
	{
		Sound (0);
		gameOverTxt.enabled = true;
		do 
		{
			// At a rate of 2 each stage lasts about half a second; clamping after Evaluate lets
			// the loop end at exactly 1.
			progress += gameOverAcc * Time.deltaTime;
			curveValue = gameOvrCurve.Evaluate (progress);
			progress = Mathf.Clamp01(progress);
			gameOverTxt.GetComponent<RectTransform> ().localScale = curveValue * gameOvrScale;

			yield return new WaitForEndOfFrame();
		} while(progress <1);
		// Clears the shared values so the next stage starts from zero.
		progress = 0;
		curveValue = 0;
		StartCoroutine (ScoreText ());
	}
	IEnumerator ScoreText()
	{
		Sound (1);
		scoreTxt.enabled = true;
		highScoreTxt.enabled = true;
		do {
			progress += scoreAcc * Time.deltaTime;
			curveValue = gameOvrCurve.Evaluate (progress);
			progress = Mathf.Clamp01(progress);
			highScoreTxt.GetComponent<RectTransform> ().localScale = curveValue * scoreScale;
			scoreTxt.GetComponent<RectTransform> ().localScale = curveValue * scoreScale;

			yield return new WaitForEndOfFrame();
		} while(progress <1);
		progress = 0;
		curveValue = 0;
		StartCoroutine (Button ());
	}
	IEnumerator Button()
	{
		Sound (2);
		retryBut.SetActive (true);
		shareBut.SetActive (true);
		homeBut.SetActive (true);
		// watchVideoBut is activated with the others but keeps its own scale, as the loop never
		// scales it.
		watchVideoBut.SetActive (true);
		do {
			progress += butAcc * Time.deltaTime;
			curveValue = gameOvrCurve.Evaluate (progress);
			progress = Mathf.Clamp01(progress);
			retryBut.GetComponent<RectTransform> ().localScale = curveValue * butScale;
			shareBut.GetComponent<RectTransform> ().localScale = curveValue * butScale;
			homeBut.GetComponent<RectTransform> ().localScale = curveValue * butScale;
			yield return new WaitForEndOfFrame();
		} while(progress <1);
	}
	void UIDisable(bool isActive)
	{
		highScoreTxt.enabled = isActive;
		scoreTxt.enabled = isActive;
		gameOverTxt.enabled = isActive;
		retryBut.SetActive (isActive);
		shareBut.SetActive (isActive);
		homeBut.SetActive (isActive);
		watchVideoBut.SetActive (isActive);
	}
	void Sound(int value)
	{
		// Indices 0, 1 and 2 are used by the three stages, so clickSound needs at least three
		// clips.
		audSrc.clip = clickSound[value];
		audSrc.Play ();
	}
	void LeaderBoardScoreSubmission()
	{
		// Sends the static score left over from the finished GameScene run.
		SA.Common.Pattern.Singleton<UM_GameServiceManager> .Instance.SubmitScore (leaderBoardId, GameManager.score);
	}
	void ExitGame()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SceneManager.LoadScene ("MainMenu");
		}
	}
}
