using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The build list and the objects of each scene, made in code where the engine would load them
/// from scene files. Textures and sounds are blank placeholders with names.
/// </summary>
public static class Scenes {

	public static readonly string[] buildList = BuildList();

	/// <summary>
	/// The order sets the indexes: MainMenu is 0, Loading_n is 2n-1 and Level_n is 2n, so Level_10
	/// is 20, the gunship scenes are 21 to 24 and the lowercase mainmenu is 25.
	/// </summary>
	static string[] BuildList () {
		List<string> names = new List<string> { "MainMenu" };
		for (int n = 1; n <= 10; n++) {
			names.Add("Loading_" + n);
			names.Add("Level_" + n);
		}
		for (int n = 1; n <= 4; n++)
			names.Add("gunshipbattlescene" + n);
		names.Add("mainmenu");
		return names.ToArray();
	}

	public static void Build (string name) {
		// Names match case-sensitively, so the lowercase mainmenu falls through to the showroom; a
		// Level name parses the digits after its six-character prefix, so Level_10 gives 10.
		if (name == "MainMenu")
			Add<MainMenuScript>(Sounding("MainMenu")).guns = Guns();
		else if (name.StartsWith("Loading_"))
			Loading();
		else if (name.StartsWith("Level_"))
			Level(int.Parse(name.Substring(6)));
		else if (name.StartsWith("gunship"))
			Gunship();
		else
			Add<RotateCar>(Make("ShowroomHelicopter", Vector3.zero, null));
	}

	static void Loading () {
		LoadingScreenScript loading = Add<LoadingScreenScript>(Make("LoadingScreen", Vector3.zero, null));
		loading.guns = Guns();
		loading.loadingText = Picture("loading", false);
	}

	static void Level (int n) {
		GamePlayScript play = Add<GamePlayScript>(Sounding("GamePlay"));
		// Level 5 needs 10 kills, level 10 needs 5, levels 6 to 9 need 2 and levels 1 to 4 need 1;
		// level 7, for example, gives 2.
		play.animalsToKill = n == 5 ? 10 : n == 10 ? 5 : n >= 6 ? 2 : 1;
		play.pauseButtonT = Picture("pauseButton", true).GetComponent<GUITexture>();
		// GUITexture insets count from the bottom left, so at 1280x720 this is (1180, 620, 80,
		// 80), near the top right corner.
		play.pauseButtonT.pixelInset = new Rect(Screen.width - 100, Screen.height - 100, 80, 80);
		play.audio.clip = Clip("levelMusic");
		play.audio.Play();
		
		// Levels 4 and 8 count torso shots only, 9 and 10 skull shots only.
		LevelControlScript level = Add<LevelControlScript>(Make("LevelControl", Vector3.zero, null));
		level.levelTime = n == 5 ? 90 : n == 10 ? 150 : 120;
		level.headShots = n != 4 && n != 8;
		level.bodyShots = n < 9;
		level.deer = new GameObject[] { Deer() };
		level.deerSpawnPoint = new Transform[] { Point("SpawnRight", -20, 30, null), Point("SpawnLeft", 20, 30, null) };
		level.runPointsRight = new Transform[] { Path("RunRightNear", -20, 20, 30), Path("RunRightFar", -20, 20, 40) };
		level.runPointsLeft = new Transform[] { Path("RunLeftNear", 20, -20, 30), Path("RunLeftFar", 20, -20, 40) };
		level.walkPoints = level.shotTextPoints = new Transform[0];
		level.canvas = Make("Canvas", Vector3.zero, null);
		
		Add<Gun>(Make("Gun", Vector3.zero, null));
		MainCamera(new Vector3(0f, 1.5f, 0f));
	}

	// The deer prefab: a body collider and a child collider tagged "Head".
	static GameObject Deer () {
		GameObject deer = Make("Deer", Vector3.zero, null);
		deer.AddComponent<AnimalBehavior>();
		deer.AddComponent<Collider>().size = new Vector3(1.5f, 1.2f, 1.5f);
		GameObject head = Make("Head", new Vector3(0f, 1f, 0.8f), deer.transform);
		head.tag = "Head";
		head.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		// Engine.Prefab takes the deer and its head out of the scene list, so neither is updated,
		// woken or hit by rays while it waits to be copied.
		return Engine.Prefab(deer);
	}

	// A run path: a root point at the spawn point, then its children, which lead across and away.
	static Transform Path (string name, float from, float to, float z) {
		// The root stays at depth 30 whatever z is; the middle is halfway across at z and the end
		// is at z + 10, so RunRightNear gives (-20,1,30), (0,1,30), (20,1,40).
		Transform root = Point(name, from, 30, null);
		Point(name + "Middle", (from + to) / 2, z, root);
		Point(name + "End", to, z + 10, root);
		return root;
	}

