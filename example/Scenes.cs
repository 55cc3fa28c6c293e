// The engine's part: each scene's objects and the prefabs, with the values that the inspector would
// hold, built when the engine loads them (the scene files themselves are not written).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes {
	static bool registered;

	public static void Register () {
		if (registered)
			return;
		registered = true;
		Host.Build (Prefabs);
		SceneManager.sceneLoaded += (scene, mode) => Build (scene.name);
	}

	static GameObject Obj (string name, GameObject parent = null, params System.Type[] types) {
		GameObject go = new GameObject (name, types);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static Text Label (string name, string text, GameObject parent) {
		Text label = Obj (name, parent, typeof(RectTransform)).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static Button Button (GameObject go, UnityAction call) {
		Button button = go.AddComponent<Button> ();
		button.onClick.AddListener (call);
		return button;
	}

	static Button Button (string name, GameObject parent, UnityAction call) {
		return Button (Obj (name, parent, typeof(RectTransform)), call);
	}

	static Image Picture (string name, GameObject parent, string sprite) {
		Image image = Obj (name, parent, typeof(RectTransform)).AddComponent<Image> ();
		image.sprite = new Sprite (sprite);
		return image;
	}

	static AnimationCurve Curve (params float[] keys) {
		Keyframe[] frames = new Keyframe[keys.Length / 2];
		for (int i = 0; i < frames.Length; i++)
			frames [i] = new Keyframe (keys [2 * i], keys [2 * i + 1]);
		return new AnimationCurve (frames);
	}

	static T Prefab<T> (string name) where T : Component {
		GameObject go = new GameObject (name);
		Host.Prefab ("Prefabs/" + name, go);
		return go.AddComponent<T> ();
	}

	static Material Material (Color color) {
		Material mat = new Material ();
		mat.SetColor ("_BaseCol", color);
		return mat;
	}

	static void Prefabs () {
		SegmentMovement segment = Prefab<SegmentMovement> ("Segment");
		segment.speed = 100;
		segment.gameObject.AddComponent<MeshFilter> ();
		segment.gameObject.AddComponent<MeshRenderer> ().sharedMaterial = Material (new Color (1, 1, 1));
		segment.gameObject.AddComponent<EdgeCollider2D> ();

		PlayerMovement player = Prefab<PlayerMovement> ("Player");
		player.gameObject.AddComponent<SpriteRenderer> ().sprite = new Sprite ("Circle");
		player.gameObject.AddComponent<CircleCollider2D> ().radius = 0.1f;

		StarMovement star = Prefab<StarMovement> ("Star");
		star.tag = "Star";
		star.starDestCurve = Curve (0, 0, 1, 1);
		star.gameObject.AddComponent<MeshRenderer> ().sharedMaterial = Material (new Color (1, 0.9f, 0.2f));
		star.gameObject.AddComponent<EdgeCollider2D> ().points = new[] { new Vector2 (-0.1f, -0.1f), new Vector2 (0.1f, -0.1f), new Vector2 (0.1f, 0.1f), new Vector2 (-0.1f, 0.1f), new Vector2 (-0.1f, -0.1f) };
		star.gameObject.AddComponent<AudioSource> ();

		SpriteRenderer item = Prefab<SpriteRenderer> ("Item");
		item.tag = "Item";
		item.gameObject.AddComponent<CircleCollider2D> ().radius = 2.5f;
		Prefab<SpriteRenderer> ("Selection").sprite = new Sprite ("Selection");
		SpriteRenderer dot = Prefab<SpriteRenderer> ("SelectionSphere");
		dot.sprite = new Sprite ("Dot");
		dot.transform.position = new Vector3 (-0.3f, -3, 0);
		Prefab<SpriteRenderer> ("TutorialSelectionBg").sprite = new Sprite ("CurrentDot");

		BackgroundParticles particles = Prefab<BackgroundParticles> ("BG Particle");
		particles.DefaultSpr = new Sprite ("Particle");
		Material particleMat = new Material ();
		Obj ("Particles", particles.gameObject).AddComponent<ParticleSystemRenderer> ().sharedMaterial = particleMat;
		Obj ("Sparkles", particles.gameObject).AddComponent<ParticleSystemRenderer> ().sharedMaterial = particleMat;
		Host.Prefab ("Prefabs/BG Particle", particles.gameObject);

		Prefab<LineRenderer> ("SegmentLine");
	}

	static GameObject Camera (bool drifting) {
		GameObject cam = Obj ("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3 (0, 0, -10);
		cam.AddComponent<Camera> ().backgroundColor = new Color (0.1f, 0.1f, 0.2f);
		if (drifting)
			cam.AddComponent<CameraBG> ().colArray = new[] { new Color (0.5f, 0.1f, 0.3f), new Color (0.1f, 0.4f, 0.5f), new Color (0.2f, 0.5f, 0.1f) };
		return cam;
	}

	static void Particles () {
		Object.Instantiate (Resources.Load ("Prefabs/BG Particle") as GameObject).name = "BG Particle";
	}

	static void Audio () {
		Obj ("AudioController").AddComponent<AudioController> ().gameObject.AddComponent<AudioSource> ();
	}

	static void Build (string scene) {
		switch (scene) {
		case "MainMenu":
			Camera (true);
			Particles ();
			GameObject menu = Obj ("Menu");
			GameObject canvas = Obj ("Canvas", null, typeof(RectTransform));
			EndLessLoopText title = Obj ("Title").AddComponent<EndLessLoopText> ();
			title.gameObject.AddComponent<SpriteRenderer> ().sprite = new Sprite ("Logo");
			title.endlessLoopText = Curve (0, 0, 1, 1);
			title.mainmenu = menu;
			MainMenu main = menu.AddComponent<MainMenu> ();
			main.canvas = canvas;
			Button ("Play", canvas, main.Play);
			Button ("Shop", canvas, main.Shop);
			Button ("Tutorial", canvas, main.TutorialButton);
			main.musicImg = Button ("Music", canvas, () => main.Music (1)).gameObject.AddComponent<Image> ();
			main.musicSpr = new[] { new Sprite ("MusicOn"), new Sprite ("MusicOff") };
			LeaderBoard board = Obj ("LeaderBoard").AddComponent<LeaderBoard> ();
			board.leaderBoardId = "HighScores";
			Button ("Leaderboard", canvas, board.LeaderBoardButton);
			Audio ();
			Obj ("Banner_Ad").AddComponent<Banner_Ad> ();
			Obj ("AppsFlyerScript").AddComponent<AppsFlyerScript> ();
			menu.SetActive (false);
			canvas.SetActive (false);
			break;
		case "GameScene":
			GameObject cam = Camera (true);
			CameraShader shader = cam.AddComponent<CameraShader> ();
			shader.mat = new Material ();
			shader.acc = 0.5f;
			shader.enabled = false;
			cam.AddComponent<ScreenShot> ();
			Particles ();
			GameObject hud = Obj ("Canvas", null, typeof(RectTransform));
			GameManager gm = Obj ("GameManager").AddComponent<GameManager> ();
			gm.segmentDia = 0.4f;
			gm.circleGap = 0.2f;
			gm.speedRate = 10;
			gm.segLR = (Resources.Load ("Prefabs/SegmentLine") as GameObject).GetComponent<LineRenderer> ();
			gm.scoreText = Label ("Score", "0", hud);
			gm.starTxt = Label ("Stars", "0", hud);
			gm.gameSceneCanvas = hud;
			gm.starImage = Picture ("StarImage", hud, "Star").gameObject;
			RectTransform corner = gm.starImage.GetComponent<RectTransform> ();
			corner.anchorMin = new Vector2 (1, 1);
			corner.anchoredPosition = new Vector2 (-80, -80);
			ChallengeManager challenges = Obj ("ChallengeManager").AddComponent<ChallengeManager> ();
			challenges.challengeBox = Obj ("ChallengeBox", hud, typeof(RectTransform));
			challenges.ChNoText = Label ("ChallengeNo", "", challenges.challengeBox);
			challenges.chBoxText = Label ("ChallengeText", "", challenges.challengeBox);
			challenges.challengeBox.SetActive (false);
			challenges.challengeText = Label ("ChallengeProgress", "", hud);
			challenges.tarScoreImg = Picture ("Target", hud, "Target").gameObject;
			challenges.boxCurve = Curve (0, 0, 1, 1);
			TouchFx fx = Obj ("TouchFx").AddComponent<TouchFx> ();
			fx.gameObject.AddComponent<SpriteRenderer> ().sprite = new Sprite ("Touch");
			fx.curve = Curve (0, 0, 0.5f, 1, 1, 0);
			Audio ();
			break;
		case "GameOver":
			Camera (false);
			GameOver over = Obj ("GameOver").AddComponent<GameOver> ();
			over.gameObject.AddComponent<AudioSource> ();
			over.clickSound = new[] { new AudioClip { name = "Title" }, new AudioClip { name = "Score" }, new AudioClip { name = "Buttons" } };
			over.gameOvrCurve = Curve (0, 0, 0.8f, 1.1f, 1, 1);
			over.leaderBoardId = "HighScores";
			over.gameOverTxt = Label ("GameOverText", "Game Over", over.gameObject);
			over.scoreTxt = Label ("Score", "", over.gameObject);
			over.highScoreTxt = Label ("HighScore", "", over.gameObject);
			over.starText = Label ("Stars", "", over.gameObject);
			InterstitialsAd ad = Obj ("InterstitialsAd").AddComponent<InterstitialsAd> ();
			over.retryBut = Button ("Retry", over.gameObject, over.Retry).gameObject;
			over.shareBut = Button ("Share", over.gameObject, over.Share).gameObject;
			over.homeBut = Button ("Home", over.gameObject, over.Mainmenu).gameObject;
			over.watchVideoBut = Button ("WatchVideo", over.gameObject, ad.Button).gameObject;
			Audio ();
			break;
		case "Shop":
			Camera (false);
			Particles ();
			ShopManager shop = Obj ("ShopManager").AddComponent<ShopManager> ();
			shop.circleSpr = new Sprite ("Circle");
			shop.defaultSpr = new Sprite ("Locked");
			shop.charText = Label ("Characters", "Characters", null);
			Button (shop.charText.gameObject, () => shop.LoadItems (0));
			shop.themeText = Label ("Themes", "Themes", null);
			Button (shop.themeText.gameObject, () => shop.LoadItems (1));
			shop.starText = Label ("Stars", "", null);
			shop.unlockNowText = Label ("UnlockNow", "", null);
			shop.unlocknowBut = Button (shop.unlockNowText.gameObject, shop.Unlock).gameObject;
			Button ("BuyStar", null, shop.BuyStarButton);
			Button ("Back", null, shop.BackButton);
			break;
		case "Tutorial":
			Camera (false);
			TutorialScript tutorial = Obj ("TutorialScript").AddComponent<TutorialScript> ();
			tutorial.tutorial = Obj ("Page");
			tutorial.tutorial.AddComponent<SpriteRenderer> ();
			tutorial.descText = Label ("Description", "", null);
			Button ("Back", null, tutorial.BackButton);
			break;
		case "AdmobScene":
			Obj ("InterstitialsAd").AddComponent<InterstitialsAd> ();
			Obj ("Banner_Ad").AddComponent<Banner_Ad> ();
			break;
		}
	}
}
