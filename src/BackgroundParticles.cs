/*
 * Picks a background sprite from the saved theme and puts its texture on the shared material of
 * every child particle renderer.
 */
using UnityEngine;

public class BackgroundParticles : MonoBehaviour {
	private ParticleSystemRenderer[] bgParticleRend;
	public Sprite spr;
	public Sprite DefaultSpr;
	public void Awake() {
		if (PlayerPrefs.GetInt ("CurrentTheme") >= 1) {
			object[] objs = Resources.LoadAll ("Textures/Themes", typeof(Sprite));

			// The loop keeps only its last assignment, objs[CurrentTheme - 1], so theme 3 yields
			// the third loaded sprite.
			for (int i = 0; i < PlayerPrefs.GetInt ("CurrentTheme"); i++) {
				spr = (Sprite)objs [i];
			}
		}

		if (PlayerPrefs.GetInt ("CurrentTheme") == 0) {
			spr = DefaultSpr;
		}

		bgParticleRend = GetComponentsInChildren<ParticleSystemRenderer> ();
		for (int i = 0; i < bgParticleRend.Length; i++) {
			bgParticleRend[i].sharedMaterial.mainTexture = spr.texture;
		}
	}

	void Start () {
	
	}


	void Update () {
	
	}
}
