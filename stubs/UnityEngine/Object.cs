// Stand-in for the Unity engine (old 3.x API): objects, components and the behaviour base classes.
// No renderer and no physics; the frames, scenes and input come from Host.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		private string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object counts as null, as in the engine.
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static void Destroy(Object obj) { Host.Destroy(obj); }
		public static Object Instantiate(Object original) { return Host.Instantiate(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Instantiate(original, position, rotation); }
		public static void DontDestroyOnLoad(Object target) { Host.Keep(target); }
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool prefab;
		internal bool kept;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { go = this };
			Host.Register(this);
		}

		// Old semantics: the flag of this object alone.
		public bool active { get { return activeSelf; } set { Host.SetActive(this, value); } }

		public T AddComponent<T>() where T : Component { return (T)Host.AddComponent(this, typeof(T)); }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}
		static void Collect<T>(Transform t, List<T> found) where T : Component {
			if (t.gameObject.activeSelf) found.AddRange(t.gameObject.components.OfType<T>());
			foreach (Transform child in t.children) Collect(child, found);
		}

		public static GameObject Find(string name) { return Host.Live().FirstOrDefault(g => g.name == name); }
		public static GameObject FindWithTag(string tag) { return Host.Live().FirstOrDefault(g => g.tag == tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Component : Object {
		internal GameObject go;
		internal bool awoken, started, enableCalled;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

		public GUITexture guiTexture { get { return go.guiTexture; } }
		public GUIText guiText { get { return go.guiText; } }
		public AudioSource audio { get { return go.audio; } }
		public Animation animation { get { return go.animation; } }
		public Renderer renderer { get { return go.renderer; } }
	}

	public class Transform : Component {
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		// Positions take the parents' position and scale along the hierarchy; no rotation is inherited.
		public Vector3 position {
			// Unity also rotates localPosition by the parent's rotation. Here the rotation field
			// never enters the position, in either the getter or the setter.
			get { return parentTransform != null ? parentTransform.position + Scale(localPosition, parentTransform.lossyScale, false) : localPosition; }
			set { localPosition = parentTransform != null ? Scale(value - parentTransform.position, parentTransform.lossyScale, true) : value; }
		}

		/// <summary>
		/// This is private here. Unity's Transform exposes lossyScale as a public read-only
		/// property, so scripts that read transform.lossyScale compile against Unity but not
		/// against this stub.
		/// </summary>
		Vector3 lossyScale { get { return parentTransform != null ? Scale(localScale, parentTransform.lossyScale, false) : localScale; } }

		static Vector3 Scale(Vector3 v, Vector3 s, bool divide) {
			return divide ? new Vector3(v.x / s.x, v.y / s.y, v.z / s.z) : new Vector3(v.x * s.x, v.y * s.y, v.z * s.z);
		}

		// Setting the parent keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.go.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		public Transform GetChild(int index) { return children[index]; }
		public int GetChildCount() { return children.Count; }
	}

	public class Behaviour : Component {
		internal bool enabledSelf = true;
		public bool enabled { get { return enabledSelf; } set { Host.SetEnabled(this, value); } }
	}

	public class MonoBehaviour : Behaviour {
		// Runs to the first yield now, then one step a frame.
		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
	}
}
