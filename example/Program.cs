using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part: loads the scenes of the build list, plays frames through the engine stand-in and
/// turns typed commands into touches, keys and button presses. Prints what the player would see.
/// </summary>
public class Shell {

	string shown = "";

	public Shell () {
		Engine.Reset();
		Engine.buildList = Scenes.buildList;
		Engine.build = Scenes.Build;
	}

	public static void Main (string[] args) {
		Shell shell = new Shell();
		shell.Begin(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			shell.Do(line);
	}

	public void Begin (string scene) {
		if (Engine.LoadScene(scene))
			Frames(1);
	}

	// One command; each input goes into the next frame, which it runs.
	public void Do (string line) {
		line = line.Trim();
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		try {
			Command(w, line.Substring(w[0].Length).Trim());
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			Engine.Log("cannot read: " + line);
		}
	}

	void Command (string[] w, string rest) {
		switch (w[0]) {
		case "frames":
			Frames(int.Parse(w[1]));
			break;
		case "click":
			Vector2? point = w.Length == 3 ? new Vector2(Number(w[1]), Number(w[2])) : Button(rest);
			if (point == null) {
				Engine.Log("no button: " + rest);
				return;
			}
			// The frame of the click, then one that shows what it did.
			GUI.click = point;
			Frames(2);
			break;
		case "touch":
			TouchPhase phase = Enum.Parse<TouchPhase>(w[3], true);
			Input.touches = new Touch[] { new Touch(w.Length > 4 ? int.Parse(w[4]) : 0, new Vector2(Number(w[1]), Number(w[2])), phase) };
			Frames(1);
			break;
		case "key":
			// Down in one frame, up in the next, as a real key press.
			KeyCode key = Enum.Parse<KeyCode>(w[1], true);
			Input.keysDown.Add(key);
			Frames(1);
			Input.keysUp.Add(key);
			Frames(1);
			break;
		case "tilt":
			Input.acceleration = new Vector3(Number(w[1]), Number(w[2]), 0f);
			Input.axes = new Vector2(Number(w[1]), Number(w[2]));
			Frames(1);
			break;
		case "platform":
			Application.platform = Enum.Parse<RuntimePlatform>(w[1], true);
			Frames(1);
			break;
		case "hit":
		case "part":
			GameObject player = GameObject.FindGameObjectWithTag("Player"), other = GameObject.FindGameObjectWithTag(w[1]);
			if (player == null || other == null) {
				Engine.Log("nothing tagged " + (player == null ? "Player" : w[1]));
				return;
			}
			Engine.Collide(player, other, w[0] == "hit");
			Frames(1);
			break;
		case "call":
			Call(w[1]);
			break;
		case "where":
			GameObject found = GameObject.Find(rest);
			if (found == null)
				Engine.Log("no active object named " + rest);
			else
				Engine.Log(rest + ": position " + found.transform.position + ", angles " + found.transform.rotation.eulerAngles
					+ (Camera.main ? ", screen " + Camera.main.WorldToScreenPoint(found.transform.position) : ""));
			break;
		case "prefs":
			foreach (var pref in PlayerPrefs.all)
				Engine.Log(pref.Key + " = " + pref.Value);
			break;
		default:
			Engine.Log("unknown command: " + w[0]);
			break;
		}
	}

	// A button of the scene's UI calling a public method of the scene's component, as the engine's UI would.
	void Call (string name) {
		string[] parts = name.Split('.');
		Type type = parts.Length == 2 ? typeof(Pause).Assembly.GetType(parts[0]) : null;
		MethodInfo method = type == null ? null : type.GetMethod(parts[1], Type.EmptyTypes);
		UnityEngine.Object target = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
		if (method == null || target == null) {
			Engine.Log("nothing to call: " + name);
			return;
		}
		method.Invoke(target, null);
		Frames(1);
	}

	static float Number (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// The centre of the last drawn button with this text.
	static Vector2? Button (string text) {
		for (int i = GUI.drawn.Count - 1; i >= 0; i--)
			if (GUI.drawn[i].kind == "button" && GUI.drawn[i].text == text)
				return GUI.drawn[i].rect.center;
		return null;
	}

	// Runs frames; a scene loaded by the last one gets a frame of its own, so that its screen shows.
	public void Frames (int count) {
		for (int i = 0; i < count && !Engine.quit; i++) {
			if (!Engine.Frame())
				Show();
			else if (i == count - 1)
				count++;
		}
	}

	// The scene's name and each thing drawn, when the screen differs from the last one printed.
	void Show () {
		StringBuilder screen = new StringBuilder("== " + Application.loadedLevelName);
		foreach (GUI.Drawn d in GUI.drawn)
			screen.Append("\n" + d.kind + " " + d.text + " " + Describe(d.rect));
		foreach (GUITexture t in UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
			if (t.enabled)
				screen.Append("\npicture " + (t.texture ? t.texture.name : "") + " " + Describe(t.pixelInset));
		if (screen.ToString() != shown) {
			shown = screen.ToString();
			Engine.Log(shown);
		}
	}

	static string Describe (Rect r) {
		return string.Format(CultureInfo.InvariantCulture, "({0:0},{1:0} {2:0}x{3:0})", r.x, r.y, r.width, r.height);
	}
}
