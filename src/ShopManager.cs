/*
 * Runs the shop scene, where the player swipes through one row of character or theme items, picks
 * unlocked ones and spends stars to unlock the next one. Awake reads the unlock counts and loads
 * both sprite sets. Start builds the row, and LoadItems fills it for the active tab (0 characters,
 * 1 themes), places the selection marker and prices the next unlock. Update drags the row and
 * saves tapped selections to PlayerPrefs. Unlock spends stars and raises the count, then
 * ItemUnlockMovement slides the row and calls LoadItems again, so itemValue and selectiveIndex
 * always come from the last LoadItems.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {

	public GameObject itemPrefab;
	public Sprite circleSpr, defaultSpr;
	public GameObject unlocknowBut;
	public Text charText, themeText, starText, unlockNowText;
	GameObject selectionPrefab;

	GameObject[] items;
	Vector3 itemPos;
	Sprite[][] itemSprites;
	/// <summary>
	/// Highest unlocked index in each set; the circle at index 0 is always shown, so item i counts
	/// as unlocked when i is at most this count. Unlock raises these together with their
	/// PlayerPrefs keys.
	/// </summary>
	static int charUnlock;
	static int themeUnlock;
	GameObject selectionBg;
	Touch touch;
	Vector3 startPos;
	/// <summary>
	/// Star price of the next unlock on the active tab, set by LoadItems and checked by Unlock.
	/// </summary>
	int itemValue;
	float swipeDist;
	GameObject itemsParent;
	/// <summary>
	/// 0 for characters, 1 for themes; it selects the itemSprites row and which PlayerPrefs keys
	/// are read and written.
	/// </summary>
	int selectiveIndex;
	int totalItems;
	float itemGap;
	GameObject bgParticle;
	Vector2 touchPos;
	RaycastHit2D hit;
	string selItemName;


	void Awake () 
	{
		DisplayScore ();
		itemGap = 2.5f;
		// The row size comes only from the character sprites, and the theme tab reuses the same
		// row.
		totalItems = Resources.LoadAll ("Textures/Characters", typeof(Sprite)).Length + 1;		//Total items = number of player + 1 (for default player)


		charUnlock = PlayerPrefs.GetInt ("UnlockPlayers");
		themeUnlock = PlayerPrefs.GetInt ("UnlockThemes");

		itemPrefab = Resources.Load ("Prefabs/Item") as GameObject;
		selectionPrefab = Resources.Load ("Prefabs/Selection") as GameObject;
		bgParticle = Resources.Load ("Prefabs/BG Particle") as GameObject;

		// Row 0 holds characters and row 1 themes, each with circleSpr at index 0, so a sprite's
		// index equals the stored player or theme number.
		itemSprites = new Sprite[2][];

		LoadItemSprites ();
		// Created in Awake so that it already exists when Start calls LoadItems, which parents it
		// to the selected item.
		selectionBg = Instantiate (selectionPrefab);
	}

	void Start () 
	{
		CreateStoreItem ();
	}

	void DisplayScore()
	{
		starText.text = PlayerPrefs.GetInt ("Star").ToString ();
	}
	void Update () 
	{
		ExitGame ();
		if (Input.touchCount >= 1) 
		{
			touch = Input.GetTouch (0);
			if (touch.phase == TouchPhase.Moved) {
				// Horizontal moves of 2 pixels or less are ignored as jitter.
				if (Mathf.Abs(touch.deltaPosition.x) > 2)
				{
					// The drag step is the touch delta clamped to ±20, scaled by frame time. The
					// row's x is then held in [-15, 0], which with a 2.5 gap lets items up to
					// index 6 reach the origin.
					itemsParent.transform.position += new Vector3 (Mathf.Clamp(touch.deltaPosition.x, -20f, 20f), 0f, 0f) * Time.deltaTime;
					itemsParent.transform.position = new Vector3 (Mathf.Clamp(itemsParent.transform.position.x, -15f, 0f), itemsParent.transform.position.y, itemsParent.transform.position.z);

				}
			}
			touchPos = Camera.main.ScreenToWorldPoint (new Vector3 (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y, 10f));
			hit = Physics2D.Raycast (touchPos, touchPos, 0.3f);
			if (hit.collider != null) {
				// Items still showing defaultSpr are locked, so taps on them change nothing.
				if (hit.collider.gameObject.tag == "Item" && hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite != defaultSpr) {
					selectionBg.transform.parent = hit.collider.gameObject.transform;
					selectionBg.transform.position = selectionBg.transform.parent.position;
					// Items are named "item" + index, so removing the first 4 characters leaves
					// the number, e.g. "item3" gives "3".
					selItemName = hit.collider.gameObject.name.Remove (0, 4);
					Debug.Log (selItemName);
					if (selectiveIndex == 0) {
						PlayerPrefs.SetInt ("CurrentPlayer", int.Parse (selItemName));
					}
					else {
						PlayerPrefs.SetInt ("CurrentTheme", int.Parse (selItemName));
						// Runs Awake of BackgroundParticles on the loaded prefab asset after the
						// new theme is stored.
						bgParticle.GetComponent<BackgroundParticles> ().Awake ();
					}

				} 
			}

		}
		// Runs every frame: on the character tab the character label fades to alpha 0.3 and the
		// theme label is opaque, and the reverse on the theme tab.
		if (selectiveIndex == 0) {
			charText.GetComponent<Text> ().color = new Color (charText.GetComponent<Text> ().color.r, charText.GetComponent<Text> ().color.g, charText.GetComponent<Text> ().color.b, 0.3f);
			themeText.GetComponent<Text> ().color = new Color (themeText.GetComponent<Text> ().color.r, themeText.GetComponent<Text> ().color.g, themeText.GetComponent<Text> ().color.b, 1f);
		} else {
			themeText.GetComponent<Text> ().color = new Color (themeText.GetComponent<Text> ().color.r, themeText.GetComponent<Text> ().color.g, themeText.GetComponent<Text> ().color.b, 0.3f);
			charText.GetComponent<Text> ().color = new Color (charText.GetComponent<Text> ().color.r, charText.GetComponent<Text> ().color.g, charText.GetComponent<Text> ().color.b, 1f);
		}
	}

	//Creates store items
	void CreateStoreItem()
	{
		items = new GameObject[totalItems];
		itemsParent = new GameObject ();
		itemsParent.name = "ItemsParent";
		// Items are spaced itemGap apart to the right of the prefab's own position, all under one
		// parent so that moving the parent scrolls the row.
		for (int i = 0; i < items.Length; i++) {
			itemPos = new Vector3 (itemPrefab.transform.position.x + itemGap * i, itemPrefab.transform.position.y, itemPrefab.transform.position.z);
			items [i] = Instantiate (itemPrefab, itemPos, Quaternion.identity);
			items [i].name = "item" + i;
			items [i].transform.parent = itemsParent.transform;
		
		}
		LoadItems (0);  //At start of the scene, characters are loaded (0)
	}

	// Loads items from the resource folder
	void LoadItemSprites()
	{
		// The order returned by LoadAll fixes each sprite's number, shifted by one for the circle.
		Object[] obj = Resources.LoadAll ("Textures/Characters", typeof(Sprite));
		itemSprites [0] = new Sprite[obj.Length+1];
		itemSprites [0] [0] = circleSpr;								//Adds Circle to 0th position
		for (int i = 0; i < obj.Length; i++) {
			itemSprites[0][i+1] = (Sprite)obj[i];
		}
		obj = Resources.LoadAll ("Textures/Themes", typeof(Sprite));
		itemSprites [1] = new Sprite[obj.Length+1];
		itemSprites [1] [0] = circleSpr;
		for (int i = 0; i < obj.Length; i++) {
			itemSprites [1] [i + 1] = (Sprite)obj [i];
		}
	}

	//Sets the current shop index to character(0)/theme(1)
	public void LoadItems(int selectiveIndex)						
	{
		this.selectiveIndex = selectiveIndex;
		// Price is 100 × unlock count + 100, e.g. with UnlockPlayers 2 the next character costs
		// 300 stars.
		int playerSetVal = 100;
		int themeSetVal = 100;

		// Every item is reset to defaultSpr at scale 0.5, then the unlocked ones get their real
		// sprite at scale 0.3.
		DefaultSpriteLoad();
		int unlockDataVal;
		int selectedItemVal;
		if (selectiveIndex == 0) {
			unlockDataVal = charUnlock;
			selectedItemVal = PlayerPrefs.GetInt ("CurrentPlayer");
		} else {
			unlockDataVal = themeUnlock;
			selectedItemVal = PlayerPrefs.GetInt ("CurrentTheme");
			Debug.Log (selectedItemVal);
		}

		for (int i = 0; i < items.Length; i++) {
			if (items [i].GetComponent<SpriteRenderer> ().sprite == defaultSpr)					//Default sprites is removed in inventory
				items [i].transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		}

		// The stored selection indexes the row directly, so it must be below items.Length.
		selectionBg.transform.parent = items [selectedItemVal].transform;						//Loads Item Selection based on current selection
		selectionBg.transform.position = selectionBg.transform.parent.position;
		selectionBg.transform.localScale = new Vector3 (2f, 2f, 2f);


		// Shifts the row so the selected item sits where item 0 started, e.g. selection 3 gives x
		// = -7.5.
		itemsParent.transform.position = new Vector3 (selectedItemVal * -itemGap, itemsParent.transform.position.y, itemsParent.transform.position.z);		//Item needs to be moved to current selection

		// The bound is inclusive, so a count of 2 fills items 0, 1 and 2.
		for (int i = 0; i <= unlockDataVal; i++) {												//Loads Items based on no unlock data
			items[i].GetComponent<SpriteRenderer>().sprite = itemSprites[selectiveIndex][i];
			items [i].transform.localScale = new Vector3 (0.3f, 0.3f, 0.3f);
		}


		itemValue = playerSetVal * (selectiveIndex == 0 ? 					
			PlayerPrefs.GetInt ("UnlockPlayers"):PlayerPrefs.GetInt ("UnlockThemes"))						//returns either Unlocked player or unlocked theme
			+ themeSetVal;

		if (PlayerPrefs.GetInt ("Star") >= itemValue) {				
			unlockNowText.text = "Unlock Now ";
			unlocknowBut.GetComponent<Button> ().interactable = true;
		} else {
			unlockNowText.text = "Locked ";
			unlocknowBut.GetComponent<Button> ().interactable = false;
		}
		// The label shows the balance against the price, e.g. "Locked 120/300".
		unlockNowText.text += PlayerPrefs.GetInt ("Star").ToString () + "/" + itemValue.ToString();							//Updates Current Star value


		// When the count reaches the last sprite index, nothing is left to unlock and the button
		// is hidden.
		if (itemSprites [selectiveIndex].Length == (unlockDataVal + 1)) {
			unlocknowBut.SetActive (false);																						//remove unlockBut if item 	value == max


		} else {
			unlocknowBut.SetActive (true);
		}
	}

	void DefaultSpriteLoad()										//Removes character on items
	{
		for (int k = 0; k < items.Length; k++) {
			items [k].GetComponent<SpriteRenderer> ().sprite = defaultSpr;
		}
	}


	//Unlocks items on press
	public void Unlock()									
	{
		if (PlayerPrefs.GetInt ("Star") >= itemValue) {										//Conform that Star val >=  itemVal
			PlayerPrefs.SetInt ("Star", PlayerPrefs.GetInt ("Star") - itemValue);			//Star value is reduced
			if (selectiveIndex == 0) {														//Unlocks Player and Theme  (also selects the player/theme)
				PlayerPrefs.SetInt ("UnlockPlayers", PlayerPrefs.GetInt ("UnlockPlayers") + 1);
				charUnlock++;
				// The new item's index equals the new count, so the item just unlocked also
				// becomes the current one.
				PlayerPrefs.SetInt ("CurrentPlayer", charUnlock);

			} else {
				PlayerPrefs.SetInt ("UnlockThemes", PlayerPrefs.GetInt ("UnlockThemes") + 1);
				themeUnlock++;
				PlayerPrefs.SetInt ("CurrentTheme", themeUnlock);
				bgParticle.GetComponent<BackgroundParticles> ().Awake ();
			}
			DisplayScore ();
			// The button stays off until LoadItems runs after the slide finishes, which refreshes
			// the sprites, the price and the button.
			unlocknowBut.GetComponent<Button> ().interactable = false;
			StartCoroutine (ItemUnlockMovement (selectiveIndex));							//Slides to the unlocked item

		} else {
			Debug.Log ("Buy Star");
		}
	}

	public void BackButton() {																//Loads the Main Scene on pressing
		SceneManager.LoadScene ("MainMenu");
	}


	public void BuyStarButton() {
		UM_InAppPurchaseManager.Purchase ("stars_100", OnStarsPurchased);
	}

	// A paid purchase adds 100 stars, the price step of LoadItems.
	void OnStarsPurchased(bool paid) {
		if (paid) {
			// LoadItems is called again so the button's state reflects the new balance.
			PlayerPrefs.SetInt ("Star", PlayerPrefs.GetInt ("Star") + 100);
			DisplayScore ();
			LoadItems (selectiveIndex);
		}
	}


	//Slides the row to the unlocked item
	IEnumerator ItemUnlockMovement(int selectiveIndex)			
	{
		// diff grows by 0.01 each frame, so the slide speeds up: frame n moves the row left by
		// 0.01 × n.
		float diff = 0;
		int count;
		if (selectiveIndex == 0) {
			count = PlayerPrefs.GetInt ("CurrentPlayer");
		} else {
			// Target index; the loop stops once the row's x reaches -count × itemGap, e.g. count 3
			// stops at -7.5 or below.
			count = PlayerPrefs.GetInt ("UnlockThemes");
		}
		do {
			diff += 0.01f;
			itemsParent.transform.position = itemsParent.transform.position  + new Vector3 (-diff, itemsParent.transform.position.y, itemsParent.transform.position.z);

			yield return new WaitForEndOfFrame ();
		} while(itemsParent.transform.position.x > count * -itemGap);

		// LoadItems then snaps the row to the exact position and rebuilds the sprites and price.
		LoadItems (selectiveIndex);

	}
	void ExitGame() {
		// Escape, which Unity also reports for the Android back button, returns to MainMenu.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SceneManager.LoadScene ("MainMenu");
		}
	}
}
