/*
 * Builds and runs the ring game scene as concentric rings of arc segments, each generated as a
 * mesh. Each ring is split into randomly sized segments and gaps, and neighbouring rings get
 * opposite dir values. segmentList holds every segment from the innermost ring outward,
 * noOfSegment entries per ring, and most methods find a ring by counting back from the end of the
 * list. Move pushes every ring one step outward in Explode. The faded outer ring's entries are
 * rotated to the front of the list as a hidden inner ring with speed raised by speedRate, and edge
 * colliders on the two outer rings are rebuilt afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
	private Mesh mesh;										// Auto generate a mesh 
	public float segmentDia;
	private Vector3[] vertices;								// Vertices of the mesh
	private Vector2[] uv;
	private int[] triangles;
	private float radius;
	private GameObject  segmentPrefab;
	private GameObject playerPrefab;
	public float circleGap;
	[HideInInspector]	public float initialRadius;					// change this for initial radius of Main circle
	public int noOfCircle;			//change this for no of circle
	public int noOfSegment;			//change this for no of segment in one circle
	private GameObject player;
	private int lastCircFirSegAngle;
	private float lastCirSecondSegOffset;
	[HideInInspector]	public float playerAngle;
	[HideInInspector]	public float playerStartRad;
	/// <summary>
	/// Set in Awake, so other scripts can only use it after this object has woken.
	/// </summary>
	public static GameManager instance;
	[HideInInspector]
	public List<GameObject> segmentList = new List<GameObject>();
	[HideInInspector]
	public static int score;
	public int starCount;
	public Text scoreText;
	private Color segCol;
	public int speedRate;
	[HideInInspector]	public bool gameOver;
	public LineRenderer segLR;
	public static int highScore;
	public GameObject starPrefab;
	private GameObject[] stars;
	private float firCircFirSegAngle;
	private float firCircSecondSegOffset;
	[HideInInspector]	public float starAngle;
	public Text starTxt;
	public GameObject gameSceneCanvas;
	public bool exploding;
	public GameObject starImage;
	[HideInInspector]	public Vector3 starRectWorPos;
	void Awake()
	{
		instance = this;
		StartCoroutine (Banner_Ad.RunAd());
		// These assignments replace whatever the inspector held for ring size and counts.
		initialRadius = 0.2f;
		noOfCircle = 4;
		noOfSegment = 3;
		score = 0;
		starCount = 0;
		segmentPrefab = Resources.Load ("Prefabs/Segment") as GameObject;
		playerPrefab = Resources.Load ("Prefabs/Player") as GameObject;
		starPrefab = Resources.Load ("Prefabs/Star") as GameObject;
		
		CreateSegmentLines ();
		RectTransform rt = starImage.GetComponent<RectTransform> ();
		// Screen point from the anchor fraction times screen size plus the anchored offset, at
		// depth 10, converted to world space for star targeting.
		Vector3 screenPos = new Vector3 (rt.anchorMin.x * Screen.width + rt.anchoredPosition.x, rt.anchorMin.y * Screen.height + rt.anchoredPosition.y, 10);
		starRectWorPos = Camera.main.ScreenToWorldPoint (screenPos);
	}
	void Start ()
	{
		PlayerPrefs.SetInt ("TimesPlayed", PlayerPrefs.GetInt ("TimesPlayed") + 1);
		// Segments must exist before colliders and the player, which both index segmentList.
		CircleLoop ();
		StartCoroutine(CreateEdgeCollider());
		CreatePlayer ();	
		StarUpdate ();
		// RGB of the shared prefab material, reused whenever a segment's alpha is changed.
		segCol = segmentPrefab.GetComponent<MeshRenderer> ().sharedMaterial.GetColor ("_BaseCol");
	}
	void Update ()
	{
		ScoreUpdate ();
		ExitGame ();
	}
	/// <summary>
	/// Builds a band one column per degree, from radius rad out to rad plus segmentDia, using the
	/// vertices, uv and triangles fields as scratch, so each call overwrites the last arrays.
	/// </summary>
	Mesh GenerateMesh(int angle, int offset,float rad)
	{
		int ySize = 1;
		Mesh mesh = new Mesh ();
		CreateVertices (angle, offset, ySize,rad);													// Creating vertices to make mesh				
		CreateTriangles (angle, ySize);												// Linking with each other to form triangles
		mesh.name = "Circle Plane";
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.uv = uv;
		mesh.RecalculateNormals ();
		return mesh;
	}
	void CreateVertices(int angle, int offSet ,int ySize,float rad)				// create vertices to make a  circle
	{
		// With angle 65 and one ySize step: 66 vertices per row, 132 in all.
		vertices = new Vector3[(angle + 1) * (ySize + 1)];
		uv = new Vector2[vertices.Length];
		int index = 0;
		float y;
		for (int i = 0; i <= ySize; i++) {
			y = i * segmentDia;
			for (int j = 0; j <= angle; j++) {
				// Angles run as 360 minus (j plus offset) degrees, so with offset 120 column 0
				// sits at 240° and the columns go clockwise.
				vertices [index] = new Vector3 ((rad+y)*Mathf.Cos((360 - (j + offSet))*Mathf.Deg2Rad ), (rad + y)*Mathf.Sin((360 - (j+offSet))*Mathf.Deg2Rad ) , 0);
				uv [index] = new Vector2 ((float) j/angle, (float) i/ySize);
				index++;
			}
		}
	}
	void CreateTriangles(int angle, int ySize)
	{
		// Six indices per quad; angle 65 gives 390.
		triangles = new int[angle * ySize * 6];
		int index = 0;
		int v = 0;
		for (int y = 0; y < ySize; y++)
		{
			for (int x = 0; x < angle; x++)
			{
				// Each quad is the triangles (v, v+angle+1, v+1) and (v+1, v+angle+1, v+angle+2).
				triangles [index] = v; 
				triangles [index + 2] = triangles [index + 3] =  v + 1;
				triangles [index + 4] = triangles [index+ 1] = ( v + angle + 1);
				triangles [index + 5] =  v + angle + 2;
				index += 6;
				v++;
			}
			// Skips each row's last vertex so the next row's quads start at column 0.
			v++;
		}
	}
	void CreateCircle(int dir,float rad )
	{
		int[] actualAngle = new int[noOfSegment];
		int[] segAngle = new int[noOfSegment];
		int[] randomAngle = new int[noOfSegment]; 					//Random array having angle of each segment
		int	offSet = 0;
		int ang = 0;
		for (int j = 0; j < noOfSegment; j++)									// generating randomangle array
		{
			// With three segments the slots are 120, then Random.Range 100 to 139 (the int upper
			// bound is excluded), then the remainder, for example 120, 130, 110, always summing to
			// 360.
			randomAngle [j] = 360 / noOfSegment;
			if (j == noOfSegment - 2) {
				randomAngle [j] = Random.Range (360/noOfSegment - 20, 360/noOfSegment + 20);
			} else if (j == noOfSegment - 1) {
				randomAngle [j] = 360 - ang;
			}
			ang += randomAngle [j];
		}		
		for (int i = 0; i < noOfSegment; i++)							// Generating random offSet for segment
		{						
			// segAngle is the gap; with a 120 slot and segAngle 55 the drawn arc is 65 degrees.
			segAngle[i] = Random.Range (randomAngle[i]/2 - 10, randomAngle[i]/2 + 10);			// generate random angle of segment
			actualAngle [i] = randomAngle [i] - segAngle [i];
			if (i != 0) {														// generating off set 
				// Offset is the sum of earlier slots: 0, 120, 250 for the example above.
				offSet += randomAngle[i - 1];
			}
			GameObject segment = Instantiate(segmentPrefab); 
			SegmentMovement segmentMov = segment.GetComponent<SegmentMovement> ();				// update and send parameters to segment
			segmentMov.angle = actualAngle [i]; 
			segmentMov.offset = offSet; 
			segmentMov.rad = rad;
			segmentMov.dir =  dir;
			// Only the first ring is created at exactly initialRadius, so the innermost ring
			// starts with alpha 0.
			if (segmentMov.rad == this.initialRadius) {
				segment.GetComponent<MeshRenderer> ().material.SetColor ("_BaseCol" , new Color(segCol.r,segCol.g, segCol.b, 0));
			}
			segment.GetComponent<MeshFilter>().mesh  = GenerateMesh (actualAngle [i], offSet, rad);

			segmentList.Add (segment);
			segment.name = "Segment" + segmentList.Count;

		}
	}
	void CircleLoop()
	{
		radius = initialRadius;
		int dir = 1;
		for (int j = 0; j < noOfCircle; j++)
		{									
			// Even rings get dir 1 and odd rings get -1.
			dir = j%2 == 0 ? 1:-1;
			CreateCircle(dir, radius);
			radius = radius + segmentDia + circleGap;
		}
	}
	public void Move()
	{
		CreateStar ();
		// Count - noOfSegment - 1 is the last segment of the second-outermost ring.
		int playerSpeed = segmentList [segmentList.Count - noOfSegment-1].GetComponent<SegmentMovement> ().speed;		//set speed according to segment speed
		player.GetComponent<PlayerMovement> ().UpdateSpeed(playerSpeed);
		stars = GameObject.FindGameObjectsWithTag ("Star");
		foreach (GameObject star in stars) {				//call star function in each star in scene
			StartCoroutine(star.GetComponent<StarMovement> ().MoveStar ());
		}
		// Stays true until the index 0 coroutine finishes its move.
		exploding = true;
		int index = 0;
		for (int i = 0; i < noOfCircle; i++) {
			for (int j = 0; j < noOfSegment; j++) {	
				StartCoroutine (Explode (segmentList [index], index));
				index++;
			}
		}
	}
	/// <summary>
	/// Moves one segment outward by one ring step, growing its radius 0.1 every 0.04 seconds and
	/// rebuilding its mesh each step; a step of 0.35 takes four moves.
	/// </summary>
	IEnumerator Explode(GameObject seg, int index)
	{
		SegmentMovement segMov = seg.GetComponent<SegmentMovement> ();
	
		seg.GetComponent<EdgeCollider2D> ().enabled = false;
		float rad = segMov.rad;
		Material segMat= seg.GetComponent<MeshRenderer> ().material;
		float targetRad = rad + segmentDia + circleGap;
		float secondRad = initialRadius + segmentDia + circleGap;
		float playerRad = 0;
		if (index == 0) {
			// Only the index 0 coroutine drives the player, so there is one writer for the
			// player's radius.
			playerRad = player.GetComponent<PlayerMovement> ().radius;
		}
		do 
		{
			rad += 0.1f;
			if( rad > targetRad )
			{
				// The clamp makes rad equal targetRad exactly, which the loop's equality test
				// needs in order to stop.
				rad = targetRad;
			}
			if (index == 0) {
				// The fraction falls from about 1 to 0, so the player goes from its current radius
				// back to playerStartRad.
				player.GetComponent<PlayerMovement> ().radius = Mathf.Lerp (playerStartRad, playerRad, (targetRad - rad) / (segmentDia + circleGap));
			}
			
			if(rad <= secondRad)
			{
				// A segment leaving the innermost ring fades in from alpha 0 to 1.
				segMat.SetColor("_BaseCol" ,new Color(segCol.r,segCol.g, segCol.b, Mathf.Lerp(1, 0,(targetRad - rad) / (segmentDia + circleGap))));
			
			}
			else if (Mathf.Pow(rad, 2) > Mathf.Pow(initialRadius + (noOfCircle -1) * (segmentDia + circleGap) , 2))
			{
				// A segment moving past the outermost ring radius fades from 1 to 0.
				segMat.SetColor("_BaseCol" ,new Color(segCol.r,segCol.g, segCol.b, Mathf.Lerp(0, 1,(targetRad - rad) / (segmentDia + circleGap))));
			}
			// Meshes built at runtime are not freed with the object, so the old one is destroyed
			// before it is replaced.
			Destroy (seg.GetComponent<MeshFilter>().mesh);
			seg.GetComponent<MeshFilter>().mesh  = GenerateMesh (segMov.angle, segMov.offset,rad);

			yield return new WaitForSeconds(0.04f);								

		} while (rad != targetRad);
		segMov.rad = rad;
		if (index == 0) {
			exploding = false ;
		}
		// Only a faded outer segment ends at alpha 0; after a whole ring has faded, its entries
		// sit first in the list in the same order.
		if (segMat.GetColor ("_BaseCol").a == 0) 
		{
			GameObject firstSegInList = segmentList [segmentList.Count - 1];
			segmentList.RemoveAt (segmentList.Count - 1);
			segmentList.Insert (0, firstSegInList);
			segMov.rad = initialRadius;
			segMov.speed += speedRate;
		}
		if (index == (noOfCircle * noOfSegment) - 1) 
		{
			// Only the last-indexed coroutine starts the collider rebuild.
			StartCoroutine(CreateEdgeCollider ());
		}
	}		
	void CreatePlayer ()
	{
		// The last noOfSegment list entries are the outer ring; the player starts centred in the
		// gap between its first and second segment.
		lastCircFirSegAngle = segmentList [segmentList.Count - noOfSegment].GetComponent<SegmentMovement> ().angle;
		// With a first-segment angle of 65 and a second-segment offset of 120 this gives 240, and
		// playerAngle becomes (65 - 240) / 2 = -87.5.
		lastCirSecondSegOffset = 360 - (segmentList [segmentList.Count - noOfSegment + 1].GetComponent<SegmentMovement> ().offset);
		playerAngle = (lastCircFirSegAngle - lastCirSecondSegOffset) / 2f;
		player = Instantiate (playerPrefab);
		player.name = "Player";
	}
	IEnumerator CreateEdgeCollider ()
	{
		// Covers the two outermost rings only.
		for (int j = (segmentList.Count - 2 * noOfSegment); j < segmentList.Count; j++) {
			GameObject seg = segmentList [j];
			Vector3[] edgeCollVertices = seg.GetComponent<MeshFilter> ().mesh.vertices;
			Vector2[] points = new Vector2[edgeCollVertices.Length + 1];

			for (int i = 0; i <= edgeCollVertices.Length; i++) {
				if (i != edgeCollVertices.Length) {
					// For 132 vertices, i 0 to 65 walks the inner row forward and i 66 to 131 maps
					// to vertices 131 down to 66, walking the outer row backward.
					int row = ((i + 1) * 1f) / edgeCollVertices.Length <= 0.5f ? 0 : 1;
					int vertexIndex = (edgeCollVertices.Length - 1) * row + i % (edgeCollVertices.Length / 2) * (1 - 2 * row);
					points [i] = edgeCollVertices [vertexIndex];
				} else {
					// The final point repeats vertex 0 to close the outline.
					points [i] = edgeCollVertices [0];
				}
			}
			// Waits one frame before enabling each segment's collider.
			yield return new WaitForEndOfFrame ();
			seg.GetComponent<EdgeCollider2D> ().enabled = true;
			seg.GetComponent<EdgeCollider2D> ().points = points;

		}

	}
	public IEnumerator GameOver(bool status)
	{
		// Set at once, before the delay, so other code sees the game ended straight away.
		gameOver = true;
		yield return new WaitForSeconds (0.5f);
		gameSceneCanvas.SetActive (false);
		Camera.main.GetComponent<CameraShader> ().enabled = true;
		CheckScore ();
		CameraShader  camShader = Camera.main.GetComponent<CameraShader>();										//screen shader script call
		// Holds the scene until CameraShader reports the fade is over.
		do {
			yield return new WaitForEndOfFrame();
		} while (camShader.isFade);
		SceneManager.LoadScene ("GameOver");
	}
	void ScoreUpdate()
	{
		scoreText.text = score.ToString ();
	}
	void CreateSegmentLines()
	{
		float rad;
		GameObject segLines = new GameObject ("SegmentLine");
		// Starts at ring 1, so the hidden innermost ring gets no line; each line runs along the
		// middle of its band.
		for (int circ = 1; circ < noOfCircle; circ++) {
			rad = initialRadius + circ * (segmentDia + circleGap) + (segmentDia/2);
			LineRenderer lr = Instantiate (segLR, segLines.transform);
			// Steps of 3 degrees from 0 to 360 inclusive give 121 points, and the last point
			// closes the circle.
			lr.positionCount = 121;
			for (int i = 0; i <= 360; i += 3) {
				lr.SetPosition(i/3 ,new  Vector2(rad * Mathf.Cos (i * Mathf.Deg2Rad), rad * Mathf.Sin(i * Mathf.Deg2Rad)) );
			}
		}
	}
	public void DisableColliders(int circle)
	{
		// The last circle times noOfSegment entries are the outermost circle rings.
		for (int i = segmentList.Count - circle * noOfSegment; i < segmentList.Count; i++) {
			segmentList [i].GetComponent<EdgeCollider2D> ().enabled = false;
		}
	}
	public void CheckScore()
	{
		if (score > PlayerPrefs.GetInt ("High_Score")) {
			PlayerPrefs.SetInt ("High_Score", score);
		}
	}
	void CreateStar()
	{
		// Spawns a star only on even scores, aimed using the innermost ring's first two segments
		// with the same formula as CreatePlayer.
		if (score % 2 == 0) 
		{
			firCircFirSegAngle = segmentList [0].GetComponent<SegmentMovement> ().angle;
			firCircSecondSegOffset = 360 - (segmentList [1].GetComponent<SegmentMovement> ().offset);
			starAngle = (firCircFirSegAngle - firCircSecondSegOffset) / 2f;
			GameObject star = Instantiate (starPrefab);
			star.name = (score/2).ToString ();
		}

	}
	public void StarUpdate()
	{
		starTxt.text = PlayerPrefs.GetInt ("Star").ToString ();
	}
	void ExitGame()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SceneManager.LoadScene ("MainMenu");
		}
	}
}
