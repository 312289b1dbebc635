// Stand-in for the Unity engine (old 3.x API): the built-in components and assets the scripts use.
// Nothing is drawn and no sound is made; each keeps the state the scripts set.
namespace UnityEngine {

	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		// The element's screen rect: its position times the screen size, plus the pixel inset.
		public Rect GetScreenRect() {
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
		public bool HitTest(Vector3 screenPosition, Camera camera) { return GetScreenRect().Contains(screenPosition); }
	}

	public class GUIText : Behaviour {
		public string text = "";
		public Font font;
		public Vector2 pixelOffset;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public enum WrapMode { Default = 0, Loop = 2 }

	public class Animation : Behaviour {
		public WrapMode wrapMode;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Collider : Component { }

	public class CharacterController : Collider { }

	public class Camera : Behaviour {
		public static Camera main {
			get {
				GameObject cam = GameObject.FindWithTag("MainCamera");
				return cam ? cam.GetComponent<Camera>() : null;
			}
		}

		// A plain orthographic view, 10 world units high and wide, centred on the camera, looking along z.
		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 d = position - transform.position;
			return new Vector3(0.5f + d.x / 10f, 0.5f + d.y / 10f, d.z);
		}
	}

	public class Texture : Object {
		public int width;
		public int height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Font : Object { }

	public class AudioClip : Object { }
}
