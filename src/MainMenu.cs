/*
 * Drives the main menu buttons and the mute toggle stored in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MainMenu : MonoBehaviour {

	public GameObject canvas;
	public Image musicImg;
	public Sprite[] musicSpr;
	void Awake()
	{
		// An argument of 0 reapplies the stored mute state without toggling it.
		Music (0);
		if (PlayerPrefs.GetInt ("NoAds") == 0) {
			UM_AdManager.Init ();
		}
	}
	void Update()
	{
		ExitGame ();
	}
	void OnEnable()
	{
		canvas.SetActive (true);
	}
	public void Music(int change)
	{
		// A nonzero change flips 0 and 1; the value indexes musicSpr and is passed on by rerunning
		// AudioController.Awake.
		int value = change == 0 ? PlayerPrefs.GetInt ("Mute") : 1 - PlayerPrefs.GetInt ("Mute");
		PlayerPrefs.SetInt ("Mute", value);
		musicImg.sprite = musicSpr[value];
		FindObjectOfType<AudioController> ().Awake ();
	}
	public void TutorialButton()
	{
		SceneManager.LoadScene ("Tutorial");
	}
	public void Play()
	{
		SceneManager.LoadScene ("GameScene");
	}
	public void Shop()
	{
		SceneManager.LoadScene ("Shop");
	}
	void ExitGame()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}

}
