// Stand-in for the Unity engine (4.x API): objects, components and transforms, with no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// No == operator is defined, so a destroyed object still compares unequal to null. In Unity,
	/// == treats a destroyed object as null; here only the bool conversion reflects destruction.
	/// </summary>
	public class Object {
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool Alive { get { return !destroyed; } }

		// False once destroyed, as in the engine.
		public static implicit operator bool (Object o) { return o != null && o.Alive; }

		// Clones a GameObject with its children and components, and wakes the clone.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// The cast throws for anything but a GameObject. Unity also clones a component,
			// together with its GameObject.
			GameObject clone = ((GameObject)original).Clone(null);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Awaken(clone);
			return clone;
		}

		// Applied at the end of the frame.
		public static void Destroy (Object obj) { Engine.Destroy(obj); }

		public static Object[] FindObjectsOfType (Type type) {
			List<Object> found = new List<Object>();
			// Only components are searched, so asking for GameObject finds nothing, unlike Unity.
			foreach (Component c in Engine.Live<Component>())
				if (type.IsInstanceOfType(c))
					found.Add(c);
			return found.ToArray();
		}

		public static Object FindObjectOfType (Type type) {
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; private set; }

		// A new object joins the scene being played.
		public GameObject (string name) {
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Engine.objects.Add(this);
		}

		internal Component Attach (Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = (T)Attach(new T());
			Engine.Awake(c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return (T)c;
			return null;
		}

		/// <summary>
		/// Only sets the flag. Unity also sends OnEnable or OnDisable to the object's behaviours.
		/// </summary>
		public void SetActive (bool value) { active = value; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find (string name) {
			foreach (GameObject g in Engine.objects)
				if (g.name == name && g.activeInHierarchy)
					return g;
			return null;
		}

		/// <summary>
		/// An undefined tag gives null here, whereas Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {
			foreach (GameObject g in Engine.objects)
				if (g.tag == tag && g.activeInHierarchy)
					return g;
			return null;
		}

		internal GameObject Clone (Transform parent) {
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
			copy.tag = tag;
			copy.layer = layer;
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component c in components)
				if (!(c is Transform))
					copy.Attach(c.Copy());
			foreach (Transform child in transform.children)
				child.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal override bool Alive { get { return !destroyed && !gameObject.destroyed; } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }

		// This object's components first, then its active children's, depth first.
		public T[] GetComponentsInChildren<T> () where T : Component {
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T> (Transform t, List<T> found) where T : Component {
			foreach (Component c in t.gameObject.components)
				if (c is T)
					found.Add((T)c);
			foreach (Transform child in t.children)
				if (child.gameObject.activeInHierarchy)
					Collect(child, found);
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		internal Component Copy () {
			Component c = (Component)MemberwiseClone();
			c.awoken = c.started = false;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public static void print (object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
	}

	// Position and rotation relative to the parent; no scale.
	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			// Keeps the local pose, so the world pose moves with the new parent. Unity's parent
			// setter keeps the world pose instead.
			set {
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		// Along this transform's own axes.
		public void Translate (Vector3 translation) { position += rotation * translation; }

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void LookAt (Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}
}
