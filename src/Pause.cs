/*
 * Holds the pause and end-of-level state for a level in static flags that other scripts can read.
 * Escape toggles a pause menu that freezes time, and separate dialogs show game over and mission
 * complete. Once either end state is set, pause and unpause do nothing, so Escape cannot close
 * those dialogs.
 */
using UnityEngine;

public class Pause : MonoBehaviour {

	/// <summary>
	/// These are static so other scripts can read them, and they outlive scene loads, which is why
	/// Start clears them.
	/// </summary>
	public static bool paused;
	public static bool Gameover;
	public static bool MissionComplete;
	
	public GameObject TopBar;
	public GameObject PauseMenu;
	public GameObject GameOverDialog;
	public GameObject MissionCompdialog;
	
	public AudioClip click;
	
	void Awake()
	{
	}
	
	// Use this for initialization
	void Start () {
		paused = false;
		Gameover = false;
		MissionComplete = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(paused)
			{
				unpause();
			}
			else if(!paused)
			{
				pause();
			}
		}
			
	
	}
	
	public void pause()
	{
		// Reads the string key "Sound" written by the main menu: only "FALSE" mutes the click.
		if(PlayerPrefs.GetString("Sound")!="FALSE")
		AudioSource.PlayClipAtPoint(click, Vector3.zero);
		
		if(!Gameover && !MissionComplete)
		{
			// Setting timeScale to 0 and pausing the listener stop gameplay and sound. An object
			// tagged Player carrying a RadarSystem must exist, or this throws.
			Time.timeScale = 0;
			paused = true;
			GameObject.FindGameObjectWithTag("Player").GetComponent<RadarSystem>().enabled = false;
			AudioListener.pause = true;
			
			PauseMenu.SetActive(true);
			TopBar.SetActive(false);
		}	
	}
	
	public void unpause()
	{
		if(!Gameover && !MissionComplete)
		{
			Time.timeScale = 1;
			GameObject.FindGameObjectWithTag("Player").GetComponent<RadarSystem>().enabled = true;
			AudioListener.pause = false;
			paused = false;
			
			PauseMenu.SetActive(false);
			TopBar.SetActive(true);
		}
	}
	
	public void Resume()
	{
		if(PlayerPrefs.GetString("Sound")!="FALSE")
		AudioSource.PlayClipAtPoint(click, Vector3.zero);
		
		unpause();
		
	}
	
	public void Menu()
	{
		if(PlayerPrefs.GetString("Sound")!="FALSE")
		AudioSource.PlayClipAtPoint(click, Vector3.zero);
		
		// timeScale is global and survives a scene load, so unpause runs first to set it back to
		// 1.
		unpause();
		Application.LoadLevel("mainmenu");
		
	}
	
	public void Restart()
	{
		if(PlayerPrefs.GetString("Sound")!="FALSE")
		AudioSource.PlayClipAtPoint(click, Vector3.zero);
		
		unpause();
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void next()
	{
		// Advances through the three gunship battle scenes by name. In any other scene this call
		// does nothing.
		if(Application.loadedLevelName == "gunshipbattlescene1")
		{
			Application.LoadLevel("gunshipbattlescene2");
		}
		else if(Application.loadedLevelName == "gunshipbattlescene2")
		{
			Application.LoadLevel("gunshipbattlescene3");
		}
		else if(Application.loadedLevelName == "gunshipbattlescene3")
		{
			Application.LoadLevel("gunshipbattlescene4");
		}
		
	}
	
	public void GameOver()
	{
		// paused is set here but timeScale is left alone, so time keeps running behind the dialog.
		if(!Gameover)
		{
			TopBar.SetActive(false);
			GameOverDialog.SetActive(true);
			Gameover = true;
			paused = true;
		}
	}
	
	/// <summary>
	/// Unlike GameOver there is no guard, so repeated calls apply the same state again.
	/// </summary>
	public void Missioncomplete()
	{
	
		TopBar.SetActive(false);
		MissionCompdialog.SetActive(true);
		MissionComplete = true;
		paused = true;
	}
	
}
