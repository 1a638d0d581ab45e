// Stand-in for the Unity engine (4.x API): time, input, screen, application and stored prefs.
// The host sets the input of each frame; the driver clears touches and keys after it.
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 0.3333333f;
		// The real length of a frame, set by the host.
		public static float frameStep = 1f / 30f;

		public static float deltaTime { get { return frameStep * timeScale; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape, C, P, U }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;

		public Touch (int fingerId, Vector2 position, TouchPhase phase) {
			this.fingerId = fingerId; this.position = position; this.phase = phase;
		}
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static Vector3 acceleration;
		// Horizontal and Vertical.
		public static Vector2 axes;

		public static int touchCount { get { return touches.Length; } }

		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp (KeyCode key) { return keysUp.Contains(key); }

		public static float GetAxis (string axisName) {
			return axisName == "Horizontal" ? axes.x : axisName == "Vertical" ? axes.y : 0f;
		}

		internal static void EndFrame () {
			touches = new Touch[0];
			keysDown.Clear();
			keysUp.Clear();
		}
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		// Applied at the end of the frame.
		public static void LoadLevel (int index) { Engine.Load(index); }
		public static void LoadLevel (string name) { Engine.Load(name); }

		public static void Quit () {
			Engine.quit = true;
			Engine.Log("quit");
		}
	}

	// Kept in memory for the run. An int key reads as "" from GetString, a string key as 0 from GetInt.
	public static class PlayerPrefs {
		internal static readonly SortedDictionary<string, object> store = new SortedDictionary<string, object>();

		public static IDictionary<string, object> all { get { return store; } }

		public static string GetString (string key) {
			object value;
			return store.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static int GetInt (string key, int defaultValue = 0) {
			object value;
			return store.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetString (string key, string value) { store[key] = value; }
		public static void SetInt (string key, int value) { store[key] = value; }
		public static void DeleteAll () { store.Clear(); }
	}
}
