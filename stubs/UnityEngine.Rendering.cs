// Stand-in for the game engine's rendering and audio: meshes, materials, renderers, the camera and
// sound sources keep their values for the game's code, but no picture is drawn and no sound played.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum TextAnchor { LowerCenter }

	public class Texture : Object {}
	public class RenderTexture : Texture {}
	public class Texture2D : Texture {
		public int width, height;
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
	}

	// Blank art, named after its file.
	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Sprite (string name) {
			this.name = name;
			texture = new Texture2D (0, 0) { name = name };
		}
	}

	public class Material : Object {
		Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		Dictionary<string, float> floats = new Dictionary<string, float> ();
		public Texture mainTexture;
		public Material () {}
		public Material (Material source) {
			name = source.name;
			colors = new Dictionary<string, Color> (source.colors);
			floats = new Dictionary<string, float> (source.floats);
			mainTexture = source.mainTexture;
		}
		public Color GetColor (string property) { return colors.ContainsKey (property) ? colors [property] : new Color (); }
		public void SetColor (string property, Color color) { colors [property] = color; }
		public void SetFloat (string property, float value) { floats [property] = value; }
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles;
		public Vector2[] uv;
		/// <summary>
		/// Normals are not computed here, while Unity rebuilds them from the triangles.
		/// </summary>
		public void RecalculateNormals () {}
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class Renderer : Behaviour {
		public Material sharedMaterial;
		// The first use makes the renderer's own copy of the shared material.
		public Material material {
			get {
				if (!copied) {
					sharedMaterial = new Material (sharedMaterial);
					copied = true;
				}
				return sharedMaterial;
			}
		}
		bool copied;
	}
	public class MeshRenderer : Renderer {}
	public class ParticleSystemRenderer : Renderer {}
	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}
	public class LineRenderer : Renderer {
		Vector3[] positions = new Vector3[0];
		public int positionCount {
			get { return positions.Length; }
			set { positions = new Vector3[value]; }
		}
		public void SetPosition (int index, Vector3 position) { positions [index] = position; }
	}

	// Orthographic, size 5, looking down z.
	public class Camera : Behaviour {
		public Color backgroundColor;
		public static Camera main {
			// The enabled flag is not checked here, unlike Unity, which gives the first enabled
			// camera tagged MainCamera.
			get { return GameObject.FindGameObjectsWithTag ("MainCamera").Select (go => go.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}
		public Vector3 ScreenToWorldPoint (Vector3 p) {
			float unit = 10f / Screen.height;
			return transform.position + new Vector3 ((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
		}
		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 d = p - transform.position;
			return new Vector3 (d.x * Screen.height / 10f + Screen.width / 2f, d.y * Screen.height / 10f + Screen.height / 2f, d.z);
		}
	}

	public static class Graphics {
		public static void Blit (RenderTexture source, RenderTexture dest, Material mat) {}
	}

	public static class ScreenCapture {
		/// <summary>
		/// A new texture of the screen's size with no captured pixels, unlike Unity, which returns
		/// what was rendered.
		/// </summary>
		public static Texture2D CaptureScreenshotAsTexture () { return new Texture2D (Screen.width, Screen.height); }
	}

	public class AudioClip : Object {}
	public class AudioSource : Behaviour {
		public float volume = 1;
		public AudioClip clip;
		public void Play () {}
	}
}
