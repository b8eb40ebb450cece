// A plain stand-in for the Unity engine: the scene objects and components that src/ calls, run by Engine.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// An object is false here only when the reference is null. In Unity a destroyed object is
		/// also false.
		/// </summary>
		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null);
		}

		/// <summary>
		/// Only a GameObject can be instantiated in this stub; any other object throws on the cast.
		/// Unity also clones components and returns the copy's component.
		/// </summary>
		public static Object Instantiate(Object original) {
			GameObject go = ((GameObject)original).Copy(null);
			go.name = original.name + "(Clone)";
			Engine.Enable(go);
			return go;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject go = ((GameObject)original).Copy(null);
			go.name = original.name + "(Clone)";
			go.transform.position = position;
			go.transform.rotation = rotation;
			Engine.Enable(go);
			return go;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) {
			// Only GameObjects can be destroyed here. Unity also destroys a component on its own.
			Engine.doomed.Add((GameObject)obj);
		}

		public static T FindObjectOfType<T>() where T : Component {
			return Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public sealed class GameObject : Object {
		bool active = true;
		internal bool inScene;
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, true) {
		}

		// Prefabs (inScene false) live outside the scene: no messages, and FindGameObjectsWithTag skips them.
		internal GameObject(string name, bool scene) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			inScene = scene;
			if (scene) {
				Engine.objects.Add(this);
			}
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (active == value) {
				return;
			}
			active = value;
			Engine.Enable(this);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			Attach(c);
			Engine.Enable(this);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		// Active scene objects, children included.
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			// A tag that is not defined gives an empty array in this stub. Unity throws for an
			// undefined tag.
			return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		public void SendMessage(string methodName, object value = null) {
			// A message that no behaviour handles does nothing here. Unity's default SendMessage
			// logs an error when there is no receiver.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
				Engine.Call(b, methodName, value);
			}
		}

		// A scene copy with its children and its components, their fields copied.
		internal GameObject Copy(Transform parent) {
			GameObject go = new GameObject(name, true);
			go.tag = tag;
			go.active = active;
			go.transform.position = transform.position;
			go.transform.rotation = transform.rotation;
			go.transform.parent = parent;
			foreach (Component c in components) {
				if (!(c is Transform)) {
					go.Attach(c.Copy());
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Copy(go.transform);
			}
			return go;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Camera camera { get { return gameObject.GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public bool CompareTag(string tag) {
			return gameObject.tag == tag;
		}

		internal virtual Component Copy() {
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started, on;

		internal override Component Copy() {
			MonoBehaviour b = (MonoBehaviour)base.Copy();
			b.awoken = b.started = b.on = false;
			return b;
		}

		public void Invoke(string methodName, float time) {
			Engine.Later(this, time, () => Engine.Call(this, methodName));
		}

		public void StartCoroutine(IEnumerator routine) {
			Engine.Step(this, routine);
		}
	}

	public class Transform : Component {
		Vector3 pos;
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Quaternion rotation = Quaternion.identity;

		// World position; the children move with it.
		public Vector3 position {
			get { return pos; }
			set {
				Vector3 d = value - pos;
				pos = value;
				foreach (Transform c in children) {
					c.position = c.position + d;
				}
			}
		}

		public Transform parent {
			get { return up; }
			set {
				if (up != null) {
					up.children.Remove(this);
				}
				up = value;
				if (up != null) {
					up.children.Add(this);
				}
			}
		}
	}
}
