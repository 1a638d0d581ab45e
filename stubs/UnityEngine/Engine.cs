// Stand-in for the Unity engine's player loop: a small driver that the host (the example, the tests)
// uses to load scenes and play frames. It calls the scripts' lifecycle methods by name, as the engine does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> doomed = new List<Object>();
		static object pendingLevel;
		static bool building;

		// Scene names by build index, and the host's call that creates a scene's objects.
		public static string[] buildList = new string[0];
		public static Action<string> build = name => { };
		// Where the scripts' prints, sounds, ads and scene loads go.
		public static Action<string> output = Console.WriteLine;
		public static bool quit;

		public static void Log (string line) { output(line); }

		// Back to a fresh start: no scene, no stored prefs, default time, input and screen.
		public static void Reset () {
			objects.Clear();
			doomed.Clear();
			pendingLevel = null;
			quit = false;
			PlayerPrefs.DeleteAll();
			Random.source = new System.Random(0);
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			Time.maximumDeltaTime = 0.3333333f;
			Input.acceleration = Vector3.zero;
			Input.axes = new Vector2(0f, 0f);
			Input.EndFrame();
			GUI.click = null;
			GUI.drawn.Clear();
			Screen.width = 1280;
			Screen.height = 720;
			AudioListener.volume = 1f;
			AudioListener.pause = false;
			Application.platform = RuntimePlatform.LinuxPlayer;
		}

		// Destroys the old scene's objects, lets the host build the new one, then wakes its objects.
		public static bool LoadScene (object level) {
			int index = level is int ? (int)level : Array.IndexOf(buildList, level);
			if (index < 0 || index >= buildList.Length) {
				Log("scene not in the build: " + level);
				return false;
			}
			foreach (GameObject g in objects)
				g.destroyed = true;
			objects.Clear();
			GUI.drawn.Clear();
			Application.loadedLevel = index;
			Application.loadedLevelName = buildList[index];
			Log("scene: " + buildList[index]);
			building = true;
			build(buildList[index]);
			building = false;
			foreach (GameObject g in objects.ToArray())
				Awaken(g);
			return true;
		}

		// Takes an object the host built out of the scene, to serve as a prefab for Instantiate.
		public static GameObject Prefab (GameObject g) {
			objects.Remove(g);
			foreach (Transform child in g.transform.children)
				Prefab(child.gameObject);
			return g;
		}

		// One frame: Start where due, Update, LateUpdate, OnGUI; then the frame's input is cleared and
		// pending destroys and loads are applied. True when it loaded a scene.
		public static bool Frame () {
			Run("Start");
			Run("Update");
			Run("LateUpdate");
			GUI.drawn.Clear();
			Run("OnGUI");
			Input.EndFrame();
			GUI.click = null;
			foreach (Object o in doomed.ToArray()) {
				GameObject g = o as GameObject;
				if (g != null)
					Remove(g, true);
				else {
					o.destroyed = true;
					((Component)o).gameObject.components.Remove((Component)o);
				}
			}
			doomed.Clear();
			object level = pendingLevel;
			pendingLevel = null;
			return level != null && LoadScene(level);
		}

		// Delivers a contact, as the physics would: OnCollisionEnter or OnCollisionExit on self's scripts.
		public static void Collide (GameObject self, GameObject other, bool enter) {
			Collision col = new Collision();
			col.gameObject = other;
			col.collider = other.GetComponent<Collider>();
			ContactPoint contact = new ContactPoint();
			contact.point = self.transform.position;
			col.contacts = new ContactPoint[] { contact };
			foreach (Component c in self.components.ToArray())
				if (c is MonoBehaviour)
					Call(c, enter ? "OnCollisionEnter" : "OnCollisionExit", col);
		}

		internal static void Load (object level) { pendingLevel = level; }

		internal static void Destroy (Object o) {
			if (!doomed.Contains(o))
				doomed.Add(o);
		}

		// Components of active objects in the scene, in scene order.
		internal static IEnumerable<T> Live<T> () where T : Component {
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (c is T && c)
							yield return (T)c;
		}

		internal static void Awake (Component c) {
			if (building || c.awoken || !(c is MonoBehaviour))
				return;
			c.awoken = true;
			Call(c, "Awake");
		}

		internal static void Awaken (GameObject g) {
			foreach (Component c in g.components.ToArray())
				Awake(c);
			foreach (Transform child in g.transform.children.ToArray())
				Awaken(child.gameObject);
		}

		static void Remove (GameObject g, bool detach) {
			g.destroyed = true;
			objects.Remove(g);
			foreach (Transform child in g.transform.children)
				Remove(child.gameObject, false);
			if (detach && g.transform.parent != null)
				g.transform.parent.children.Remove(g.transform);
		}

		static void Run (string method) {
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) {
				if (!b.enabled)
					continue;
				if (method == "Start") {
					if (b.started)
						continue;
					b.started = true;
				}
				else if (!b.started)
					continue;
				Call(b, method);
			}
		}

		static void Call (Component c, string method, params object[] args) {
			foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (m.Name == method && m.GetParameters().Length == args.Length) {
					m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
					return;
				}
		}
	}
}
