/*
 * Shows a screen between levels that may suggest a recommended gun before loading the next scene
 * by index. Start decides from the level index and the saved Gun preference whether to offer the
 * choice. Once load is set, Update shows the loading text and loads the next level three seconds
 * later.
 */
using UnityEngine;

public class LoadingScreenScript : MonoBehaviour {
	
	public GUIStyle missionObjective;
	
	public GUIStyle button;
	
	public GameObject loadingText;
	
	public GameObject[] guns;
	
	private bool load, loadStarted, startTimer;
	
	private int gunIndex;
	
	private float timer;
	
	// Use this for initialization
	void Start () {
		
		// Resets time scale so Time.deltaTime advances the 3-second timer even if the previous
		// scene had stopped time.
		Time.timeScale = 1f;
		button.fontSize = (Screen.width * 20)/1000;
		
		gunIndex = 0;
		
		timer = 0f;
		
		load = false;
		loadStarted = false;
		startTimer = false;
		
		// Level 1 clears the saved mission objective.
		if (Application.loadedLevel == 1) {
			PlayerPrefs.SetString("MissionObjective", string.Empty);
		}
		
		missionObjective.fontSize = (Screen.width * 40)/1000;
		
		// Levels 9 to 15 recommend gun 1 unless the saved gun is already 1 or 2; a missing key
		// reads as 0 and so shows the offer.
		if (Application.loadedLevel >= 9 && Application.loadedLevel <= 15) {
			if (PlayerPrefs.GetInt("Gun") == 1 || PlayerPrefs.GetInt("Gun") == 2) {
				load = true;
			}
			else {
				guns[1].SetActive(true);
				gunIndex = 1;
			}
		}
		else if (Application.loadedLevel >= 17) {
			if (PlayerPrefs.GetInt("Gun") == 2) {
				load = true;
			}
			else {
				guns[2].SetActive(true);
				gunIndex = 2;
			}
		}
		
		else {
			load = true;
		}
	}
	
	void Update() {
		// Runs once when load is first seen: it hides the gun models and starts the delay.
		if (load && !loadStarted)
		{
			loadStarted = true;
			loadingText.SetActive(true);
			for (int i = 0; i < guns.Length; i++) {
				guns[i].SetActive(false);
			}
			startTimer = true;
		}
		
		if (startTimer) {
			timer += Time.deltaTime;
			if (timer >= 3f) {
				startTimer = false;
				LoadNext();
			}
		}
	}
	
	void LoadNext() {
		Application.LoadLevel(Application.loadedLevel + 1);
	}
	
	void OnGUI() {
		if (!load) {
			GUI.Label(new Rect(Screen.width*0.25f, Screen.height*0.1f, Screen.width*0.5f, Screen.height*0.2f),
				"推荐的猎枪是", missionObjective);
			if (GUI.Button (new Rect (Screen.width*0.15f, Screen.height*0.75f, Screen.width*0.35f, Screen.height*0.2f), "选择", button))
			{
				load = true;
				// Choosing saves the recommended index, while the other button keeps the saved gun
				// unchanged.
				PlayerPrefs.SetInt("Gun", gunIndex);
			}
			else if (GUI.Button (new Rect (Screen.width*0.55f, Screen.height*0.75f, Screen.width*0.35f, Screen.height*0.2f), "继续使用当前的枪", button))
			{
				load = true;
			}
		}
	}
}
