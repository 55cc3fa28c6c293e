/*
 * Shows tutorial pages that the player swipes through, with one dot per page below the panel, a
 * highlight on the current dot and a caption. Start loads the page sprites and builds the dots.
 * Update reads the current page from the sprite's name when a touch begins, then steps one page
 * left or right on a horizontal move.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialScript : MonoBehaviour {

	Touch touch;
	Sprite[] tutorialSpr;
	public GameObject tutorial;
	GameObject selectionSphere, selectionBgPrefab,selectionBg;
	GameObject[] selectionObj;
	/// <summary>
	/// Captions are indexed by page, so a page needs a caption at the same index.
	/// </summary>
	string[] desc = {" Tap To Play the Game", "Collect Stars To Unlock Items" ,"Dont hit the Segment"};
	public Text descText;
	SpriteRenderer tutorialRend;
	int curSprite;

	void Start () {
		Object[] obj = Resources.LoadAll ("Textures/Tutorial", typeof(Sprite));
		selectionSphere = Resources.Load ("Prefabs/SelectionSphere") as GameObject;						//Loading Prefabs
		selectionBgPrefab = Resources.Load ("Prefabs/TutorialSelectionBg") as GameObject;

		tutorialSpr = new Sprite[obj.Length];
		selectionObj = new GameObject[tutorialSpr.Length];

		for (int i = 0; i < obj.Length; i++) {													//Create Spheres to make spheres below to tutorial panel
			tutorialSpr [i] = (Sprite)obj [i];
			// Dots are placed 0.3 units apart, starting at the prefab's position.
			selectionObj [i] = Instantiate (selectionSphere, new Vector3 (selectionSphere.transform.position.x + 0.3f* i, selectionSphere.transform.position.y, selectionSphere.transform.position.z), Quaternion.identity);
		}

		tutorialRend = tutorial.GetComponent<SpriteRenderer> ();
		tutorialRend.sprite = tutorialSpr [0];							//Load first sprite

		selectionBg = Instantiate (selectionBgPrefab, selectionObj [0].transform.position, Quaternion.identity);    //Create selection bg to highlight the current sphere

		descText.text = desc [0];
	}


	void Update () {
		ExitGame ();

		if (Input.touchCount >= 1) {
			touch = Input.GetTouch (0);
			if (touch.phase == TouchPhase.Began) {												//Finds the current sprite position
				// Removing the first 8 characters of the sprite name must leave its page number,
				// matching the order LoadAll returns.
				curSprite = int.Parse(tutorialRend.sprite.name.Remove(0, 8));			
			}
			if (touch.phase == TouchPhase.Moved) {
				// curSprite only updates when a touch begins, so one swipe moves at most one page
				// however many Moved frames follow. A rightward move goes back and a leftward one
				// goes forward.
				if (touch.deltaPosition.x > 2 && curSprite > 0) {								//On touch its switches to previous sprite available in scene
					tutorialRend.sprite = tutorialSpr [curSprite - 1]; 
					selectionBg.transform.position = selectionObj [curSprite-1].transform.position;
					descText.text = desc [curSprite - 1];
				} if (touch.deltaPosition.x < -2 && curSprite < tutorialSpr.Length - 1) {		//On touch its switches to next sprite available in scene
					tutorialRend.sprite = tutorialSpr [curSprite + 1]; 
					selectionBg.transform.position = selectionObj [curSprite + 1].transform.position;
					descText.text = desc [curSprite + 1];
				}
			}
		}
	}

	public void BackButton() {
		SceneManager.LoadScene ("MainMenu");
	}
	void ExitGame() {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SceneManager.LoadScene ("MainMenu");
		}
	}
}
