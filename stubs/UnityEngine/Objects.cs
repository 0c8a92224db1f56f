// A plain stand-in for the Unity engine (not the engine itself): objects, components and the
// transform hierarchy, as far as the game's scripts and the example call them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed_;

		// A destroyed object counts as null, as the scripts' null checks expect.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed_; }

		public static bool operator ==(Object a, Object b) {
			if (!a || !b) {
				return !a && !b;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		// Copies a GameObject with its components; the copies wake on the next frame.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.layer = source.layer;
			foreach (Component c in source.components_) {
				if (!(c is Transform)) {
					Component k = (Component)c.MemberwiseClone();
					k.gameObject = copy;
					if (k is MonoBehaviour b) {
						b.awoken_ = b.started_ = false;
					}
					copy.components_.Add(k);
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object o) {
			Engine.doomed_.Add(o);
		}

		public static void DontDestroyOnLoad(Object o) {
			(o as GameObject ?? ((Component)o).gameObject).kept_ = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Component {
			return Engine.All<T>().ToArray();
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal bool kept_;
		internal readonly List<Component> components_ = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects_.Add(this);
		}

		public Transform transform { get; private set; }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() where T : Component {
			return components_.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(string type) {
			return components_.FirstOrDefault(c => c.GetType().Name == type);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.name = name;
			c.gameObject = this;
			components_.Add(c);
			return c;
		}

		public void SendMessage(string methodName) {
			Engine.Send(this, methodName);
		}

		public static GameObject Find(string name) {
			return Engine.objects_.FirstOrDefault(o => o.name == name);
		}

		public static GameObject FindWithTag(string tag) {
			return Engine.objects_.FirstOrDefault(o => o.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		// This object's own components first, then its children's.
		public T[] GetComponentsInChildren<T>() where T : Component {
			return gameObject.components_.OfType<T>()
				.Concat(transform.children_.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
		}

		public void SendMessage(string methodName) {
			gameObject.SendMessage(methodName);
		}
	}

	// Its callbacks (Awake, Start, Update, OnTriggerEnter...) are found by name, public or private.
	public class MonoBehaviour : Component {
		internal bool awoken_, started_;

		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds_;

		public WaitForSeconds(float seconds) {
			seconds_ = seconds;
		}
	}

	// No scale: a child's place and turn are kept relative to its parent's.
	public sealed class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal readonly List<Transform> children_ = new List<Transform>();
		Transform parent_;

		// Keeps the world place and turn.
		public Transform parent {
			get { return parent_; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parent_ != null) {
					parent_.children_.Remove(this);
				}
				parent_ = value;
				if (value != null) {
					value.children_.Add(this);
				}
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parent_ == null ? localPosition : parent_.position + parent_.rotation * localPosition; }
			set { localPosition = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * (value - parent_.position); }
		}

		public Quaternion rotation {
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Transform Find(string childName) {
			return children_.FirstOrDefault(c => c.gameObject.name == childName);
		}

		// Moves along its own axes.
		public void Translate(Vector3 translation) {
			position += rotation * translation;
		}

		public void Translate(float x, float y, float z) {
			Translate(new Vector3(x, y, z));
		}

		public void RotateAround(Vector3 point, Vector3 axis, float degrees) {
			Quaternion turn = Quaternion.AngleAxis(degrees, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void LookAt(Transform target) {
			rotation = Quaternion.LookRotation(target.position - position);
		}
	}
}