	static Transform Point (string name, float x, float z, Transform parent) {
		Transform point = Make(name, Vector3.zero, parent).transform;
		// Set as a world position after parenting, so a child point lands on these coordinates
		// rather than offset by its parent; every point sits at height 1.
		point.position = new Vector3(x, 1f, z);
		return point;
	}

	static void Gunship () {
		// Layer 12 puts the ground only in casts whose mask has bit 12; the Terrain tag is what
		// FlightOnHit checks when the craft strikes it.
		Solid("Ground", "Terrain", Vector3.zero, new Vector3(2000f, 1f, 2000f)).layer = 12;
		Solid("Barrier", "Barrier", new Vector3(0f, 10f, 300f), new Vector3(600f, 20f, 1f));
		Solid("Tower", "Building", new Vector3(40f, 10f, 80f), new Vector3(8f, 20f, 8f));
		
		GameObject heli = Make("Helicopter", new Vector3(0f, 2f, 0f), null);
		// The host's hit and part commands find the craft by this tag.
		heli.tag = "Player";
		heli.AddComponent<Collider>();
		heli.AddComponent<Rigidbody>();
		heli.AddComponent<Animation>().clip = new AnimationClip { name = "rotor" };
		heli.AddComponent<FlightOnHit>();
		heli.AddComponent<DamageManager>();
		heli.AddComponent<RadarSystem>();
		HeliController controller = Add<HeliController>(heli);
		controller.myBody = Make("Body", Vector3.zero, heli.transform).transform;
		controller.waterP = Make("Water", Vector3.zero, heli.transform).AddComponent<ParticleEmitter>();
		controller.LowerY = 1f;
		controller.UpperY = 60f;
		
		Add<AccelerometerCalibrator>(Make("Calibrator", Vector3.zero, null));
		Pause pause = Add<Pause>(Make("Pause", Vector3.zero, null));
		// Only the top bar starts visible; the pause menu and both dialogs start hidden.
		pause.TopBar = Picture("TopBar", true);
		pause.PauseMenu = Picture("PauseMenu", false);
		pause.GameOverDialog = Picture("GameOverDialog", false);
		pause.MissionCompdialog = Picture("MissionCompleteDialog", false);
		Add<SmoothFollowBB>(MainCamera(new Vector3(0f, 3f, -15f)));
	}

	static GameObject Solid (string name, string tag, Vector3 position, Vector3 size) {
		GameObject solid = Make(name, position, null);
		solid.tag = tag;
		solid.AddComponent<Collider>().size = size;
		return solid;
	}

	static GameObject Sounding (string name) {
		GameObject sounding = Make(name, Vector3.zero, null);
		sounding.AddComponent<AudioSource>();
		return sounding;
	}

	static GameObject MainCamera (Vector3 position) {
		GameObject camera = Make("Main Camera", position, null);
		camera.tag = "MainCamera";
		// Camera.main returns only an enabled camera with this tag, and Gun casts its touch rays
		// through Camera.main.
		camera.AddComponent<Camera>();
		return camera;
	}

	static GameObject[] Guns () {
		return new GameObject[] { Picture("gun0", false), Picture("gun1", false), Picture("gun2", false) };
	}

	// Objects that are shown or hidden get a placeholder picture: a GUITexture named after them.
	static GameObject Picture (string name, bool active) {
		GameObject picture = Make(name, Vector3.zero, null);
		GUITexture texture = picture.AddComponent<GUITexture>();
		texture.texture = new Texture2D(1, 1) { name = name };
		// A centred box from 35% to 65% of the screen: at 1280x720 it is (448, 252, 384, 216).
		texture.pixelInset = new Rect(Screen.width * 0.35f, Screen.height * 0.35f, Screen.width * 0.3f, Screen.height * 0.3f);
		picture.SetActive(active);
		return picture;
	}

	static GameObject Make (string name, Vector3 localPosition, Transform parent) {
		GameObject made = new GameObject(name);
		// The parent is set first, so the position given is relative to it; a null parent leaves
		// the object at the root.
		made.transform.parent = parent;
		made.transform.localPosition = localPosition;
		return made;
	}

	static AudioClip Clip (string name) { return new AudioClip { name = name }; }

	// Adds a script with blank placeholders, named after their fields, for the styles, textures and
	// sounds it is given in the editor.
	static T Add<T> (GameObject host) where T : MonoBehaviour, new() {
		T script = host.AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields()) {
			// Fields that already hold a value, including value-type fields, are left alone;
			// GetFields without binding flags visits public fields only.
			if (field.GetValue(script) != null)
				continue;
			if (field.FieldType == typeof(GUIStyle))
				field.SetValue(script, new GUIStyle());
			else if (typeof(Texture).IsAssignableFrom(field.FieldType))
				field.SetValue(script, new Texture2D(1, 1) { name = field.Name });
			else if (field.FieldType == typeof(AudioClip))
				field.SetValue(script, Clip(field.Name));
		}
		return script;
	}
}
